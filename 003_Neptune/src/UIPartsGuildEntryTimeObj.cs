using UnityEngine;

/// <summary>
/// UIPartsGuildEntryTimeObj.
/// </summary>
public class UIPartsGuildEntryTimeObj : MonoBehaviour 
{
	/// <summary>
	/// 選択中のもの.
	/// </summary>
	public UIButtonTween buttonObj;

	/// <summary>
	/// ラベル.
	/// </summary>
	public UILabel labelTime;

	/// <summary>
	/// ギルド時間ID.
	/// </summary>
	public int guildTimeId;

	/// <summary>
	/// リストから展開されていないか.
	/// </summary>
	public bool isDeactive;

	/// <summary>
	/// レイアウト調整.
	/// </summary>
	void SetLayout()
	{
	}
	
	/// <summary>
	/// 選択解除.
	/// </summary>
	public void SetDeactive()
	{
		// 選択出来ない時間.
		this.labelTime.text =  "[777777]" + this.labelTime.text;
		// The grey color tag is added to the front of the label on each call, so calling this
		// twice adds it twice.
		this.isDeactive = true;
	}
}
