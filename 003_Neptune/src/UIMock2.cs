/*
 * Offers the same click-driven screen and dialog actions as UIMock, using its own MockData2 type.
 * Unlike MockData, ReqScreen and backScreen do not remove the open dialogs first.
 */
using UnityEngine;

public class UIMock2 : MonoBehaviour {
	[HideInInspector] public MockData2 mockData = new MockData2 ();
	[HideInInspector] public MockData2 mockOnOK = new MockData2 ();
	[HideInInspector] public MockData2 mockOnCancel = new MockData2 ();

	void OnClick(){
		switch (mockData.mockType) {
		case MockData2.MockType.reqDialogMsg:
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
public class MockData2 {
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
	/// None and reqDialogMsg fall through with no action, so nesting a message dialog in mockOnOK
	/// or mockOnCancel does nothing.
	/// </summary>
	public void DoMock(){
		switch (mockType) {
		case MockType.ReqDialog:
			RsGUIManager.ReqDialog ( arg );
			break;
		case MockType.ReqScreen:
			RsGUIManager.ReqScreen ( arg );
			break;
		case MockType.backScreen:
			RsGUIManager.BackScreen ();
			break;
		case MockType.backDialog:
			RsGUIManager.BackDialog ();
			break;
		}
	}
}
