/*
 * Shows pages of images either one at a time or in a scroll view. AddTexture and
 * AddTextureAsSingle fill the fixed textureSingleList and switch to single mode, where OK fades to
 * the next page and closes after the last one. AddMaterial clones a thumbnail template into a
 * table, with one rivet per page, for swiping. Each add counts a reserved load and each finished
 * load is counted too; Init waits until the two counts match before laying out. A touch prompt
 * created after showing calls OnClick_Ok.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 画像をスクロールするダイアログ
/// </summary>
public class UIDialogScrollPage : UIDialog
{
	#region Prefab References
	[SerializeField]
	private UIWidget widgetDragArea;		// ドラッグ可能なエリア
	[SerializeField]
	private UIScrollView scrollView;		// ドラッグ可能なエリア
	[SerializeField]
	private UITable tableTexture;		// UITextureを中央で表示するテーブル
	[SerializeField]
	private UIGrid gridRevet;		// リベットの表示
	[SerializeField]
	private RsUICenterOnChild centerOnChild;
	[SerializeField]
	private UITexture textureThumbnail;
	[SerializeField]
	private UICompositeToggle	toggleRivet;
	[SerializeField]
	private UICompositeToggle toggleButton;
	[SerializeField]
	private UICompositeToggle toggleSingle;
	[SerializeField]
	private UICanvasWidgetBase canvasSingle;
	[SerializeField]
	private List<UITexture> textureSingleList;
	#endregion
	
	#region Private Fields
	/// <summary>
	/// Scroll-mode pages in the order their materials finished loading; NextMoveRelative reads
	/// neighbouring page positions from it.
	/// </summary>
	private List<UITexture> m_TextureList = new List<UITexture>();
	/// <summary>
	/// m_ReserveCount counts requested loads and m_LoadCount counts finished ones, including loads
	/// that returned nothing.
	/// </summary>
	int	m_ReserveCount;
	int	m_LoadCount;
	#endregion
	
	#region Public Fields
	int	m_CurrentIndex;
	#endregion

	#region Private Method
	/// <summary>
	/// Tallest a scroll-mode page may be; taller pages are scaled down to this height.
	/// </summary>
	private int MAX_HEIGHT = 900;
	/// <summary>
	/// Page shown in single mode; FadeNext advances it.
	/// </summary>
	private int nowIndex = 0;
	/// <summary>
	/// Touch prompt, created only once in PlayShown.
	/// </summary>
	UIPartsTalkTouch	_ui;

	/// <summary>
	/// Shows the single-mode texture at index at its native pixel size and hides all others; index
	/// must lie inside textureSingleList.
	/// </summary>
	void SetActive(int index){
		textureSingleList[index].gameObject.SetActive(true);
		textureSingleList[index].MakePixelPerfect();
		for(int i=0;i<textureSingleList.Count;i++){
			if(i != index){
				textureSingleList[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 初期化前
	/// </summary>
	protected override IEnumerator Init()
	{
		_ui = null;

		int max_width = 0;
		int max_height = 0;

		// 見本用のものは非表示
		textureThumbnail.gameObject.SetActive(false);
		toggleRivet.gameObject.SetActive(false);
		toggleButton.booleanValue = false;

		// 読み込み終了するまで待つ。
		while(m_LoadCount < m_ReserveCount)
		{
			yield return null;
		}

		// Reached only once every reserved load has reported. It then waits for the end of the
		// frame and shows the first single page, which runs in either mode.
		yield return new WaitForEndOfFrame();
		nowIndex = 0;
		SetActive(nowIndex);
		// Single mode stops here after CanvasIn; the scroll layout and open animation below run
		// only in scroll mode.
		if(toggleSingle.booleanValue == true){
			canvasSingle.CanvasIn();
			yield break;
		}


		// The drag area takes the widest width and the tallest height among the pages: pages of
		// 600x900 and 800x500 give 800x900.
		foreach (Transform tf in this.tableTexture.GetChildList())
		{
			var texture = tf.GetComponent<UITexture>();

			//DragAreaの範囲変更
			max_width = Mathf.Max(max_width, texture.width);
			max_height = Mathf.Max(max_height, texture.height);
		}
		widgetDragArea.width = max_width;
		widgetDragArea.height = max_height;

		//ページが一つの場合は非表示
		if (this.tableTexture.GetChildList().Count <= 1)
		{
			this.gridRevet.gameObject.SetActive(false);
		}

		this.tableTexture.Reposition();
		this.gridRevet.Reposition();

		// Flattens the dialog vertically, then springs it back to full height over 0.15 seconds.
		// CompleteOpenAnim then runs OnChange, which lights the first rivet.
		Vector3 scale = gameObject.transform.localScale;
		scale.y = 0;
		gameObject.transform.localScale = scale;
		iTween.ScaleTo(gameObject, iTween.Hash("y", (float)1, "islocal", true, "time", 0.15f, "easetype", iTween.EaseType.spring, "oncomplete", "CompleteOpenAnim", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// ダイアログ表示後の処理.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, PlayShown());
	}

	/// <summary>
	/// ダイアログ表示後の演出処理.
	/// </summary>
	private IEnumerator PlayShown()
	{
		if(this.toggleSingle.booleanValue == true){

			// In single mode the touch prompt is created only after the fade-in finishes.
			yield return RsUtil.StartCoroutineSafe(this, this.canvasSingle.FadeIn());
		}
		if( _ui == null )
		{
			UIPartsTalkTouch ui = RsGUIManager.CreateUI<UIPartsTalkTouch>("Talk/UIPartsTalkTouch", gameObject, true);
			// Touching the prompt calls OnClick_Ok.
			ui.InitializeDefault(UITalkMain.WAIT_TIME_TOUCH_THUM_LOAD, UIPartsTalkTouch.TYPE.CIRCLE, null,OnClick_Ok);

			_ui = ui;
		}

		// Single mode has no scroll view to reset.
		if(this.toggleSingle.booleanValue == true)
		{
			yield break;
		}
		//ここ辺りからの動作が一定値に満たないときがたまにあるため、見切れてしまう場合
		//このコルーチンの他の位置に持っていくと直る
		scrollView.ResetPosition();
	}
	#endregion
	
	#region Public Method
	void OnDestroy()
	{
		// Stops the page move by the same name that OnClick_NextPage uses to start it.
		StopCoroutine("NextMoveRelative");
	}
	
	/// <summary>
	/// UITextureセットアップ
	/// </summary>
	/// <param name="texture"></param>
	/// <param name="isMakePixelPerfect"></param>
	private void SetupUITexture(UITexture texture, bool isMakePixelPerfect=true, bool isAddRivet=true)
	{
		// 親を変更
		texture.transform.parent = this.tableTexture.transform;

		// サイズ調整
		texture.transform.localScale = Vector3.one;

		// 表示
		texture.gameObject.SetActive(true);

		if( isMakePixelPerfect ){
			texture.MakePixelPerfect();
		}

		// Scales down a page taller than MAX_HEIGHT by the same fraction in both axes. For
		// 800x1200, per is 0.25, so the height becomes 900 and the width 800 - 200 = 600; the int
		// cast drops any fraction.
		if (texture.height > MAX_HEIGHT )
		{
			float per = (float)(texture.height - MAX_HEIGHT ) / (float)texture.height;
			texture.height = MAX_HEIGHT;
			texture.width -= (int)(texture.width * per );
		}
		
		// Each page gets a rivet cloned from the hidden template, off until OnChange lights it.
		if( isAddRivet ){
			// リベットを増やす
			UICompositeToggle rivet = GameObject.Instantiate( this.toggleRivet ) as UICompositeToggle;
			rivet.booleanValue = false;
			rivet.transform.parent = this.gridRevet.transform;
			rivet.transform.localScale = Vector3.one;
			rivet.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Path指定で画像を追加
	/// </summary>
	/// <param name="Path"></param> 
	public void AddTexture(string Path)
	{
		// 既定のリベットを削除
		this.toggleRivet.gameObject.SetActive(false);
		toggleSingle.booleanValue = true;
		LogHelper.Log("==========addTexture1");
		// The reserve count before incrementing is the slot index, so the first call fills slot 0,
		// and textureSingleList needs one entry per call.
		AddTexture(Path,m_ReserveCount);
		m_ReserveCount++;
	}

	private void AddTexture(string path,int index){
		RsSingleton<RsAssetManager>.Instance.LoadImageAsync(path ,(texture1) => {
			textureSingleList[index].mainTexture = texture1;
			m_LoadCount++;
		});
	}

	/// <summary>
	/// Always writes slot 0, so this suits a single image; the load is counted even when no texture
	/// arrives.
	/// </summary>
	public void AddTextureAsSingle(string Path){
		toggleSingle.booleanValue = true;
		LogHelper.Log("==========addTexture2");
		APIAgent.Instance.ForceHideConnectingIndicator();

		RsSingleton<RsAssetManager>.Instance.LoadImageAsync(Path,(texture1)=>{
			if(texture1 != null){
				textureSingleList[0].mainTexture = texture1;
			}
			m_LoadCount++;
		});
		m_ReserveCount++;
	}

	/// <summary>
	/// Path指定でマテリアルを追加
	/// </summary>
	/// <param name="Path"></param> 
	public void AddMaterial(string Path)
	{
		// 既定のリベットを削除
		this.toggleRivet.gameObject.SetActive(false);
		APIAgent.Instance.ForceHideConnectingIndicator();

		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(Path , (mat) =>
		{
			if (mat != null)
			{
				UITexture uiTexture = GameObject.Instantiate(this.textureThumbnail) as UITexture;
				// The clone keeps its template size, since SetupUITexture is passed false, before
				// the height limit is applied.
				uiTexture.material = mat;

				// UIを登録する
				this.SetupUITexture(uiTexture,false);

				// コンテナに登録する
				this.m_TextureList.Add(uiTexture);
			}
			// Counted even when the material is null, so Init's wait still ends.
			m_LoadCount++;
		});

		m_ReserveCount++;
	}
	#endregion
	
	#region UIDialog Methods
	private void OnChange()
	{
		int	index = 0;
		// Walks the table until it meets the centred page; if none matches, index ends at the page
		// count.
		foreach (Transform tf in tableTexture.GetChildList())
		{
			if(tf.gameObject == centerOnChild.centeredObject)
				break;
			index++;
		}

		m_CurrentIndex = index;
		int _index = 0;
		foreach(Transform tf in gridRevet.GetChildList())
		{
			bool isOn = false;
			if(_index == index)
			{
				isOn = true;
			}
			// Lights only the rivet at the centred index.
			tf.GetComponent<UICompositeToggle>().booleanValue = isOn;
			_index++;
		}
	
		// Reaching the last reserved page shows the OK button: with three pages, index 2 does.
		if( index >= m_ReserveCount -1 ){
			LastPageView();
		}
	}

	private void LastPageView(){
		this.toggleButton.booleanValue = true;
	}

	private void OnClick_Ok()
	{
		// Hides the button first. In single mode, OK on the last page fades out and closes, and
		// otherwise fades to the next page; scroll mode shrinks the dialog and closes when that
		// animation completes.
		toggleButton.booleanValue = false;
		//ここで閉じる
		if(toggleSingle.booleanValue){
			if(nowIndex >= m_ReserveCount-1){
				RsUtil.StartCoroutineSafe(this, FadeOut());
			}else{
				RsUtil.StartCoroutineSafe(this, FadeNext());
			}
		}else{

			iTween.ScaleTo(gameObject, iTween.Hash("y", (float)0, "islocal", true, "time", 0.15f, "easetype", iTween.EaseType.spring, "oncomplete", "CompleteCloseAnim", "oncompletetarget", gameObject));
		}
	}

	private IEnumerator FadeOut(){
		yield return RsUtil.StartCoroutineSafe(this, canvasSingle.FadeOut());
		CompleteCloseAnim();
	}

	private IEnumerator FadeNext(){
		yield return RsUtil.StartCoroutineSafe(this, canvasSingle.FadeOut());
		// Waits two frames between fading out and switching the page.
		yield return null;
		yield return null;
		nowIndex++;
		SetActive(nowIndex);
		yield return RsUtil.StartCoroutineSafe(this, canvasSingle.FadeIn());
	}

	/// <summary>
	/// ページを１つ動かす
	/// </summary>
	private void OnClick_NextPage()
	{
		// 最後のページじゃない場合は、動かす
		if (this.m_TextureList != null && m_CurrentIndex + 1 < m_TextureList.Count)
		{
			// Starts the move by name, the same name OnDestroy stops; on the last page nothing
			// happens.
			RsUtil.StartCoroutineSafe(this, "NextMoveRelative", null);
		}
	}
	
	/// <summary>
	/// 次のページへ移動する
	/// </summary>
	private IEnumerator NextMoveRelative()
	{
		yield return new WaitForSeconds( 0.1f );
		if (m_CurrentIndex + 1 < m_TextureList.Count)
		{
			// Moves by the midpoint between the current and next page with x negated: pages at x 0
			// and 600 give a move of -300.
			Vector3 move = this.m_TextureList[m_CurrentIndex].gameObject.transform.localPosition;
			move += (m_TextureList[m_CurrentIndex + 1].gameObject.transform.localPosition - m_TextureList[m_CurrentIndex].gameObject.transform.localPosition) / 2;
			move.x = -move.x;

			//戻し中と動作した場合
			scrollView.ResetPosition();
			scrollView.MoveRelative(move);
			centerOnChild.Recenter();

			if (this.m_TextureList != null && m_CurrentIndex < m_TextureList.Count)
			{
				m_CurrentIndex++;
			}

			// OnChange recomputes the current index from the centred page, replacing the increment
			// above.
			this.OnChange();
		}
	}
	
	private void CompleteOpenAnim()
	{
		OnChange();
	}

	private void CompleteCloseAnim()
	{
		// Closes through the base handler once the close animation has finished.
		base.OnClick_BackButton();
	}
	#endregion
}
