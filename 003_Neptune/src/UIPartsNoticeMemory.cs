/// <summary>
/// 思い出追加のお知らせ
/// </summary>
public class UIPartsNoticeMemory : UIPartsNoticeBase {
	public override string	SimpleMessageLabel { get { return "NOTICE_NEW_MEMORY"; } }
	/// <summary>
	/// Overrides the base false, so this notice always reports true.
	/// </summary>
	public override bool	IsNotice(){ return true; }
}
