/// <summary>
/// masterDataManager.ShaderRef で参照するシェーダーの種類.
/// </summary>
public enum ShaderType
{
	GrayScale,
	TransparentColored,
	SpineEtcAlphaCip,
}
