/*
 * Copies two avatar names from the master data at Awake, writing the first to the TextMeshPro text
 * and the second to the UILabel.
 */
using UnityEngine;

public class SceneJobChangeUI : MonoBehaviour
{
	[SerializeField]
	private TMPro.TextMeshPro TM1 = null; // U3DTPUU_SerifuParameter

	[SerializeField]
	private UILabel TM2 = null; // U3DLabel_SerifuParameter

	private string[] _MyAvatarName = new string[2];

	void Awake()
	{
		_MyAvatarName = masterDataManager.AnimationJobChangeData.MyAvatarName;
		Initialize ();
	}

	public void Initialize()
	{
			TM1.text = _MyAvatarName [0];
			TM2.text = _MyAvatarName [1];
	}

}
