/// <summary>
/// Default notice: empty label key, IsNotice false, Save does nothing.
/// </summary>
public class UIPartsNoticeBase {
	public virtual string	SimpleMessageLabel { get { return string.Empty; } }
	public virtual bool		IsNotice(){ return false; }
	public virtual void		Save(){ }
}
