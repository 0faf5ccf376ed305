/// <summary>
/// 受け取り後のダイアログ変更状態, as the server sends it. Its alias is the message key of the
/// dialog text; a value with no member gives an empty key.
/// </summary>
public enum eReceiveDialogInfo
{
}
