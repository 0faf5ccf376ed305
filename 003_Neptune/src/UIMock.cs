/*
 * Click handler that performs a serialized MockData action: a screen or dialog request through
 * RsGUIManager, or a message dialog whose result runs mockOnOK or mockOnCancel. Each MockData is
 * itself dispatched by type in DoMock.
 */
using UnityEngine;

public class UIMock : MonoBehaviour {
	[SerializeField][HideInInspector] public MockData mockData = new MockData ();
	[HideInInspector][SerializeField] public MockData mockOnOK = new MockData ();
	[SerializeField][HideInInspector] public MockData mockOnCancel = new MockData ();

	void OnClick(){
		switch (mockData.mockType) {
		case MockData.MockType.reqDialogMsg:
			UIDialogMsg.ShowDialog ( mockData.title, mockData.message, mockData.commandType, (command)=>{
				// Command 1 runs mockOnOK and command 5 runs mockOnCancel; any other command runs
				// nothing.
				switch (command) {
				case 1:
					mockOnOK.DoMock ();
					break;
				case 5:
					mockOnCancel.DoMock ();
					break;
				}
			});
			break;
		default:
			mockData.DoMock ();
			break;
		}
	}
}

[System.Serializable]
public class MockData {
	public enum MockType {
		None,
		ReqScreen,
		ReqDialog,
		backScreen,
		backDialog,
		reqDialogMsg,
	}
	public MockType mockType = MockType.None;
	public string arg;
	public Object targetPrefab;
	public string title;
	public string message;
	public UIDialog.CommandType commandType;

	/// <summary>
	/// None and reqDialogMsg do nothing here, so a reqDialogMsg set in mockOnOK or mockOnCancel
	/// shows no dialog. ReqScreen and backScreen remove all dialogs before changing screen.
	/// </summary>
	public void DoMock(){
		switch (mockType) {
		case MockType.ReqDialog:
			RsGUIManager.ReqDialog ( arg );
			break;
		case MockType.ReqScreen:
			RsGUIManager.RemoveDialogAll ();
			RsGUIManager.ReqScreen ( arg );
			break;
		case MockType.backScreen:
			RsGUIManager.RemoveDialogAll ();
			RsGUIManager.BackScreen ();
			break;
		case MockType.backDialog:
			RsGUIManager.BackDialog ();
			break;
		}
	}
}
