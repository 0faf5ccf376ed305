/*
 * List row for a gacha draw: the caller sets the public name, time and gacha name, then SetView
 * copies them into labels, with font size 27 for avatars and 24 otherwise.
 */
using UnityEngine;

public class UIPartsGachaDreamList : MonoBehaviour
{
	public void SetView(bool _isAvatar)
	{
		this.LabelName.fontSize = ((!_isAvatar) ? 24 : 27);
		this.LabelName.text = this.ItemName;
		this.LabelTime.text = this.GetTime;
		this.LabelGachaName.text = this.GachaName;
	}

	public int ImageId;

	public string ItemName;

	public string GetTime;

	public string GachaName;

	[SerializeField]
	private UITexture TexImage;

	[SerializeField]
	private UILabel LabelName;

	[SerializeField]
	private UILabel LabelTime;

	[SerializeField]
	private UILabel LabelGachaName;
}
