/// <summary>
/// メダルパークの解放
/// </summary>
public class UIPartsNoticeOpenMedalPark : UIPartsNoticeBase {
	/// <summary>
	/// Only the label key differs; IsNotice and Save give the base results.
	/// </summary>
	public override string		SimpleMessageLabel	{ get { return "NOTICE_OPEN_MEDAL_PARK"; } }
	public override bool		IsNotice()			{ return false; }
	public override void		Save(){}
}
