#if TMPRO

using UnityEngine;
using TMPro;

public class NGUIDepthForTMPro : NGUIDepth
{
	// ----------------------------------------------
	[SerializeField]
	private bool AutoAdjustWidgetSize = false;	//	Widgetの大きさを自動調整するかどうか
	private string text;

	// ----------------------------------------------
	TextMeshPro _tmpro;
	TextMeshPro tmpro{
		get{
			_tmpro = _tmpro ?? GetComponent<TextMeshPro>();
			return _tmpro;
		}
	}
	
	
	public override float alpha {
		get {
			if ( tmpro ) return tmpro.color.a;
			return 0;
		}
		set {
			if ( tmpro ) {
				Color cc = tmpro.color; cc.a = Mathf.Clamp( value, 0f, 1f );
				tmpro.color = cc;
			}
		}
	}
	
	protected override void OnWillRenderObject()
	{
		var previousAlpha = alpha;

		base.OnWillRenderObject ();

		if ( previousAlpha != alpha ) {
			if ( tmpro && tmpro.font != null ) {
				tmpro.ForceMeshUpdate();
			}
		}
	}

	
	protected override void OnUpdate ()
	{
		base.OnUpdate ();

		if (this.AutoAdjustWidgetSize == false) {
			return;
		}
		if (tmpro.font == null) {
			return;
		}
		if (this.text == tmpro.text) {
			return;
		}

		this.text = tmpro.text;
		
		if (tmpro.font != null) {

			if (!Application.isPlaying) {
				tmpro.UpdateFontAsset();
			}

			TextInfo text_info = tmpro.GetTextInfo(this.text);
			
			if (text_info != null) {
				// Width
				int max_w = 0;
				foreach (var line_info in text_info.lineInfo) {
					if (line_info.lineLength > max_w) {
						max_w = (int)line_info.lineLength;
					}
				}
				
				this.width = max_w;
				
				// Height
				this.height = (int)(text_info.lineCount * this.tmpro.fontSize + (text_info.lineCount - 1) * this.tmpro.lineSpacing);
			}
		}
	}

	protected override void Awake ()
	{
		base.Awake ();
	}

#region -

	[SerializeField] Shader ShaderChange;

#endregion

}

#endif
