/// <summary>
/// [20000]ギルドバトル：幼波愛、あるいはGBP回復 APIコールバック
/// </summary>
public class APISocketCallbackGvGGBPRecovery : APISocketCallbackBase
{
    public int gbp;
    public int gItemLife;
}
