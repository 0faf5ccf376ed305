/*
 * Drives the visible side of a scripted talk. TalkManager feeds command rows into CommandAction,
 * which creates, updates or destroys UI parts under one parent object that StartTalkMain creates.
 * Each kind of part sits in its own list, keyed by the ControlId string the script supplies, so
 * later rows can find that part again to move, scale, fade or unload it. Player input comes back
 * through CheckInputCallback and CheckSelectInputCallback; both destroy the one-shot windows first
 * and then call the callbacks handed to StartTalkMain. StartTalkMain must run before any text or
 * command call, because the talk window and the parent exist only after it; Reset, run on destroy,
 * stops the end fade and then empties and drops the part lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// -----------------------------------------------
// トークのUI用メインクラス
// -----------------------------------------------
[RequireComponent(typeof(UIPanel))]
public class UITalkMain : MonoBehaviour
{
	// -------------------------------------------
	// メンバー変数
	// -------------------------------------------
	private GameObject m_ObjTalkParent = null;
	/// <summary>
	/// Assigned only at the end of StartTalkMain, so the Panel property returns null until the
	/// first talk has started.
	/// </summary>
	private UIPanel m_Panel = null;			// 自身のPanelのキャッシュ

	/// <summary>
	/// Incremented just before every CreateBaseObject call in CommandAction and never reset, so
	/// generated names such as TalkSpine_3, Talk_BG_4 or TalkTimeline_5 stay unique across all part
	/// types for the lifetime of this component.
	/// </summary>
	private int m_PartsUniqueId = 0;		// 生成したクローンに付与するID

	/// <summary>
	/// Serialized guard button. StartTalkMain sets it to let taps through, TEXT_DIALOG_LOAD
	/// switches its press sound to the accept sound, and OnClick_MainGuardCollider switches the
	/// sound back to none.
	/// </summary>
	[SerializeField]
	private UIButtonTween m_ButtonMainGueadCollider;				// メインガードコライダー

	[SerializeField]
	private UIPartsTalkWindow m_TalkWindowPrefab;			// ウィンドウのプレバブ

	/// <summary>
	/// Created once by StartTalkMain and reused across talks; PutNewLine, SetTitleName and the
	/// other plain forwarders dereference it without a null check, so they require StartTalkMain to
	/// have run.
	/// </summary>
	private UIPartsTalkWindow m_TalkWindow = null;			// トークのウィンドウ
	/// <summary>
	/// The select, choice, reward and release windows are created on demand by their commands and
	/// destroyed and nulled by CommandEndDestroy after the player answers or taps, so each new
	/// command row builds a fresh one.
	/// </summary>
	private UIPartsTalkSelectWindow m_TalkSelectWindow = null;	// トークの選択肢のウィンドウ
	private UIPartsTalkChoiceWindow m_TalkChoiceWindow = null;	// トークの二択のウィンドウ
	private UIPartsTalkRewardWindow m_TalkRewardWindow = null;	// トークの報酬獲得のウィンドウ
	private UIPartsTalkReleaseWindow m_TalkReleaseWindow = null;	// トークの機能解放ウィンドウ

	/// <summary>
	/// Quest header and tap-start parts are reused: a repeated command re-initializes the existing
	/// instance instead of creating a second one.
	/// </summary>
	private UIPartsTalkQuestHeader m_TalkQuestHeader = null;
	private UIPartsTalkQuestTapStart m_TalkQuestTapStart = null;

	/// <summary>
	/// These single-instance animations are not kept in lists; their unload commands destroy the
	/// object and clear the field directly.
	/// </summary>
	private UIAnimationAreaOpening m_TalkAnimAreaOp = null;				// 新エリア解放演出
	private UIPartsTalkRaidWanted m_TalkRaidWanted = null;				// 討伐指令
	private UIAnimationRaidWanted m_TalkAnimRaidWanted = null;			// 討伐指令カットイン（演出）

	/// <summary>
	/// Non-null while a timeline plays; any further TIMELINE row only logs until ExitTimeline or
	/// EndTimeline clears it.
	/// </summary>
	private UIPartsTalkTimeline m_TalkTimeline = null;			// タイムライン再生

	/// <summary>
	/// Set by StartTalkMain and invoked from CheckInputCallback after the one-shot windows are
	/// destroyed.
	/// </summary>
	private System.Action m_InputNextStepCallback = null;				// 外部に次へ進むコールバックを通知
	/// <summary>
	/// Receives the index, group id and message id chosen in the select or choice window, forwarded
	/// by CheckSelectInputCallback.
	/// </summary>
	private System.Action<int, string, int> m_InputSelectMessageCallback = null;	// 外部に次へ進むコールバックを通知
	/// <summary>
	/// Stored by TalkEndErase and run once when the end fade completes, then cleared.
	/// </summary>
	private System.Action m_EndEraseCallback = null;				// トーク終了時のコールバック

	/// <summary>
	/// When true, CommandEndDestroy leaves the talk window collider alone instead of switching it
	/// back on.
	/// </summary>
	private bool m_DisableCollider = false;				// 外部からコライダーの制御をしたい時用
	/// <summary>
	/// Invoked by OnClick_MainGuardCollider after the guard button's sound and tween are reset.
	/// </summary>
	private System.Action m_MainGuardColliderCallback = null;				// メイン画面の外の当たり判定
	/// <summary>
	/// One flag shared by every CharaEx part. SetCharaExLipSync compares against it before
	/// searching, so it records the last requested state, not the state of any one character.
	/// </summary>
	private bool m_LipSyncFlag = false; // キャラのリップシンク ( 既定値はNo )
	/// <summary>
	/// Read only inside StartTalkMain, so SetParentOffset must be called before StartTalkMain for
	/// the offset to take effect.
	/// </summary>
	private Vector3 m_ParentOffset = Vector3.zero;	// 親のオフセット

	/// <summary>
	/// The tutorial selection buttons built by the most recent SELECT row; CommandEndDestroy
	/// destroys the object and clears this field.
	/// </summary>
	private UIPartsTutorialSelectionBtn uiPartsTutorialSelectionBtn = null;	// チュートリアル選択肢

	/// <summary>
	/// Delay handed to touch helpers that the static AddTalkTouch creates, passed through
	/// InitializeDefault.
	/// </summary>
	public static readonly float WAIT_TIME_TOUCH_THUM_LOAD = 0.1f;	//サムネ画像のロードを待つ時間

	/// <summary>
	/// Added to a parent's maxDepth when scroll-page and lecture dialogs are renormalized; a parent
	/// maxDepth of 40 passes 140.
	/// </summary>
	public static readonly int ADD_DEPTH = 100;		// 代替デプスの加算

	/// <summary>
	/// Limit passed to the select window's Initialize on every SELECT row.
	/// </summary>
	private int m_TalkSelectMaxListCount = 5;			// 選択肢リストの制限設定

	/// <summary>
	/// Each list below holds the parts made by one family of commands and is searched by ControlId;
	/// Reset clears and then nulls them.
	/// </summary>
	private List<UIPartsTalkSpine> m_TalkSpineList = new List<UIPartsTalkSpine>();             // トークのスパインリスト
	private List<UIPartsTalkTexture> m_TalkBGList = new List<UIPartsTalkTexture>();            // トークの背景リスト
	private List<UIPartsTalkTexture> m_TalkCharaList = new List<UIPartsTalkTexture>();         // トークのキャラクターリスト
	private List<UIPartsTalkCharaEx> m_TalkCharaExList = new List<UIPartsTalkCharaEx>();         // トークのキャラクターリスト改
	/// <summary>
	/// Thumbnails are rebuilt on every THUM_LOAD with a repeated id, so this list never holds two
	/// entries for one id.
	/// </summary>
	private List<UIPartsTalkThumbnail> m_TalkThumbnailList = new List<UIPartsTalkThumbnail>(); // トークのサムネイルリスト
	private List<UIPartsTalkPrefab> m_TalkPrefabList = new List<UIPartsTalkPrefab>();			// トークのプレハブリスト
	private List<UIPartsTalkEffect> m_TalkEffectList = new List<UIPartsTalkEffect>();			// トークのエフェクトリスト
	private List<UIPartsTalkLabel> m_TalkLabelList = new List<UIPartsTalkLabel>();				// トークのラベルリスト
	private List<UIPartsTalkBalloon> m_TalkBalloonList = new List<UIPartsTalkBalloon>();		// トークのバルーンリスト
	private List<UIPartsTalkPointing> m_TalkPointingList = new List<UIPartsTalkPointing>();		// トークの吹き出し付きラベルリスト
	/// <summary>
	/// Filled by ASSET_LOAD; unlike the background list, an entry with a repeated id is kept and
	/// given a new texture.
	/// </summary>
	private List<UIPartsTalkTexture> m_TalkAssetTextureList = new List<UIPartsTalkTexture>(); 	// アセットバンドルのテクスチャ／スプライトリスト
	/// <summary>
	/// Text dialogs hold the talk while open; see TEXT_DIALOG_LOAD.
	/// </summary>
	private List<UIPartsTalkTextDialog> m_TalkTextDialogList = new List<UIPartsTalkTextDialog>();	// 停止用ダイアログ
	private List<UIPartsTalkArrow> m_TalkArrowList = new List<UIPartsTalkArrow>();				// 矢印リスト
	private List<UIPartsTalkPickUp> m_TalkPickUpList = new List<UIPartsTalkPickUp>();				// 枠のスポットリスト
	private List<UIPartsTalkPickUpCircle> m_TalkPickUpCircleList = new List<UIPartsTalkPickUpCircle>();				// 丸のスポットリスト
	private List<UIPartsTalkCheck> m_TalkCheckList = new List<UIPartsTalkCheck>();				// チェック
	private List<UIPartsTalkBelt> m_TalkBeltList = new List<UIPartsTalkBelt>();				// ベルト
	/// <summary>
	/// UIPartsTalkBase components on copies of scene objects made by OBJ_CLONE.
	/// </summary>
	private List<UIPartsTalkBase> m_TalkCloneList = new List<UIPartsTalkBase>();				// オブジェクトのクローンリスト
	/// <summary>
	/// Touch helpers built by TOUCH_LOAD_AUTO and removed by TOUCH_UNLOAD_AUTO.
	/// </summary>
	private List<UIPartsTalkTouch> m_TalkTouchList = new List<UIPartsTalkTouch>();				// タップ補助

	public GameObject TalkParentObject { get { return m_ObjTalkParent; } }
	public UIPanel Panel { get { return m_Panel; } }
	public UIButtonTween ButtonMainGueadCollider { get { return m_ButtonMainGueadCollider; } }
	public UIPartsTalkWindow TalkWindow { get { return m_TalkWindow; } }
	/// <summary>
	/// These getters hand out the live lists, so callers can change membership directly; after
	/// Reset they return null.
	/// </summary>
	public List<UIPartsTalkTexture> TalkBGList { get { return m_TalkBGList; } }
	public List<UIPartsTalkPickUp> TalkPickUpList { get { return m_TalkPickUpList; } }
	public List<UIPartsTalkPickUpCircle> TalkPickUpCircleList { get { return m_TalkPickUpCircleList; } }
	public List<UIPartsTalkTouch> TalkTouchList { get { return m_TalkTouchList; } }
	/// <summary>
	/// Write-only switch; its only reader is CommandEndDestroy.
	/// </summary>
	public bool DisableCollider { set { m_DisableCollider = value; } }

	// --------------------------------------------------------------------
	// Stringからfloatに変換（*値対応）
	// arg	Src	コンバートする文字列
	// --------------------------------------------------------------------
	public float FloatParse( string Src )
	{
		// An asterisk maps to float.MaxValue. Any other text goes to float.Parse, which follows
		// the current culture and throws on empty, null or malformed input; since these calls sit
		// outside the try blocks in CommandAction, such a value aborts the whole row with an
		// exception.
		if( Src == "*" )
		{
			return float.MaxValue;
		}
		else
		{
			return float.Parse( Src );
		}
	}

#region OnClick
	// --------------------------------------------------------------------
	// スキップボタン押したとき [ボタンコールバック]
	// --------------------------------------------------------------------
	private void OnClick_Skip()
	{
		TalkManager.Instance.CloseTalk( true );
	}
#endregion

	// --------------------------------------------------------------------
	// 破棄
	// --------------------------------------------------------------------
	private void OnDestroy()
	{
		// Stops a pending end-erase fade and drops part references when the component is
		// destroyed.
		Reset();
	}

	// --------------------------------------------------------------------
	// リセット
	// --------------------------------------------------------------------
	public void Reset()
	{
		// エンドコルーチン動いているかもしれないので停止
		TalkEndErase( false );

		// Only references are dropped here; Reset destroys no GameObject, so every part object
		// stays wherever it is in the hierarchy.
		m_TalkWindow = null;
		m_TalkSelectWindow = null;
		m_TalkChoiceWindow = null;
		m_TalkRewardWindow = null;
		m_TalkReleaseWindow = null;

		// Lists are emptied and then set to null, and nothing in this class allocates them again,
		// so any command or getter that touches a list after Reset meets null.
		if( this.m_TalkSpineList != null )
		{
			m_TalkSpineList.Clear();
		}
		m_TalkSpineList = null;

		// The background and label lists are nulled without Clear; in both styles the parts
		// themselves are left alone.
		m_TalkBGList = null;

		if( m_TalkCharaList != null )
		{
			m_TalkCharaList.Clear();
		}
		m_TalkCharaList = null;

		if( m_TalkCharaExList != null )
		{
			m_TalkCharaExList.Clear();
		}
		m_TalkCharaExList = null;

		if( m_TalkThumbnailList != null )
		{
			m_TalkThumbnailList.Clear();
		}
		m_TalkThumbnailList = null;

		m_TalkQuestHeader = null;
		m_TalkQuestTapStart = null;

		if( m_TalkPrefabList != null )
		{
			m_TalkPrefabList.Clear();
		}
		m_TalkPrefabList = null;

		if( m_TalkEffectList != null )
		{
			m_TalkEffectList.Clear();
		}
		m_TalkEffectList = null;

		m_TalkLabelList = null;
		m_TalkAnimAreaOp = null;
		m_TalkRaidWanted = null;
		m_TalkAnimRaidWanted = null;

		if( m_TalkBalloonList != null )
		{
			m_TalkBalloonList.Clear();
		}
		m_TalkBalloonList = null;

		if( m_TalkPointingList != null )
		{
			m_TalkPointingList.Clear();
		}
		m_TalkPointingList = null;

		m_TalkTimeline = null;

		if( m_TalkAssetTextureList != null )
		{
			m_TalkAssetTextureList.Clear();
		}
		m_TalkAssetTextureList = null;

		if( m_TalkTextDialogList != null )
		{
			m_TalkTextDialogList.Clear();
		}
		m_TalkTextDialogList = null;

		if( m_TalkArrowList != null )
		{
			m_TalkArrowList.Clear();
		}
		m_TalkArrowList = null;

		if( m_TalkPickUpList != null )
		{
			m_TalkPickUpList.Clear();
		}
		m_TalkPickUpList = null;

		if( m_TalkPickUpCircleList != null )
		{
			m_TalkPickUpCircleList.Clear();
		}
		m_TalkPickUpCircleList = null;

		if( m_TalkCheckList != null )
		{
			m_TalkCheckList.Clear();
		}
		m_TalkCheckList = null;

		if( m_TalkBeltList != null )
		{
			m_TalkBeltList.Clear();
		}
		m_TalkBeltList = null;

		if( m_TalkCloneList != null )
		{
			m_TalkCloneList.Clear();
		}
		m_TalkCloneList = null;

		if( m_TalkTouchList != null )
		{
			m_TalkTouchList.Clear();
		}
		m_TalkTouchList = null;

		// Dropping the parent last means a later StartTalkMain takes its creation branch and
		// builds a new parent.
		m_ObjTalkParent = null;
	}

	// --------------------------------------------------------------------
	// トークを開始する
	// arg		InputCallback	トークを先に進めるとき用のコールバック
	// --------------------------------------------------------------------
	public void StartTalkMain( System.Action InputNextStepCallback, System.Action<int, string, int> InputSelectMessageCallback )
	{
		// Both callbacks are replaced on every start, so handlers from a previous talk never
		// receive this talk's input.
		m_InputNextStepCallback = InputNextStepCallback;
		m_InputSelectMessageCallback = InputSelectMessageCallback;

		if( m_ObjTalkParent == null )
		{
			// CreateBaseObject makes the single parent under which every window, part and clone
			// below is placed, so SetActiveTalkParent hides all of them at once.
			Transform ObjTalkParent = TalkManager.CreateBaseObject( this.gameObject , "TalkParent" , 0 , 0 );
			m_ObjTalkParent = ObjTalkParent.gameObject;
		}
		// 親のオフセット
		m_ObjTalkParent.transform.localPosition = m_ParentOffset;


		// The window outlives individual talks; only its state is reset, through Initialize and
		// PutNewPage.
		if( m_TalkWindow == null )
		{
			m_TalkWindow = RsGUIManager.CreateUI<UIPartsTalkWindow>( "Talk/UIPartsTalkWindow" , m_ObjTalkParent );
		}
		// Window taps go to CheckInputCallback, which clears one-shot windows before advancing.
		m_TalkWindow.Initialize( CheckInputCallback );


		// トーク開始時は空文の一枚目を表示させておく
		m_TalkWindow.PutNewPage();

		// トーク終了からの経過時間が短い場合、開始時に非表示になることがあるため、
		// 初期時は表示させておく
		m_TalkWindow.SetWidgetAlpha( 1.0f );

		// ガードはタップを遮らない
		m_ButtonMainGueadCollider.blockTypeProperty = UIButtonTween.BlockType.DontBlock;

		// Cached last; Panel reads null before the first StartTalkMain.
		m_Panel = this.gameObject.GetComponent<UIPanel>();
	}

	// --------------------------------------------------------------------
	// トークメッセージの追加
	// arg		Message		メッセージ
	// --------------------------------------------------------------------
	public void PutStr( string Message , bool NoWait = false )
	{
		// Does nothing before StartTalkMain, unlike the forwarders below.
		if( m_TalkWindow != null )
		{
			m_TalkWindow.PutStr( Message );

			// 表示
			SetActiveTalkWindow( true );

			// The "word" sound plays once per call, only when NoWait is false and the message is
			// non-empty; PutStr with an empty string still shows the window but stays silent.
			if( NoWait == false )
			{
				if( string.IsNullOrEmpty(Message) == false )
				{
					SoundManager.SeStagingPlay( "word" , 1.0f );
				}
			}
		}
	}

	// --------------------------------------------------------------------
	// トークメッセージの改行を追加
	// --------------------------------------------------------------------
	public void PutNewLine()
	{
		// No null check and no sound; the line break is appended as ordinary text.
		m_TalkWindow.PutStr( "\n" );
	}

	// --------------------------------------------------------------------
	// トークウィンドウに1ページ分の空文追加
	// --------------------------------------------------------------------
	public void PutNewPage()
	{
		m_TalkWindow.PutNewPage();

		// A fresh page starts hidden; the next PutStr makes the window visible again.
		SetActiveTalkWindow( false );
	}

	// --------------------------------------------------------------------
	// タイトルネームを変更
	// arg		Title	変更後の名前
	// --------------------------------------------------------------------
	public void SetTitleName( string Title , string CharaId , TalkCommand.WINDOW_TYPE Type )
	{
		m_TalkWindow.SetTitleName( Title , CharaId , Type );
	}

	// --------------------------------------------------------------------
	// トークウィンドウのタイプ設定
	// arg		Type	設定したいWindowTypeを渡す
	// --------------------------------------------------------------------
	public void SetTalkWindowType( TalkCommand.WINDOW_TYPE Type )
	{
		m_TalkWindow.SetTalkWindowType( Type );
	}

	// --------------------------------------------------------------------
	// 最終表示かどうか
	// arg	IsRun	最終表示になる直前かどうか
	// arg	IsEnd	最終表示が終了した状態かどうか
	// --------------------------------------------------------------------
	public void SetIsRun( bool IsRun , bool IsEnd = false )
	{
		m_TalkWindow.SetIsRun( IsRun , IsEnd );
	}

	// --------------------------------------------------------------------
	// トークウィンドウのコライダーを制御
	// arg		Active	表示or非表示
	// --------------------------------------------------------------------
	public void SetActiveCollider( bool Active )
	{
		m_TalkWindow.SetActiveCollider( Active );
	}

	// --------------------------------------------------------------------
	// 色を設定する
	// arg		ColorText	色を指定する文字列
	// --------------------------------------------------------------------
	public void SetMessageColor( string ColorText )
	{
		// The colour reaches the window as bracketed text on the same path as messages, e.g.
		// ff0000 is appended as [ff0000], so the argument must be in whatever bracket format the
		// window's text renders.
		m_TalkWindow.PutStr( "[" + ColorText + "]" );
	}

	// --------------------------------------------------------------------
	// トークの親オブジェクトのオフセットをセットする
	// arg		OffsetX
	// arg		OffsetY
	// --------------------------------------------------------------------
	public void SetParentOffset( float OffsetX , float OffsetY )
	{
		// z is fixed at 0; the new offset is applied on the next StartTalkMain, not immediately.
		m_ParentOffset = new Vector3( OffsetX , OffsetY , 0.0f );
	}

	// --------------------------------------------------------------------
	// 指定のタイプのコマンドを処理する
	// arg		CommandData	コマンドデータ1行分
	// return	演出中に次の行へ進むことを禁止する場合は、1を返す
	// --------------------------------------------------------------------
	public int CommandAction( TalkCommandData CommandData )
	{
		// Return contract: 0 lets the caller continue to the next row, 1 is set by rows that hold
		// the talk (TIMELINE, TEXT_DIALOG_LOAD, SCROLL_PAGE_LOAD, LECTURE_LOAD) and 3 by
		// SPINE_LOAD. Enum parse failures return early with interrupt still at 0, since every such
		// check runs before interrupt is raised.
		int interrupt = 0;

		// Most load rows follow one pattern: arg1 is the ControlId later rows use to find the
		// part, numbers go through FloatParse or Convert.ToInt32, and an unparseable number throws
		// out of this method. Convert.ToInt32 throws on an empty string.
		switch( CommandData.commandType )
		{
		// ----------------------------------------------------------------
		// 選択肢設定
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SELECT:
			// 初回のみ生成
			if( m_TalkSelectWindow == null )
			{
				// Created once and re-initialized for each SELECT, because CommandEndDestroy
				// destroys it after an answer and nulls the field.
				m_TalkSelectWindow = RsGUIManager.CreateUI<UIPartsTalkSelectWindow>( "Talk/UIPartsTalkSelectWindow" , m_ObjTalkParent );
			}
			// Answers are routed to CheckSelectInputCallback; the limit of 5 comes from
			// m_TalkSelectMaxListCount.
			m_TalkSelectWindow.Initialize( CheckSelectInputCallback , m_TalkSelectMaxListCount );

			// リストを分解する
			AnalyzeSelectList( CommandData );

			// リスト作成後に一旦非表示にして、チュートリアルでは選択肢を作る処理で初期から表示させる
			m_TalkSelectWindow.gameObject.SetActive( false );

			// チュートリアル選択肢リスト処理
			UIPartsTutorialSelectionBtn uiPartsTutorialSelectionBtn = RsGUIManager.CreateUI<UIPartsTutorialSelectionBtn>( "UIPartsTutorialSelectionBtn" , m_ObjTalkParent );
			// The tutorial button copy takes the group and message id lists that AnalyzeSelectList
			// has just filled, so the parse must come before this call.
			uiPartsTutorialSelectionBtn.Boot( CheckSelectInputCallback , m_TalkSelectWindow.GetGroupIdList() , m_TalkSelectWindow.GetMessageIdList() );
			// this. is required because the local of the same name hides the field;
			// CommandEndDestroy later destroys the object through this field.
			this.uiPartsTutorialSelectionBtn = uiPartsTutorialSelectionBtn;

			// 選択肢時はコライダー無効
			m_TalkWindow.SetActiveCollider( false );

			// ボイスなし
			m_TalkWindow.SetSoundNone();

			// 一番最初のテキストをつけないように非表示
			SetActiveTalkWindow( false );
			break;

		// ----------------------------------------------------------------
		// 二択設定
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHOICE:
			// 初回のみ生成
			if( m_TalkChoiceWindow == null )
			{
				// Unlike SELECT there is no Initialize here; AnalyzeChoiceList initializes the
				// window only when at least two ids parse, and otherwise it stays uninitialized.
				m_TalkChoiceWindow = RsGUIManager.CreateUI<UIPartsTalkChoiceWindow>( "Talk/UIPartsTalkChoiceWindow" , m_ObjTalkParent );
			}

			// リストを分解する
			AnalyzeChoiceList( CommandData );

			// 二択時はコライダー無効
			m_TalkWindow.SetActiveCollider( false );

			// 一番最初のテキストをつけないように非表示
			SetActiveTalkWindow( false );
			break;

		// ----------------------------------------------------------------
		// 報酬獲得設定
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.REWARD:
			{
				// 初回のみ生成
				if( m_TalkRewardWindow == null )
				{
					m_TalkRewardWindow = RsGUIManager.CreateUI<UIPartsTalkRewardWindow>( "Talk/UIPartsTalkRewardWindow" , m_ObjTalkParent );
				}
				// Tapping the reward window goes through CheckInputCallback, which destroys it and
				// then advances; the release window below works the same way.
				m_TalkRewardWindow.Initialize( CommandData , CheckInputCallback );

				// 一番最初のテキストをつけないように非表示
				SetActiveTalkWindow( false );
			}
			break;

		// ----------------------------------------------------------------
		// 機能解放設定
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.RELEASE:
			// 初回のみ生成
			if( m_TalkReleaseWindow == null )
			{
				m_TalkReleaseWindow = RsGUIManager.CreateUI<UIPartsTalkReleaseWindow>( "Talk/UIPartsTalkReleaseWindow" , m_ObjTalkParent );
			}
			m_TalkReleaseWindow.Initialize( CommandData , CheckInputCallback );

			// 一番最初のテキストをつけないように非表示
			SetActiveTalkWindow( false );
			break;

		// ----------------------------------------------------------------
		// Spine生成
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_LOAD:
			{
				// 引数を解説
				string path = CommandData.arg1;
				// SPINE_LOAD args: arg1 id and path, arg2 page, arg3 and arg4 position, arg5 and
				// arg6 scale, arg7 depth.
				int page_no		= System.Convert.ToInt32(CommandData.arg2);
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				float scale_x	= this.FloatParse( CommandData.arg5 );
				float scale_y	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);

				// 既に登録しているかを探す
				UIPartsTalkSpine talk_spine = null;
				// No break, so with duplicate ids the last match wins; any match only logs and
				// leaves the existing spine unchanged.
				foreach( UIPartsTalkSpine spine in m_TalkSpineList )
				{
					if( spine.ControlId == path )
					{
						talk_spine = spine;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( talk_spine != null )
				{
					LogHelper.Log("Spineが既に登録されています : " + path);
				}
				else
				{
					// The manager-wide interrupt flag is raised here and lowered by the Initialize
					// callback once the spine reports it is ready.
					RsSingleton<TalkManager>.Instance.SetInterrupt( true );
					// 3 is what the caller receives unless the callback runs before this method
					// returns, because the lambda also writes this local.
					interrupt = 3;

					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkSpine_" + m_PartsUniqueId , 0 , 0 );
					talk_spine = object_transform.gameObject.AddComponent<UIPartsTalkSpine>();
					talk_spine.Initialize( page_no , () =>
					{
						RsSingleton<TalkManager>.Instance.SetInterrupt( false );
						interrupt = 0;
					} );

					// 作った時にパラメータ設定
					talk_spine.SetParameter( path , depth );
					talk_spine.SetPosition( pos_x , pos_y );
					// z scale is the mean of x and y, e.g. 1.0 and 2.0 give 1.5.
					talk_spine.SetScale( new Vector3( scale_x , scale_y , ( scale_x + scale_y ) / 2.0f ) );

					m_TalkSpineList.Add( talk_spine );
				}
			}
			break;

		// ----------------------------------------------------------------
		// Spine解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_UNLOAD:
			{
				// 引数を解説
				string path = CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkSpine spine in m_TalkSpineList )
				{
					if( spine.ControlId == path )
					{
						// The break right after Remove is required: continuing a foreach over a
						// List that was just modified throws InvalidOperationException. An unknown
						// id does nothing.
						m_TalkSpineList.Remove( spine );
						Destroy( spine.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// Spineモーション再生
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_MOTION:
			{
				// 引数を解説
				string path = CommandData.arg1;
				string  motion = CommandData.arg2;
				string s_loop = CommandData.arg3;
				TalkCommand.LOOP loop = TalkCommand.LOOP.LOOP_ON;

				// ループタイプ
				try
				{
					// "0" keeps LOOP_ON; other text is parsed as a LOOP name or number, and a
					// failure returns before any motion is set.
					if( s_loop != "0" )
					{
						loop = (TalkCommand.LOOP)System.Enum.Parse( typeof( TalkCommand.LOOP ) , s_loop );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "ループタイプが見つかりません : " + s_loop );
					return interrupt;
				}

				// 該当のフックを探す
				foreach( UIPartsTalkSpine spine in m_TalkSpineList )
				{
					if( spine.ControlId == path )
					{
						spine.SetMotion( motion , loop );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// Spine座標移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_MOVE:
			{
				// 引数を解説
				string path = CommandData.arg1;
				float pos_x = this.FloatParse( CommandData.arg2 );
				float pos_y = this.FloatParse( CommandData.arg3 );
				// Times go through FloatParse too, so "*" gives float.MaxValue.
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween = TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					// Same tween rule as every MOVE, SCALE, ROTATE and EFFECT row: "0" keeps
					// LINEAR, other text must parse as a TWEEN or the row returns without touching
					// the part.
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				foreach( UIPartsTalkSpine spine in m_TalkSpineList )
				{
					if( spine.ControlId == path )
					{
						spine.SetEaseMove( pos_x , pos_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// Spine大きさスケーリング
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_SCALE:
			{
				// 引数を解説
				string path = CommandData.arg1;
				float scale_x	= this.FloatParse( CommandData.arg2 );
				float scale_y	= this.FloatParse( CommandData.arg3 );
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				foreach( UIPartsTalkSpine spine in m_TalkSpineList )
				{
					if( spine.ControlId == path )
					{
						spine.SetEaseScale( scale_x , scale_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// Spineスキン変更
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_SKIN:
			{
				// 引数の解説
				string path = CommandData.arg1;
				string skin = CommandData.arg2;
				int is_wink = System.Convert.ToInt32( CommandData.arg3 );

				// GetControlData returns the first match or null, so an unknown id is ignored.
				UIPartsTalkSpine spine = this.GetControlData<UIPartsTalkSpine>( m_TalkSpineList, path );

				if( spine != null )
				{
					spine.SetSkin(skin);
					// Only exactly 1 turns blinking on; any other integer turns it off.
					spine.SetWink( (is_wink == 1 ? true : false) );
				}
			}
			break;

		// ----------------------------------------------------------------
		// Spine目パチ変更
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SPINE_WINK:
			{
				// 引数の解説
				string path = CommandData.arg1;
				int to_wink = System.Convert.ToInt32( CommandData.arg2 );

				UIPartsTalkSpine spine = this.GetControlData<UIPartsTalkSpine>( m_TalkSpineList, path );

				if( spine != null )
				{
					spine.SetWink( (to_wink == 1 ? true : false) );
				}
			}
			break;


		// ----------------------------------------------------------------
		// テクスチャ読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEX_LOAD:
		case TalkCommand.TYPE.TEX_BG_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// TEX args: arg1 id, arg2 file, arg3 and arg4 position, arg5 and arg6 scale, arg7
				// depth, arg8 page.
				string filename	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				float scale_x	= this.FloatParse( CommandData.arg5 );
				float scale_y	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				int page_no     = System.Convert.ToInt32(CommandData.arg8);

				UIPartsTalkTexture bg_tex = null;
				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkBGList )
				{
					if( tex.ControlId == path )
					{
						// 使いまわされると、テクスチャの上に重ねていくのでuvが"/"のみになってしまいエラーが落ちる
						// なので強制削除してから作り直すようにする
						bg_tex = tex;
					}
				}

				// 登録されている場合は、以前のを削除しておく
				if( bg_tex != null )
				{
					// A matching entry is destroyed first, so every TEX load ends with a freshly
					// built object.
					LogHelper.Log(">>>>> 作り直しのため、テクスチャ削除 : " + bg_tex.name);
					m_TalkBGList.Remove( bg_tex );
					GameObject.Destroy( bg_tex.gameObject );
				}

				// クローンを作成
				m_PartsUniqueId = m_PartsUniqueId + 1;
				// The name includes the id, e.g. id BG with counter 7 gives Talk_BG_7.
				Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "Talk_" + path + "_" + m_PartsUniqueId , 0 , 0 );
				bg_tex = object_transform.gameObject.AddComponent<UIPartsTalkTexture>();
				bg_tex.ControlId = path;
				m_TalkBGList.Add( bg_tex );

				// Atomの存在で上書き比較はしない。直接指定
				// 作った時にテクスチャを設定
				string baseDirectoryPath = this.GetBaseDirectoryPath( CommandData );
				bg_tex.SetTexture( baseDirectoryPath + filename , pos_x , pos_y , scale_x , scale_y , depth , page_no , null );
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEX_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// arg2 goes through GetBoolParse, so only the BOOL TRUE value picks the clear-all
				// branch; anything else removes the single id.
				bool all		= GetBoolParse( CommandData.arg2 );

				// Clearing all also destroys a background with id BACKMASK, which the spotlight
				// rows look up to fade.
				if( all )
				{
					// 解放イメージと不一致な件に対処するため、背景リストは全削除
					ListDeleteAll( m_TalkBGList );
				}
				else
				{
					// 既に登録しているかを探す
					UIPartsTalkTexture bg_tex = GetControlData<UIPartsTalkTexture>( m_TalkBGList, path );

					if( bg_tex != null )
					{
						m_TalkBGList.Remove( bg_tex );
						Destroy( bg_tex.gameObject );
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ座標移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEX_MOVE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse(CommandData.arg2);
				float pos_y		= this.FloatParse(CommandData.arg3);
				float time		= this.FloatParse(CommandData.arg4);
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkBGList )
				{
					if( tex.ControlId == path )
					{
						// The loop stops at the first background with the id; unknown ids do
						// nothing.
						tex.SetEaseMove( pos_x , pos_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ大きさスケーリング
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEX_SCALE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float scale_x	= this.FloatParse( CommandData.arg2 );
				float scale_y	= this.FloatParse( CommandData.arg3 );
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				foreach( UIPartsTalkTexture tex in m_TalkBGList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseScale( scale_x , scale_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEX_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// EFFECT rows take arg2 as a percentage: 50 becomes 0.5 and 150 becomes 1.5,
				// divided in float so nothing is truncated.
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkBGList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ回転
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEX_ROTATE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float rotate	= this.FloatParse( CommandData.arg2 );
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				UIPartsTalkTexture tex = GetControlData<UIPartsTalkTexture>( m_TalkBGList, path );
				if( tex != null )
				{
					// Rotation goes through the helper, so only the first background with the id
					// turns.
					tex.SetEaseRotate( rotate, tween, time );
				}
			}
			break;


		// ----------------------------------------------------------------
		// テクスチャ読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string filename	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				float scale_x	= this.FloatParse( CommandData.arg5 );
				float scale_y	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);

				UIPartsTalkTexture chara_tex = null;
				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkCharaList )
				{
					// Without break the last match wins; a duplicate id only logs, and the
					// existing character keeps its earlier texture and position.
					if( tex.ControlId == path )
					{
						chara_tex = tex;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( chara_tex != null )
				{
					LogHelper.Log("キャラが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkChara_" + m_PartsUniqueId , 0 , 0 );
					chara_tex = object_transform.gameObject.AddComponent<UIPartsTalkTexture>();
					chara_tex.ControlId = path;

					// 作った時にテクスチャを設定
					chara_tex.SetTexture( filename, pos_x , pos_y, scale_x, scale_y, depth , 0 , null );
					// Character textures always pass page 0 and use the file name without any
					// folder prefix.
					m_TalkCharaList.Add( chara_tex );
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkCharaList )
				{
					if( tex.ControlId == path )
					{
						// Remove followed by break, for the same enumeration reason as
						// SPINE_UNLOAD.
						m_TalkCharaList.Remove( tex );
						Destroy( tex.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ座標移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_MOVE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse(CommandData.arg2);
				float pos_y		= this.FloatParse(CommandData.arg3);
				float time		= this.FloatParse(CommandData.arg4);
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkCharaList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseMove( pos_x , pos_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ大きさスケーリング
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_SCALE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float scale_x	= this.FloatParse( CommandData.arg2 );
				float scale_y	= this.FloatParse( CommandData.arg3 );
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				foreach( UIPartsTalkTexture tex in m_TalkCharaList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseScale( scale_x , scale_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "演出、または補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkCharaList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// キャラクター読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string filename	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				float scale_x	= this.FloatParse( CommandData.arg5 );
				float scale_y	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);

				// 既に登録しているかを探す
				UIPartsTalkCharaEx chara_tex = null;
				// Unlike CHARA_LOAD, a repeated id reuses the existing part, and the parameter,
				// create, position and scale calls below run for both new and existing parts.
				foreach( UIPartsTalkCharaEx tex in m_TalkCharaExList )
				{
					if( tex.ControlId == path )
					{
						chara_tex = tex;
					}
				}

				// 既に登録されている場合は、作り直しじゃなくて位氏移動だけ行う
				if( chara_tex != null )
				{
					LogHelper.Log(">>>>> CharaExが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkCharaEx_" + m_PartsUniqueId , 0 , 0 );
					chara_tex = object_transform.gameObject.AddComponent<UIPartsTalkCharaEx>();
					chara_tex.Initialize( );
					m_TalkCharaExList.Add( chara_tex );
				}
				chara_tex.SetParameter( path , depth );
				// Create runs on every load, so a reload with the same id calls it again with the
				// new file name; the completion callback is empty.
				chara_tex.Create( filename , ()=> {} );
				chara_tex.SetPosition( pos_x , pos_y );
				chara_tex.SetScale( new Vector3( scale_x , scale_y , ( scale_x + scale_y ) / 2.0f ) );

				// プレゼントナビにフワフワを追加する
				if (filename == "NaviChara_04")
				{
					// The floating tween is added once per object; the component check prevents a
					// second copy on reload.
					if (chara_tex.gameObject.GetComponent<UIFloatingTween>() == null)
					{
						chara_tex.gameObject.AddComponent<UIFloatingTween>();
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkCharaEx tex in m_TalkCharaExList )
				{
					if( tex.ControlId == path )
					{
						// Parts registered through AddTalkCharaEx have DontDestroy set, so
						// unloading them only drops them from the list and leaves the object to
						// whoever created it.
						m_TalkCharaExList.Remove( tex );

						// フックの破棄を行う場合
						if( !(tex.DontDestroy) )
						{
							Destroy( tex.gameObject );
						}
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ座標移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_MOVE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse(CommandData.arg2);
				float pos_y		= this.FloatParse(CommandData.arg3);
				float time		= this.FloatParse(CommandData.arg4);
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkCharaEx tex in m_TalkCharaExList )
				{
					if( tex.ControlId == path )
					{
						// CharaEx moves use SetEaseMovePoint rather than SetEaseMove.
						tex.SetEaseMovePoint( pos_x , pos_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// テクスチャ演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "演出、または補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				UIPartsTalkCharaEx tex = GetControlData<UIPartsTalkCharaEx>( m_TalkCharaExList, path );
				if( tex != null )
				{
					tex.SetEaseEffect( tween, time, (add/100.0f) );
				}
			}
			break;

		// ----------------------------------------------------------------
		// リップシンク
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_LIP:
			{
				// 引数の解説
				string path = CommandData.arg1;
				int use_lipsync = System.Convert.ToInt32( CommandData.arg2 );

				// Goes through SetCharaExLipSync, whose shared flag can make this row return
				// without reaching the character.
				SetCharaExLipSync( path , ( use_lipsync == 1 ? true : false ) );
			}
			break;

		// ----------------------------------------------------------------
		// 目パチ変更
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_WINK:
			{
				// 引数の解説
				string path = CommandData.arg1;
				int to_wink = System.Convert.ToInt32( CommandData.arg2 );

				UIPartsTalkCharaEx chara_ex = this.GetControlData<UIPartsTalkCharaEx>( m_TalkCharaExList, path );

				if( chara_ex != null )
				{
					chara_ex.SetWink( ( to_wink == 1 ? true : false ) );
				}
			}
			break;

    	// ----------------------------------------------------------------
		// ガタガタ
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHARA_EX_SHAKE:
			{
				// 引数の解説
				string path = CommandData.arg1;
				// These three use float.Parse directly, so "*" is not accepted here and throws.
				float fPower = float.Parse(CommandData.arg2);
				float fPowerKeep = float.Parse(CommandData.arg3);
				float fTime = float.Parse(CommandData.arg4);

				foreach (UIPartsTalkCharaEx Chara in m_TalkCharaExList)
				{
					if( Chara.ControlId == path)
					{
						Chara.ShakePosition(fPower, fPowerKeep, fTime);
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// サムネイル読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.THUM_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string filename	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				float scale_x	= this.FloatParse( CommandData.arg5 );
				float scale_y	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				// arg8 equal to 1 shows the thumbnail's frame window; any other integer hides it.
				int is_window	= System.Convert.ToInt32(CommandData.arg8);

				LogHelper.LogWarning("@@@ scale_x = " + scale_x + ", scale_y = " + scale_y + ", depth = " +  depth );

				// 既に登録しているかを探す
				UIPartsTalkThumbnail thum_tex = null;
				foreach( UIPartsTalkThumbnail tex in m_TalkThumbnailList )
				{
					if( tex.ControlId == path )
					{
						thum_tex = tex;
					}
				}

				// 登録されている場合は、以前のを削除しておく
				if( thum_tex != null )
				{
					// Thumbnails are always rebuilt on reload, like TEX loads, and come from a
					// prefab rather than a bare object.
					LogHelper.Log(">>>>> 作り直しのため、サムネイル削除 : " + thum_tex.name);
					m_TalkThumbnailList.Remove( thum_tex );
					GameObject.Destroy( thum_tex.gameObject );
				}

				// クローンを作成
				thum_tex = RsGUIManager.CreateUI<UIPartsTalkThumbnail>( "Talk/UIPartsTalkThumbnail" , m_ObjTalkParent );
				thum_tex.ControlId = path;

				// 作った時にテクスチャを設定
				thum_tex.SetTexture( filename, pos_x , pos_y, scale_x, scale_y, depth , 0 , null );
				thum_tex.SetActiveWindow( (is_window == 1 ? true : false) );
				m_TalkThumbnailList.Add( thum_tex );
			}
			break;

		// ----------------------------------------------------------------
		// サムネイル解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.THUM_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// 既に登録しているかを探す
				foreach(UIPartsTalkThumbnail thumTex in m_TalkThumbnailList )
				{
					if( thumTex.ControlId == path )
					{
						// Remove then break, so only the first thumbnail with the id is destroyed.
						LogHelper.Log("サムネイル削除 : " + thumTex.name);
						m_TalkThumbnailList.Remove( thumTex );
						GameObject.Destroy( thumTex.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// サムネイル演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.THUM_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "演出、または補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkThumbnail tex in m_TalkThumbnailList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// サムネイル大きさスケーリング
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.THUM_SCALE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float scale_x	= this.FloatParse( CommandData.arg2 );
				float scale_y	= this.FloatParse( CommandData.arg3 );
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				UIPartsTalkThumbnail tex = GetControlData<UIPartsTalkThumbnail>( m_TalkThumbnailList, path );
				if( tex != null )
				{
					tex.SetEaseScale( scale_x , scale_y, tween, time );
				}
			}
			break;

		// ----------------------------------------------------------------
		// クエスト見出し
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.QUEST_HEADER:
			{
				// クローンを作成
				UIPartsTalkQuestHeader tex = null;

				// arg1 is a message id looked up in TalkManager; with no such message the row does
				// nothing.
				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( CommandData.arg1 );
				float time          = this.FloatParse( CommandData.arg2 );
				float delete_time   = this.FloatParse( CommandData.arg3 );
				int   is_kamikense  = System.Convert.ToInt32( CommandData.arg4 );

				if( message_data != null )
				{
					// 既にある場合は再設定のみ行う
					if( m_TalkQuestHeader != null )
					{
						// Re-initializes the existing header with the new title, timings and
						// is_kamikense value instead of creating another.
						m_TalkQuestHeader.Initialize( message_data.title , time , delete_time , is_kamikense );
					}
					else
					{
						tex = RsGUIManager.CreateUI<UIPartsTalkQuestHeader>( "Talk/UIPartsTalkQuestHeader" , m_ObjTalkParent );
						tex.Initialize( message_data.title , time , delete_time , is_kamikense );
						m_TalkQuestHeader = tex;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// クエスト画面をタップしてスタート
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.QUEST_TAP_START:
			{
				// クローンを作成
				UIPartsTalkQuestTapStart tex = null;

				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( CommandData.arg1 );
				int is_kamikense  = System.Convert.ToInt32( CommandData.arg2 );

				if( message_data != null )
				{
					// 既にある場合は再設定のみ行う
					if( m_TalkQuestTapStart != null )
					{
						// The tap-start part advances through CheckInputCallback, so its tap also
						// clears one-shot windows.
						m_TalkQuestTapStart.Initialize( message_data.title , CheckInputCallback , is_kamikense );
					}
					else
					{
						tex = RsGUIManager.CreateUI<UIPartsTalkQuestTapStart>( "Talk/UIPartsTalkQuestTapStart" , m_ObjTalkParent );
						tex.Initialize( message_data.title , CheckInputCallback , is_kamikense );
						m_TalkQuestTapStart = tex;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// プレハブ読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PREFAB_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string filename	= CommandData.arg2;

				// 既に登録しているかを探す
				UIPartsTalkPrefab prefab = null;
				foreach( UIPartsTalkPrefab tex in m_TalkPrefabList )
				{
					// No break; any match only logs, and the existing prefab stays as loaded.
					if( tex.ControlId == path )
					{
						prefab = tex;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( prefab != null )
				{
					LogHelper.Log("Prefabが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkPrefab_" + m_PartsUniqueId , 0 , 0 );
					prefab = object_transform.gameObject.AddComponent<UIPartsTalkPrefab>();
					prefab.ControlId = path;

					// 作った時にプレハブを読み込み
					prefab.Load( filename );
					m_TalkPrefabList.Add( prefab );
				}
			}
			break;

		// ----------------------------------------------------------------
		// プレハブ解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PREFAB_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// 既に登録しているかを探す
				foreach(UIPartsTalkPrefab prefab in m_TalkPrefabList )
				{
					if( prefab.ControlId == path )
					{
						LogHelper.Log("プレハブ削除 : " + prefab.name);
						m_TalkPrefabList.Remove( prefab );
						GameObject.Destroy( prefab.gameObject );
						break;
					}
				}
			}
			break;



		// ----------------------------------------------------------------
		// エフェクト読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.EFFECT_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string filename	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );

				// 既に登録しているかを探す
				UIPartsTalkEffect effect = null;
				foreach( UIPartsTalkEffect tex in m_TalkEffectList )
				{
					// As with prefabs, a repeated id only logs and keeps the existing effect at
					// its original position.
					if( tex.ControlId == path )
					{
						effect = tex;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( effect != null )
				{
					LogHelper.Log("Effectが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkEffect_" + m_PartsUniqueId , 0 , 0 );
					effect = object_transform.gameObject.AddComponent<UIPartsTalkEffect>();
					effect.ControlId = path;

					// 作った時にプレハブを読み込み
					effect.Load( filename , pos_x , pos_y );
					m_TalkEffectList.Add( effect );
				}
			}
			break;

		// ----------------------------------------------------------------
		// エフェクト解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.EFFECT_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// 既に登録しているかを探す
				foreach( UIPartsTalkEffect e in m_TalkEffectList )
				{
					if( e.ControlId == path )
					{
						LogHelper.Log("エフェクト削除 : " + e.name);
						m_TalkEffectList.Remove( e );
						GameObject.Destroy( e.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 枠付きラベルの読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.LABEL_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string mes_id	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				int type		= System.Convert.ToInt32(CommandData.arg5);
				string s_tag	= CommandData.arg6;
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				int in_back_mask= System.Convert.ToInt32(CommandData.arg8);

				// アライメント
				TalkCommand.POSITION alighment = TalkCommand.POSITION.CENTER_BOTTOM;

				UIPartsTalkLabel label = null;
				// Labels need a message entry; without one the row does nothing, and an unknown
				// alignment returns early.
				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( mes_id );
				if( message_data != null )
				{
					// 横位置タイプ
					try
					{
						// "0" in arg6 keeps CENTER_BOTTOM.
						if( s_tag != "0" )
						{
							alighment = (TalkCommand.POSITION)System.Enum.Parse( typeof( TalkCommand.POSITION ) , s_tag );
						}
					}
					catch( System.Exception )
					{
						LogHelper.Log( ">>>>> タイプが見つかりません : " + s_tag );
						return interrupt;
					}

					// 既に登録しているかを探す
					label = GetControlData<UIPartsTalkLabel>( m_TalkLabelList, path );

					// A repeated id destroys the old label, so a brand-new one is built with the
					// current message, speed and layout.
					if( label != null )
					{
						LogHelper.Log(">>>>> 作り直しのため、Label削除 : " + label.name);
						m_TalkLabelList.Remove( label );
						GameObject.Destroy( label.gameObject );
					}

					// クローンを作成
					label = RsGUIManager.CreateUI<UIPartsTalkLabel>( "Talk/UIPartsTalkLabel" , m_ObjTalkParent );
					// Text and speed come from the message entry; arg5 type and arg8 mask flag
					// pass through unchanged.
					label.Initialize( message_data.message , message_data.MessageSpeed , type, alighment, in_back_mask);
					label.SetParameter( path , depth );

					// 作った時点で一旦座標をセット
					label.SetPosition( pos_x , pos_y );

					m_TalkLabelList.Add( label );
				}
			}
			break;

		// ----------------------------------------------------------------
		// 枠付きラベル解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.LABEL_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkLabel label in m_TalkLabelList )
				{
					if( label.ControlId == path )
					{
						LogHelper.Log(">>>>> ラベル削除 : " + label.name);
						m_TalkLabelList.Remove( label );
						GameObject.Destroy( label.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 枠付きラベル演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.LABEL_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( ">>>>> 補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkLabel label in m_TalkLabelList )
				{
					if( label.ControlId == path )
					{
						// Stops at the first label with the id.
						label.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// アニメーション エリア解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ANIM_AREA_OP_LOAD:
			{
				// 引数を解説
				string mes_id	= CommandData.arg1;
				string voice	= CommandData.arg2;
				int depth		= System.Convert.ToInt32(CommandData.arg3);

				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( mes_id );

				// クローンを作成
				if( m_TalkAnimAreaOp == null )
				{
					m_TalkAnimAreaOp = RsGUIManager.CreateUI<UIAnimationAreaOpening>( "Animation/UIAnimationAreaOpening" , m_ObjTalkParent );
				}

				// リストに登録するタイプのものでないためそのままの設定方法です
				UIPartsTalkBase talk_base = m_TalkAnimAreaOp.gameObject.GetComponent<UIPartsTalkBase>() ?? m_TalkAnimAreaOp.gameObject.AddComponent<UIPartsTalkBase>();
				if( talk_base != null )
				{
					talk_base.BaseDepth = depth;
				}

				// A missing message empties both lines but the animation still starts; the second
				// line is prefixed with a line break.
				m_TalkAnimAreaOp.TMProLine1.text = (message_data != null)? message_data.title : string.Empty;
				m_TalkAnimAreaOp.TMProLine2.text = (message_data != null)? "\n" + message_data.message : string.Empty;
				m_TalkAnimAreaOp.StartAnimation();
			}
			break;

		// ----------------------------------------------------------------
		// アニメーション エリア解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ANIM_AREA_OP_UNLOAD:
			{
				// Expects an earlier ANIM_AREA_OP_LOAD; with the field null this access throws.
				GameObject.Destroy( m_TalkAnimAreaOp.gameObject );
				m_TalkAnimAreaOp = null;
			}
			break;

		// ----------------------------------------------------------------
		// 討伐指令
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.RAID_WANTED_LOAD:
			{
				// 引数を解説
				int art			= System.Convert.ToInt32(CommandData.arg1);
				float pos_x		= this.FloatParse( CommandData.arg2 );
				float pos_y		= this.FloatParse( CommandData.arg3 );
				int depth		= System.Convert.ToInt32(CommandData.arg4);

				// クローンを作成
				if( m_TalkRaidWanted == null )
				{
					m_TalkRaidWanted = RsGUIManager.CreateUI<UIPartsTalkRaidWanted>( "Talk/UIPartsTalkRaidWanted" , m_ObjTalkParent );
				}

				// Reloading reuses the single raid part and re-initializes it with the new art
				// number and depth.
				m_TalkRaidWanted.Initialize( art , depth );
				m_TalkRaidWanted.SetPosition( pos_x , pos_y );
			}
			break;

		// ----------------------------------------------------------------
		// 討伐指令 解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.RAID_WANTED_UNLOAD:
			{
				// Expects an earlier RAID_WANTED_LOAD; with the field null this access throws.
				GameObject.Destroy( m_TalkRaidWanted.gameObject );
				m_TalkRaidWanted = null;
			}
			break;

		// ----------------------------------------------------------------
		// 討伐指令 移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.RAID_WANTED_MOVE:
			{
				// 引数を解説
				float pos_x		= this.FloatParse(CommandData.arg1);
				float pos_y		= this.FloatParse(CommandData.arg2);
				float time		= this.FloatParse(CommandData.arg3);
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( ">>>>> 補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// アニメーションのほうも初期化する
				if( m_TalkRaidWanted != null )
				{
					// Without a loaded raid part the row is ignored.
					m_TalkRaidWanted.SetEaseMove( pos_x , pos_y , tween , time );
				}
			}
			break;

		// ----------------------------------------------------------------
		// 討伐指令 大きさ
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.RAID_WANTED_SCALE:
			{
				// 引数を解説
				float scale_x	= this.FloatParse( CommandData.arg2 );
				// This row reads scale from arg2 and arg3, time from arg4 and tween from arg5;
				// arg1 is not read.
				float scale_y	= this.FloatParse( CommandData.arg3 );
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( ">>>>> 補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// アニメーションのほうも初期化する
				if( m_TalkRaidWanted != null )
				{
					m_TalkRaidWanted.SetEaseScale( scale_x , scale_y , tween , time );
				}
			}
			break;

		// ----------------------------------------------------------------
		// 討伐指令 ウィークポイント表示
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.RAID_WANTED_WEEK_POINT:
			{
				// 引数を解説
				int	show		= System.Convert.ToInt32(CommandData.arg1);
				float camera_x	= this.FloatParse( CommandData.arg2 );
				float camera_y	= this.FloatParse( CommandData.arg3 );

				// アニメーションのウィークポイント表示を行う
				if( m_TalkRaidWanted != null )
				{
					// show equal to 1 turns the weak-point display on; the camera values are
					// passed through unchanged.
					m_TalkRaidWanted.SetWeekPoint( show == 1 ? true : false, camera_x , camera_y );
				}
			}
			break;

		// ----------------------------------------------------------------
		// アニメーション 討伐指令
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ANIM_RAID_WANTED_LOAD:
			{
				// 引数を解説
				int art			= System.Convert.ToInt32(CommandData.arg1);
				int depth		= System.Convert.ToInt32(CommandData.arg2);

				// クローンを作成
				if( m_TalkAnimRaidWanted == null )
				{
					m_TalkAnimRaidWanted = RsGUIManager.CreateUI<UIAnimationRaidWanted>( "Animation/UIAnimationRaidWanted" , m_ObjTalkParent );
				}

				// リストに登録するタイプのものでないためそのままの設定方法です
				UIPartsTalkBase talk_base = m_TalkAnimRaidWanted.gameObject.GetComponent<UIPartsTalkBase>() ?? m_TalkAnimRaidWanted.gameObject.AddComponent<UIPartsTalkBase>();
				if( talk_base != null )
				{
					talk_base.BaseDepth = depth;
				}
			}
			break;

		// ----------------------------------------------------------------
		// アニメーション 討伐指令
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ANIM_RAID_WANTED_UNLOAD:
			{
				// Expects an earlier ANIM_RAID_WANTED_LOAD; with the field null this access
				// throws.
				GameObject.Destroy( m_TalkAnimRaidWanted.gameObject );
				m_TalkAnimRaidWanted = null;
			}
			break;

		// ----------------------------------------------------------------
		// バルーンの読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.BALLOON_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string mes_id	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				int type		= System.Convert.ToInt32(CommandData.arg5);
				string s_tag	= CommandData.arg6;
				int depth		= System.Convert.ToInt32(CommandData.arg7);

				// アライメント
				TalkCommand.POSITION alighment = TalkCommand.POSITION.LEFT;

				UIPartsTalkBalloon balloon = null;
				// Balloons default to LEFT alignment; a repeated id reuses the balloon and
				// re-initializes it with the new text, type, depth and position.
				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( mes_id );
				if( message_data != null )
				{
					// バルーンの横位置
					try
					{
						if( s_tag != "0" )
						{
							alighment = (TalkCommand.POSITION)System.Enum.Parse( typeof( TalkCommand.POSITION ) , s_tag );
						}
					}
					catch( System.Exception )
					{
						LogHelper.Log( ">>>>> タイプが見つかりません : " + s_tag );
						return interrupt;
					}

					// 既に登録しているかを探す
					foreach( UIPartsTalkBalloon lbl in m_TalkBalloonList )
					{
						if( lbl.ControlId == path )
						{
							balloon = lbl;
						}
					}

					// 既に登録されている場合は、エラーにする
					if( balloon != null )
					{
						LogHelper.Log(">>>>> Balloonが既に登録されています : " + path);
					}
					else
					{
						// クローンを作成
						balloon = RsGUIManager.CreateUI<UIPartsTalkBalloon>( "Talk/UIPartsTalkBalloon" , m_ObjTalkParent );
						m_TalkBalloonList.Add( balloon );
					}

					// 作った時点でパラメータ設定
					balloon.Initialize( message_data.message , type, alighment );
					balloon.SetParameter( path , depth );
					balloon.SetPosition( pos_x , pos_y );
				}
			}
			break;

		// ----------------------------------------------------------------
		// バルーンの解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.BALLOON_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkBalloon balloon in m_TalkBalloonList )
				{
					if( balloon.ControlId == path )
					{
						// Remove then break, as in the other unload rows.
						m_TalkBalloonList.Remove( balloon );
						Destroy( balloon.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// バルーン演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.BALLOON_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( ">>>>> 補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkBalloon balloon in m_TalkBalloonList )
				{
					if( balloon.ControlId == path )
					{
						balloon.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// タイムライン再生
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TIMELINE:
			{
				// 引数を解説
				int no				= System.Convert.ToInt32(CommandData.arg1);
				// arg3 chooses the skip rule: 0 none, 1 always, 2 timeline; any other integer
				// keeps Non.
				float delay			= this.FloatParse( CommandData.arg2 );
				int skip_type		= System.Convert.ToInt32(CommandData.arg3);
                AnimationOpening.OPSkipType takeSkipType	= AnimationOpening.OPSkipType.Non;
				string s_csf		= CommandData.arg4;
				string s_cef		= CommandData.arg5;
                AnimationOpening.FadeType csf		= AnimationOpening.FadeType.BlackFadeIn;
                AnimationOpening.FadeType cef		= AnimationOpening.FadeType.BlackFadeIn;

				// 登録されている場合は、処理を行わない
				if( m_TalkTimeline != null )
				{
					LogHelper.Log(">>>>> Timelineが既に登録されています : " + no);
				}
				else
				{
					// フェード処理
					try
					{
						// "0" keeps BlackFadeIn for either fade; one bad fade name aborts the row
						// and nothing plays.
						if( s_csf != "0" )
						{
							csf = (AnimationOpening.FadeType)System.Enum.Parse( typeof( AnimationOpening.FadeType ) , s_csf );
						}
						if( s_cef != "0" )
						{
							cef = (AnimationOpening.FadeType)System.Enum.Parse( typeof( AnimationOpening.FadeType ) , s_cef );
						}
					}
					catch( System.Exception )
					{
						LogHelper.Log( ">>>>> フェードタイプが見つかりません (タイムライン) : " + s_csf + " or " + s_cef );
						return interrupt;
					}

					switch( skip_type )
					{
					case 0: takeSkipType = AnimationOpening.OPSkipType.Non;  break;
					case 1: takeSkipType = AnimationOpening.OPSkipType.Always; break;
					case 2: takeSkipType = AnimationOpening.OPSkipType.TimeLine; break;
					}

					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkTimeline_" + m_PartsUniqueId , 0 , 0 );
					UIPartsTalkTimeline tml = object_transform.gameObject.AddComponent<UIPartsTalkTimeline>();
					// Every timeline shares the fixed id "Timeline" rather than a script-supplied
					// one.
					tml.ControlId = "Timeline";
					tml.PlayTakeOpeningScene( no , delay , csf , cef , takeSkipType , 0 , false );
					m_TalkTimeline = tml;

					// 再生中は次の行へ進ませない
					interrupt = 1;
				}
			}
			break;

		// ----------------------------------------------------------------
		// 指差し吹き出し付きテキスト読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.POINTING_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string mes_id	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				int type		= System.Convert.ToInt32(CommandData.arg5);
				string s_tag	= CommandData.arg6;
				int depth		= System.Convert.ToInt32(CommandData.arg7);

				// アライメント
				TalkCommand.POSITION alighment = TalkCommand.POSITION.LEFT;

				// Pointing parts follow the balloon rules: default LEFT, and a repeated id is
				// re-initialized in place.
				UIPartsTalkPointing pointing = null;
				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( mes_id );
				if( message_data != null )
				{
					// バルーンの横位置
					try
					{
						if( s_tag != "0" )
						{
							alighment = (TalkCommand.POSITION)System.Enum.Parse( typeof( TalkCommand.POSITION ) , s_tag );
						}
					}
					catch( System.Exception )
					{
						LogHelper.Log( ">>>>> タイプが見つかりません : " + s_tag );
						return interrupt;
					}

					// 既に登録しているかを探す
					foreach( UIPartsTalkPointing lbl in m_TalkPointingList )
					{
						if( lbl.ControlId == path )
						{
							pointing = lbl;
						}
					}

					// 既に登録されている場合は、エラーにする
					if( pointing != null )
					{
						LogHelper.Log(">>>>> Pointingが既に登録されています : " + path);
					}
					else
					{
						// クローンを作成
						pointing = RsGUIManager.CreateUI<UIPartsTalkPointing>( "Talk/UIPartsTalkPointing" , m_ObjTalkParent );
						m_TalkPointingList.Add( pointing );
					}

					// 作った時点でパラメータ設定
					pointing.Initialize( message_data.message , type, alighment );
					pointing.SetParameter( path , depth );
					pointing.SetPosition( pos_x , pos_y );
				}
			}
			break;

		// ----------------------------------------------------------------
		// 指差し吹き出し付きテキストの解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.POINTING_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkPointing pointing in m_TalkPointingList )
				{
					if( pointing.ControlId == path )
					{
						m_TalkPointingList.Remove( pointing );
						Destroy( pointing.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 指差し吹き出し付きテキスト演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.POINTING_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( ">>>>> 補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkPointing pointing in m_TalkPointingList )
				{
					if( pointing.ControlId == path )
					{
						pointing.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;


		// ----------------------------------------------------------------
		// AssetBundle(挿絵)読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ASSET_LOAD:
			{
				// 引数を解説

				string path		= CommandData.arg1;
				// ASSET args: arg1 id, arg2 page, arg3 atom, arg4 and arg5 position, arg6 and arg7
				// scale, arg8 depth.
				int page_no		= System.Convert.ToInt32(CommandData.arg2);
				int atom		= System.Convert.ToInt32(CommandData.arg3);
				float pos_x		= this.FloatParse( CommandData.arg4 );
				float pos_y		= this.FloatParse( CommandData.arg5 );
				float scale_x	= this.FloatParse( CommandData.arg6 );
				float scale_y	= this.FloatParse( CommandData.arg7 );
				int depth		= System.Convert.ToInt32(CommandData.arg8);

				// Asset textures always pass 0 for this flag.
				int isTemporary = 0;

				UIPartsTalkTexture bg_tex = null;
				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkAssetTextureList )
				{
					if( tex.ControlId == path )
					{
						bg_tex = tex;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( bg_tex != null )
				{
					// Unlike TEX loads, a repeated id keeps its object, and SetTexture below runs
					// again with the new page, atom and layout.
					LogHelper.Log(">>>>> ASSETが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					m_PartsUniqueId = m_PartsUniqueId + 1;
					Transform object_transform = TalkManager.CreateBaseObject( m_ObjTalkParent , "TalkAsset_" + m_PartsUniqueId , 0 , 0 );
					bg_tex = object_transform.gameObject.AddComponent<UIPartsTalkTexture>();
					bg_tex.ControlId = path;
					m_TalkAssetTextureList.Add( bg_tex );
				}

				// 作った時にテクスチャを設定
				bg_tex.SetTexture( page_no , atom , pos_x , pos_y , scale_x , scale_y , depth , isTemporary );
			}
			break;

		// ----------------------------------------------------------------
		// AssetBundle(挿絵)解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ASSET_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkAssetTextureList )
				{
					if( tex.ControlId == path )
					{
						// Remove then break; unknown ids do nothing.
						m_TalkAssetTextureList.Remove( tex );
						Destroy( tex.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// AssetBundle(挿絵)座標移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ASSET_MOVE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse(CommandData.arg2);
				float pos_y		= this.FloatParse(CommandData.arg3);
				float time		= this.FloatParse(CommandData.arg4);
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkAssetTextureList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseMove( pos_x , pos_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// AssetBundle(挿絵)大きさスケーリング
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ASSET_SCALE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float scale_x	= this.FloatParse( CommandData.arg2 );
				float scale_y	= this.FloatParse( CommandData.arg3 );
				float time		= this.FloatParse( CommandData.arg4 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				foreach( UIPartsTalkTexture tex in m_TalkAssetTextureList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseScale( scale_x , scale_y, tween, time );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// AssetBundle(挿絵)演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ASSET_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTexture tex in m_TalkAssetTextureList )
				{
					if( tex.ControlId == path )
					{
						tex.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 停止用ダイアログ読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEXT_DIALOG_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string mes_id	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				int type		= System.Convert.ToInt32(CommandData.arg5);
				string s_tag	= CommandData.arg6;
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				// "0" in arg8 keeps the black mask on; other text goes to GetBoolParse, whose own
				// catch turns a bad value into false rather than aborting the row.
				string s_black_mask	= CommandData.arg8;

				// 引数を取得
				bool black_mask = true;
				TalkCommand.POSITION alighment		= TalkCommand.POSITION.LEFT;

				// 引数を編集
				try
				{
					if( s_tag != "0" )
					{
						alighment = (TalkCommand.POSITION)System.Enum.Parse( typeof( TalkCommand.POSITION ) , s_tag );
					}

					if( s_black_mask != "0" )
					{
						black_mask = GetBoolParse( s_black_mask );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( ">>>>> タイプが見つかりません : " + s_tag );
					return interrupt;
				}



				// 既に登録しているかを探す
				UIPartsTalkTextDialog label = null;
				foreach( UIPartsTalkTextDialog lbl in m_TalkTextDialogList )
				{
					if( lbl.ControlId == path )
					{
						label = lbl;
					}
				}

				// 既に登録されている場合は、作り直す
				if( label != null )
				{
					LogHelper.Log(">>>>> 作り直しのため、TextDialog削除 : " + label.name);
					m_TalkTextDialogList.Remove( label );
					GameObject.Destroy( label.gameObject );
				}

				// The talk is held while the dialog is open; its close callback resets the local
				// and, when the manager is waiting for input, advances just as a tap would.
				interrupt = 1;

				// クローンを作成
				label = RsGUIManager.CreateUI<UIPartsTalkTextDialog>( "Talk/UIPartsTalkTextDialog" , m_ObjTalkParent );
				m_TalkTextDialogList.Add( label );
				label.Initialize( mes_id , type , alighment , black_mask , () =>
				{
					interrupt = 0;

					// When TalkManager is not waiting for input, closing the dialog only releases
					// the hold and does not advance.
					if( TalkManager.Instance.GetInputWait() == true )
					{
						// 進むのと同じ
						TalkManager.Instance.GotoNextStep();
					}
				});
				label.SetParameter( path , depth );
				label.SetPosition( pos_x , pos_y );

				// The bool cast is Unity's object test, so a destroyed or unassigned guard is
				// skipped; the accept sound remains until OnClick_MainGuardCollider resets it.
				if( (bool)m_ButtonMainGueadCollider )
				{
					UISupporter.ChangeButtonSeForAccept( m_ButtonMainGueadCollider );
				}
			}
			break;

		// ----------------------------------------------------------------
		// 停止用ダイアログ解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEXT_DIALOG_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkTextDialog label in m_TalkTextDialogList )
				{
					if( label.ControlId == path )
					{
						m_TalkTextDialogList.Remove( label );
						Destroy( label.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 停止用ダイアログ演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TEXT_DIALOG_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkTextDialog label in m_TalkTextDialogList )
				{
					if( label.ControlId == path )
					{
						label.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 矢印読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ARROW_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse( CommandData.arg2 );
				float pos_y		= this.FloatParse( CommandData.arg3 );
				float scale_x   = this.FloatParse( CommandData.arg4 );
				float scale_y   = this.FloatParse( CommandData.arg5 );
				string s_tag	= CommandData.arg6;
				int depth		= System.Convert.ToInt32(CommandData.arg7);

				// アライメント
				TalkCommand.POSITION alighment = TalkCommand.POSITION.BOTTOM;

				// 横位置タイプ
				try
				{
					// "0" in arg6 keeps BOTTOM.
					if( s_tag != "0" )
					{
						alighment = (TalkCommand.POSITION)System.Enum.Parse( typeof( TalkCommand.POSITION ) , s_tag );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "タイプが見つかりません : " + s_tag );
					return interrupt;
				}

				UIPartsTalkArrow arrow = null;
				// 既に登録しているかを探す
				foreach( UIPartsTalkArrow lbl in m_TalkArrowList )
				{
					if( lbl.ControlId == path )
					{
						arrow = lbl;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( arrow != null )
				{
					// A repeated id re-initializes the existing arrow in place with the new
					// alignment, depth, position and percent scale.
					LogHelper.Log("Arrowが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					arrow = RsGUIManager.CreateUI<UIPartsTalkArrow>( "Talk/UIPartsTalkArrow" , m_ObjTalkParent );
					m_TalkArrowList.Add( arrow );
				}

				// 作った時にパラメータを設定
				arrow.Initialize( alighment );
				arrow.SetParameter( path , depth );
				arrow.SetPosition( pos_x , pos_y );
				arrow.SetPercentScale( scale_x , scale_y );
			}
			break;

		// ----------------------------------------------------------------
		// 矢印解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ARROW_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// 既に登録しているかを探す
				foreach( UIPartsTalkArrow arrow in m_TalkArrowList )
				{
					if( arrow.ControlId == path )
					{
						m_TalkArrowList.Remove( arrow );
						Destroy( arrow.gameObject );
						break;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 矢印演出
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.ARROW_EFFECT:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				int add			= System.Convert.ToInt32(CommandData.arg2);
				float time		= this.FloatParse( CommandData.arg3 );
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg4;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + CommandData.arg2 + " or " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				foreach( UIPartsTalkArrow arrow in m_TalkArrowList )
				{
					if( arrow.ControlId == path )
					{
						arrow.SetEaseEffect( tween, time, (add/100.0f) );
						break;
					}
				}
			}
			break;




		// ----------------------------------------------------------------
		// スポット光読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PICKUP_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// PICKUP args: arg1 id, arg2 and arg3 width and height, arg4 and arg5 offset, arg6
				// time, arg7 depth, arg8 collider flag.
				float width		= this.FloatParse( CommandData.arg2 );
				float height	= this.FloatParse( CommandData.arg3 );
				float offset_x	= this.FloatParse( CommandData.arg4 );
				float offset_y	= this.FloatParse( CommandData.arg5 );
				float time  	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				string s_col	= CommandData.arg8;

				// The collider flag defaults to true; a non-"0" value goes to GetBoolParse, which
				// yields false for anything other than TRUE.
				bool col = true;
				if( s_col != "0" )
				{
					col = GetBoolParse( s_col );
				}

				UIPartsTalkPickUp lbl = null;

				// スポット光のウィンドウは外側にUIDraggablePanelを置くのでバックマスクの透明度を0にしておく
				UIPartsTalkTexture bg_mask = GetControlData<UIPartsTalkTexture>( m_TalkBGList , "BACKMASK" );
				// Only a background with id BACKMASK is faded; with none loaded this step is
				// skipped.
				if( bg_mask != null )
				{
					bg_mask.SetWidgetAlpha( 0.0f );
				}

				// 既に登録しているかを探す
				lbl = GetControlData<UIPartsTalkPickUp>( m_TalkPickUpList, path );

				// 既に登録されている場合は、作り直す
				if( lbl != null )
				{
					LogHelper.Log(">>>>> PickUp 作り直し : " + lbl.name);
					m_TalkPickUpList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}

				// クローンを作成
				lbl = RsGUIManager.CreateUI<UIPartsTalkPickUp>( "Talk/UIPartsTalkPickUp" , m_ObjTalkParent );
				// The frame spotlight blacks out the screen around it; the no-black version does not.
				lbl.Initialize( width , height , offset_x , offset_y , time , col , true );
				lbl.SetParameter( path , depth );
				// Starts right after the depth is applied, so a rebuilt spotlight replays from the
				// beginning.
				lbl.StartAnimation();
				m_TalkPickUpList.Add( lbl );
			}
			break;

		// ----------------------------------------------------------------
		// 枠光読み込み
		// BACKMASKを消して黒塗りを抜く
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PICKUP_NOBLACK_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float width		= this.FloatParse( CommandData.arg2 );
				float height	= this.FloatParse( CommandData.arg3 );
				float offset_x	= this.FloatParse( CommandData.arg4 );
				float offset_y	= this.FloatParse( CommandData.arg5 );
				float time  	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				string s_col	= CommandData.arg8;

				bool col = true;
				if( s_col != "0" )
				{
					col = GetBoolParse( s_col );
				}

				UIPartsTalkPickUp lbl = null;

				// 既に登録しているかを探す
				lbl = GetControlData<UIPartsTalkPickUp>( m_TalkPickUpList, path );

				// 既に登録されている場合は、作り直す
				if( lbl != null )
				{
					LogHelper.Log(">>>>> PickUp 作り直し : " + lbl.name);
					m_TalkPickUpList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}

				// クローンを作成
				lbl = RsGUIManager.CreateUI<UIPartsTalkPickUp>( "Talk/UIPartsTalkPickUp" , m_ObjTalkParent );
				// BACKMASK is not touched here, and the frame has no black fill around it.
				lbl.Initialize( width , height , offset_x , offset_y , time , col , false );
				lbl.SetParameter( path , depth );
				lbl.StartAnimation();
				m_TalkPickUpList.Add( lbl );
			}
			break;

		// ----------------------------------------------------------------
		// スポット光解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PICKUP_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// The unload helper removes only the first spotlight with the id.
				UIPartsTalkPickUp lbl = GetControlData<UIPartsTalkPickUp>( m_TalkPickUpList, path );
				if( lbl != null )
				{
					m_TalkPickUpList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}
			}
			break;

		// ----------------------------------------------------------------
		// スクロールページ表示
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.SCROLL_PAGE_LOAD:
			{
				// ダイアログを生成し、閉じたら次へ進む
				UIDialogScrollPage scroll = RsGUIManager.ReqDialog<UIDialogScrollPage>( "UIDialogScrollPage" , true , (int x) =>
				{
					// Closing the dialog advances the talk, which pairs with the 1 returned below.
					TalkManager.Instance.GotoNextStep();
				});

				// An empty or "0" arg2 means a single image from arg1; otherwise each of arg1 to
				// arg8 that is neither empty nor "0" is added in order, e.g. a, b, 0, c adds a, b
				// and c.
				if( CommandData.arg2 == string.Empty || CommandData.arg2 == "0" )
				{
					scroll.AddTextureAsSingle( CommandData.arg1 );
				}
				else
				{
					if( CommandData.arg1 != string.Empty && CommandData.arg1 != "0" ) scroll.AddTexture( CommandData.arg1 );
					if( CommandData.arg2 != string.Empty && CommandData.arg2 != "0" ) scroll.AddTexture( CommandData.arg2 );
					if( CommandData.arg3 != string.Empty && CommandData.arg3 != "0" ) scroll.AddTexture( CommandData.arg3 );
					if( CommandData.arg4 != string.Empty && CommandData.arg4 != "0" ) scroll.AddTexture( CommandData.arg4 );
					if( CommandData.arg5 != string.Empty && CommandData.arg5 != "0" ) scroll.AddTexture( CommandData.arg5 );
					if( CommandData.arg6 != string.Empty && CommandData.arg6 != "0" ) scroll.AddTexture( CommandData.arg6 );
					if( CommandData.arg7 != string.Empty && CommandData.arg7 != "0" ) scroll.AddTexture( CommandData.arg7 );
					if( CommandData.arg8 != string.Empty && CommandData.arg8 != "0" ) scroll.AddTexture( CommandData.arg8 );
				}

				// InvalidatePanel解除用
				UIBase scrollParent = scroll.GetComponentInParent<UIBase>();
				// The parent's max depth is locked, then the dialog's panels are renormalized from
				// maxDepth plus ADD_DEPTH, e.g. 40 becomes 140.
				scrollParent.isLockedMaxDepth = true;
				UIBase.NormalizePanelDepth( scroll.gameObject , scrollParent.sortingOrder , scrollParent.maxDepth + ADD_DEPTH );

				// InvalidatePanel解除用
				interrupt = 1;
			}
			break;

		// ----------------------------------------------------------------
		// チュートリアル講義表示
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.LECTURE_LOAD:
			{
				string mes_id	= CommandData.arg1;
				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( mes_id );
				if( message_data != null )
				{
					// ダイアログを生成し、閉じたら次へ進む
					UIDialogLecture lecture = RsGUIManager.ReqDialog<UIDialogLecture>( "UIDialogLecture" , true , (int x) =>
					{
						TalkManager.Instance.GotoNextStep();
					});
					// Title and message come from the entry; with no entry nothing opens and the
					// row returns 0.
					lecture.Initialize( message_data.title , message_data.message , 1 );

					// InvalidatePanel解除用
					UIBase lectureParent = lecture.GetComponentInParent<UIBase>();
					lectureParent.isLockedMaxDepth = true;
					UIBase.NormalizePanelDepth( lecture.gameObject , lectureParent.sortingOrder , lectureParent.maxDepth + ADD_DEPTH );


					// InvalidatePanel解除用
					interrupt = 1;
				}
			}
			break;

		// ----------------------------------------------------------------
		// チェック読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHECK_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse( CommandData.arg2 );
				float pos_y		= this.FloatParse( CommandData.arg3 );
				float scale_x	= this.FloatParse( CommandData.arg4 );
				float scale_y	= this.FloatParse( CommandData.arg5 );
				int depth		= System.Convert.ToInt32(CommandData.arg6);

				// 既に登録しているかを探す
				UIPartsTalkCheck check = null;
				foreach( UIPartsTalkCheck lbl in m_TalkCheckList )
				{
					if( lbl.ControlId == path )
					{
						// A repeated id re-initializes the existing check mark with the new
						// position, scale and depth.
						check = lbl;
					}
				}

				// 既に登録されている場合は、エラーにする
				if( check != null )
				{
					LogHelper.Log(">>>>> Checkが既に登録されています : " + path);
				}
				else
				{
					// クローンを作成
					check = RsGUIManager.CreateUI<UIPartsTalkCheck>( "Talk/UIPartsTalkCheck" , m_ObjTalkParent );
					m_TalkCheckList.Add( check );
				}

				// 作った時点で一旦座標をセット
				check.Initialize( pos_x , pos_y , scale_x , scale_y );
				check.SetParameter( path , depth );
			}
			break;

		// ----------------------------------------------------------------
		// チェック解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.CHECK_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				UIPartsTalkCheck lbl = GetControlData<UIPartsTalkCheck>( m_TalkCheckList, path );
				if( lbl != null )
				{
					m_TalkCheckList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}
			}
			break;

		// ----------------------------------------------------------------
		// ベルト読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.BELT_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				string mes_id	= CommandData.arg2;
				float pos_x		= this.FloatParse( CommandData.arg3 );
				float pos_y		= this.FloatParse( CommandData.arg4 );
				int page_speed  = System.Convert.ToInt32(CommandData.arg5);
				int unko_type	= System.Convert.ToInt32(CommandData.arg6);
				// arg7 of 0 picks the NO_BLACK belt; any other integer picks BLACK.
				int black_mask  = System.Convert.ToInt32(CommandData.arg7);

				// テキスト帯の表示タイプをチェック
				UIPartsTalkBelt.TYPE belt_type = (black_mask == 0) ? UIPartsTalkBelt.TYPE.NO_BLACK : UIPartsTalkBelt.TYPE.BLACK;

				UIPartsTalkBelt belt = null;
				TalkMessageData message_data = TalkManager.Instance.GetTalkMessageData( mes_id );
				if( message_data != null )
				{
					// 既に登録しているかを探す
					foreach( UIPartsTalkBelt bel in m_TalkBeltList )
					{
						if( bel.ControlId == path )
						{
							belt = bel;
						}
					}

					// 既に登録されている場合は、エラーにする
					if( belt != null )
					{
						LogHelper.Log(">>>>> Beltが既に登録されています : " + path);
					}
					else
					{
						// クローンを作成
						belt = RsGUIManager.CreateUI<UIPartsTalkBelt>( "Talk/UIPartsTalkBelt" , m_ObjTalkParent );
						m_TalkBeltList.Add( belt );
					}

					// 作った時点でパラメータ設定
					belt.Initialize( belt_type , message_data.message , page_speed );
					// unko_type goes in the slot where other parts pass depth.
					belt.SetParameter( path , unko_type );
					belt.SetPosition( pos_x , pos_y );
				}
			}
			break;

		// ----------------------------------------------------------------
		// ベルト解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.BELT_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				UIPartsTalkBelt lbl = GetControlData<UIPartsTalkBelt>( m_TalkBeltList, path );
				if( lbl != null )
				{
					m_TalkBeltList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}
			}
			break;

		// ----------------------------------------------------------------
		// 指定Objectのクローンを生成
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.OBJ_CLONE:
			{
				// 引数の解説
                string path_key         = CommandData.arg1;
                // OBJ_CLONE copies a live scene object: arg1 id, arg2 the name GameObject.Find
                // looks up, arg3 collider flag, arg4 depth.
                string path_name        = CommandData.arg2;
                string s_collider       = CommandData.arg3;
				var b_collider          = false;
                b_collider              = GetBoolParse( s_collider );
				int depth = System.Convert.ToInt32( CommandData.arg4 );

				UIPartsTalkBase clone = null;
				GameObject input_object = null;

                // 既に登録しているかを探す
                clone = GetControlData<UIPartsTalkBase>(m_TalkCloneList, path_key);

				// 既に登録されている場合は、エラーにする
				if( clone != null )
				{
                    LogHelper.Log(">>>>> GameObjectが既に登録されています : " + path_key);
				}
				else
				{
					// Objの名前からGameObjectを探す
					GameObject obj_parent = GameObject.Find( path_name );
					// GameObject.Find only finds active objects; with no match nothing is cloned
					// and the parameter block below is skipped.
					if( obj_parent != null )
					{
						// クローンを作成
						input_object = (GameObject)GameObject.Instantiate( obj_parent );

						// BattleUIをダミーで表示しているのでcloneも座標をかえてあげる
						Vector3 pos = obj_parent.transform.position;

						// 幅などの大きさをオリジナルから引き継ぐ
						input_object.transform.parent = m_ObjTalkParent.transform;
						// World position is set after reparenting so the copy sits exactly over
						// the original, while scale is reset to one under the talk parent.
						input_object.transform.position = pos;
						input_object.transform.localScale = Vector3.one;

						// Objに既にActive()が設定されていた場合に対処
						input_object.SetActive( true );

						// クローンをリストに格納
						clone = input_object.GetComponent<UIPartsTalkBase>() ?? input_object.AddComponent<UIPartsTalkBase>();
						// Reuses a UIPartsTalkBase already on the copy or adds one, so any object
						// can be tracked in the list.
						m_TalkCloneList.Add( clone );
					}
				}

				// 作った時にパラメータ設定
				if( clone != null )
				{
					// This block also runs for an id that is already registered, so repeating
					// OBJ_CLONE can switch an existing copy's colliders on or off without a new
					// copy.
					clone.SetParameter( path_key , depth );

					// コピーしたUIのボタンの有効状態を設定する
					BoxCollider[] boxs = clone.gameObject.GetComponentsInChildren<BoxCollider>(true);
					foreach( BoxCollider box in boxs )
					{
						// The true argument includes inactive children, so every BoxCollider under
						// the copy follows arg3.
						box.enabled = b_collider;
					}
				}
			}
			break;

		// ----------------------------------------------------------------
		// 指定Objectのクローンを削除
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.OBJ_DELETE:
			{
				// 引数を解説
				string path_key		= CommandData.arg1;

				UIPartsTalkBase clone = GetControlData<UIPartsTalkBase>( m_TalkCloneList, path_key);
				if( clone != null )
				{
					m_TalkCloneList.Remove( clone );
					GameObject.Destroy( clone.gameObject );
				}
			}
			break;

		// ----------------------------------------------------------------
		// スポット光読み込み
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PICKUP_CIRCLE_LOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				// Circle args: arg2 percent, arg3 and arg4 offset, arg5 and arg6 screen position,
				// arg7 depth, arg8 collider flag.
				float percent	= this.FloatParse( CommandData.arg2 );
				float offset_x	= this.FloatParse( CommandData.arg3 );
				float offset_y	= this.FloatParse( CommandData.arg4 );
				float screen_x	= this.FloatParse( CommandData.arg5 );
				float screen_y	= this.FloatParse( CommandData.arg6 );
				int depth		= System.Convert.ToInt32(CommandData.arg7);
				string s_col	= CommandData.arg8;

				bool col = true;
				if( s_col != "0" )
				{
					col = GetBoolParse( s_col );
				}

				UIPartsTalkPickUpCircle lbl = null;

				// スポット光のウィンドウは外側にUIDraggablePanelを置くのでバックマスクの透明度を0にしておく
				UIPartsTalkTexture bg_mask = GetControlData<UIPartsTalkTexture>( m_TalkBGList , "BACKMASK" );
				if( bg_mask != null )
				{
					// Same BACKMASK fade as the frame spotlight.
					bg_mask.SetWidgetAlpha( 0.0f );
				}

				// 既に登録しているかを探す
				lbl = GetControlData<UIPartsTalkPickUpCircle>( m_TalkPickUpCircleList, path );

				// 既に登録されている場合は、作り直す
				if( lbl != null )
				{
					LogHelper.Log(">>>>> PickUp 作り直し : " + lbl.name);
					m_TalkPickUpCircleList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}

				// クローンを作成
				lbl = RsGUIManager.CreateUI<UIPartsTalkPickUpCircle>( "Talk/UIPartsTalkPickUpCircle" , m_ObjTalkParent );
				lbl.Initialize( percent , offset_x , offset_y , screen_x , screen_y , col );
				lbl.SetParameter( path , depth );
				lbl.StartAnimation();
				m_TalkPickUpCircleList.Add( lbl );
			}
			break;

		// ----------------------------------------------------------------
		// スポット光解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.PICKUP_CIRCLE_UNLOAD:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				UIPartsTalkPickUpCircle lbl = GetControlData<UIPartsTalkPickUpCircle>( m_TalkPickUpCircleList, path );
				if( lbl != null )
				{
					m_TalkPickUpCircleList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}
			}
			break;

		// ----------------------------------------------------------------
		// タッチ処理（処理なし）
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TOUCH_LOAD:
			// Accepted and ignored; only the AUTO variant builds a touch helper.
			break;
		// ----------------------------------------------------------------
		// タッチ処理オート
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TOUCH_LOAD_AUTO:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse( CommandData.arg2 );
				float pos_y		= this.FloatParse( CommandData.arg3 );
				float scale_x	= this.FloatParse( CommandData.arg4 );
				float scale_y	= this.FloatParse( CommandData.arg5 );
				int depth		= System.Convert.ToInt32(CommandData.arg6);
				int type		= System.Convert.ToInt32(CommandData.arg7);

				UIPartsTalkTouch lbl = null;

				// 既に登録しているかを探す
				foreach( UIPartsTalkTouch l in m_TalkTouchList )
				{
					if( l.ControlId == path )
					{
						lbl = l;
					}
				}

				// 既に登録されている場合は、作り直す
				if( lbl != null )
				{
					LogHelper.Log(">>>>> 作り直しのため、Touch削除 : " + lbl.name);
					m_TalkTouchList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}

				// クローンを作成
				lbl = RsGUIManager.CreateUI<UIPartsTalkTouch>( "Talk/UIPartsTalkTouch" , m_ObjTalkParent );
				// A repeated id has already been destroyed above, so this always builds a new
				// helper with the given type.
				lbl.Initialize( pos_x , pos_y , scale_x , scale_y , type);
				lbl.SetParameter( path , depth );
				m_TalkTouchList.Add( lbl );
			}
			break;

		// ----------------------------------------------------------------
		// タッチ処理解放（処理なし）
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TOUCH_UNLOAD:
			break;
		// ----------------------------------------------------------------
		// タッチ処理オート解放
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TOUCH_UNLOAD_AUTO:
			{
				// 引数を解説
				string path		= CommandData.arg1;

				// Removes only the first helper with the id.
				UIPartsTalkTouch lbl = GetControlData<UIPartsTalkTouch>( m_TalkTouchList, path );
				if( lbl != null )
				{
					m_TalkTouchList.Remove( lbl );
					GameObject.Destroy( lbl.gameObject );
				}
			}
			break;

		// ----------------------------------------------------------------
		// タッチ座標移動
		// ----------------------------------------------------------------
		case TalkCommand.TYPE.TOUCH_MOVE:
			{
				// 引数を解説
				string path		= CommandData.arg1;
				float pos_x		= this.FloatParse(CommandData.arg2);
				float pos_y		= this.FloatParse(CommandData.arg3);
				float time		= this.FloatParse(CommandData.arg4);
				TalkCommand.TWEEN tween	= TalkCommand.TWEEN.LINEAR;
				string s_tween = CommandData.arg5;

				try
				{
					if( s_tween != "0" )
					{
						tween = (TalkCommand.TWEEN)System.Enum.Parse( typeof( TalkCommand.TWEEN ) , s_tween );
					}
				}
				catch( System.Exception )
				{
					LogHelper.Log( "補間タイプが見つかりません : " + s_tween );
					return interrupt;
				}

				// 既に登録しているかを探す
				UIPartsTalkTouch tex = GetControlData<UIPartsTalkTouch>( m_TalkTouchList, path );
				if( tex != null )
				{
					// Touch helpers move with SetEaseMovePoint; unknown ids do nothing.
					tex.SetEaseMovePoint( pos_x , pos_y, tween, time );
				}
			}
			break;
		// ----------------------------------------------------------------
		// 対応コマンドなし
		// ----------------------------------------------------------------
		default:
			// Unknown types only log, and the method still returns 0.
			LogHelper.Log("対応するコマンドが見つかりませんでした");
			break;
		}

		return interrupt;
	}

	private string GetBaseDirectoryPath( TalkCommandData CommandData )
	{
		// Only TEX_BG_LOAD gets a folder prefix; every other type, TEX_LOAD included, gets an
		// empty string.
		string baseDirectoryPath = string.Empty;

		switch( CommandData.commandType )
		{
		// これまで通りの親子構造
		case TalkCommand.TYPE.TEX_LOAD: baseDirectoryPath = string.Empty; break;

		// 新構造
		case TalkCommand.TYPE.TEX_BG_LOAD: baseDirectoryPath = "UIParts/BackGround/"; break;
		}

		return baseDirectoryPath;
	}

	// --------------------------------------------------------------------
	// メインガードコライダー押下時(Eventから適用)
	// --------------------------------------------------------------------
	private void OnClick_MainGuardCollider()
	{
		// Restores the plain press sound set by TEXT_DIALOG_LOAD and re-enables the button tween
		// before calling the registered callback.
		if( (bool)m_ButtonMainGueadCollider )
		{
			UISupporter.ChangeButtonSeForNone( m_ButtonMainGueadCollider );
			UISupporter.SetEnableButtonTween( m_ButtonMainGueadCollider , true );
		}

		if( m_MainGuardColliderCallback != null )
		{
			m_MainGuardColliderCallback();
		}
	}

	// --------------------------------------------------------------------
	// コントロールタイプSetActive
	// --------------------------------------------------------------------
	public void SetActiveTalkWindow( bool Active )
	{
		if( m_TalkWindow != null )
		{
			// Toggles the window object itself; its text and collider state are kept for when it
			// is shown again.
			m_TalkWindow.gameObject.SetActive( Active );
		}
	}

	// --------------------------------------------------------------------
	// コントロールタイプGetActive
	// --------------------------------------------------------------------
	public bool GetActiveTalkWindow()
	{
		if( m_TalkWindow != null )
		{
			// activeInHierarchy is also false when the talk parent is inactive, even if the window
			// itself is active.
			return m_TalkWindow.gameObject.activeInHierarchy;
		}
		return false;
	}


	// --------------------------------------------------------------------
	// メインガードコライダーのコールバック登録
	// --------------------------------------------------------------------
	public void SetMainGuardColliderCallback( System.Action Callback )
	{
		m_MainGuardColliderCallback = Callback;
	}
	// --------------------------------------------------------------------
	// メインガードコライダーの有効状態指定
	// --------------------------------------------------------------------
	public void SetActiveMainGuardCollider( bool Active )
	{
		// Deactivates the whole guard object rather than just its collider; there is no null
		// check.
		m_ButtonMainGueadCollider.gameObject.SetActive(Active);
	}


	// --------------------------------------------------------------------
	// 空白ページ追加して次へ
	// --------------------------------------------------------------------
	void CheckInputCallback()
	{
		// Destroying one-shot windows before advancing lets the next row build fresh ones without
		// leaving old copies behind.
		CommandEndDestroy();

		if( m_InputNextStepCallback != null )
		{
			m_InputNextStepCallback();
		}
	}

	// --------------------------------------------------------------------
	// 解除方法が違う
	// --------------------------------------------------------------------
	void CheckSelectInputCallback( int InputIndex , string InputGroupId , int InputMessageId )
	{
		// トーク最終ページのスキップ防止（次のページに行けるようになって見える事を防ぐ）
		if( TalkManager.Instance.GetNextPageInputStop() )
		{
			// While TalkManager blocks next-page input the answer is dropped entirely: the windows
			// stay and no callback runs.
			return;
		}

		CommandEndDestroy();

		if( m_InputSelectMessageCallback != null )
		{
			m_InputSelectMessageCallback( InputIndex , InputGroupId , InputMessageId );
		}
	}

	// --------------------------------------------------------------------
	// コマンド終了で消えるUI
	// --------------------------------------------------------------------
	void CommandEndDestroy()
	{
		// Each window is destroyed and its field nulled, so the on-demand creation in
		// CommandAction builds a new one next time.
		if( m_TalkRewardWindow != null )
		{
			Destroy( m_TalkRewardWindow.gameObject );
			m_TalkRewardWindow = null;
		}
		if( m_TalkReleaseWindow != null )
		{
			Destroy( m_TalkReleaseWindow.gameObject );
			m_TalkReleaseWindow = null;
		}
		if( m_TalkSelectWindow != null )
		{
			Destroy( m_TalkSelectWindow.gameObject );
			m_TalkSelectWindow = null;
		}
		if( m_TalkChoiceWindow != null )
		{
			Destroy( m_TalkChoiceWindow.gameObject );
			m_TalkChoiceWindow = null;
		}

		//********************************************************
		// 選択肢制御
		//********************************************************
		if( uiPartsTutorialSelectionBtn != null )
		{
			Destroy( uiPartsTutorialSelectionBtn.gameObject );
			uiPartsTutorialSelectionBtn = null;
		}

		//********************************************************
		// トークウィンドウのコライダー復帰
		//********************************************************
		if( m_DisableCollider == false )
		{
			// Re-enables the collider that SELECT and CHOICE switched off, unless DisableCollider
			// asked to leave it to outside code.
			m_TalkWindow.SetActiveCollider( true );
		}
	}

	// --------------------------------------------------------------------
	// テキスト表示位置を変更する
	// --------------------------------------------------------------------
	public void SetTalkWindowPosition( TalkCommand.POSITION PosType , float FreePosY )
	{
		if( m_TalkWindow == null ) return;

		m_TalkWindow.SetPositionType( PosType , FreePosY );
	}

	// --------------------------------------------------------------------
	// テキスト表示ウィンドウを振動させる
	// --------------------------------------------------------------------
	public void ShakeTalkWindow( float OffsetX , float OffsetY , float Time )
	{
		if( m_TalkWindow == null ) return;

		m_TalkWindow.ShakePosition( OffsetX , OffsetY , Time );
	}

	// --------------------------------------------------------------------
	// 選択肢用サブメッセージ分析解析
	// --------------------------------------------------------------------
	void AnalyzeSelectList( TalkCommandData CommandData )
	{
		// Reads arg1 one character at a time: digits build an id; ',' or '(' outside a group
		// closes a parent id; ',' or ')' inside a group closes a child id; RANDOM inserts a drawn
		// id. For "10,20(30,40)", 10 and 20 become parents 0 and 1, and 30 and 40 become children
		// 2 and 3, because parents and children share one index counter.
		UIPartsTalkSelectList parent = null;
		UIPartsTalkSelectList child = null;

		string src;
		bool is_child;

		// 親インデックス数
		int parent_child_idx = 0;

		// ----------------------------------------------------------------
		// 初期化
		// ----------------------------------------------------------------
		src = CommandData.arg1;
		is_child = false;
		// An empty arg1 leaves the select window with no entries, and ApplyList is not called.
		if( !string.IsNullOrEmpty( src ) )
		{
			// コマンド名の取得（コマンドは1行にまとめておく）
			string command = "SELECT";
			// サブメッセージIDの格納域
			string child_id = string.Empty;
			// グループ閉じたかどうかのフラグ
			bool is_get_id  = false;              // ここまではIDだけ格納
			bool is_get_sub = false;              // subの情報を取るタイミング

			// src is consumed from the front, so the loop ends once every character and RANDOM
			// token has been read.
			while( !string.IsNullOrEmpty( src ) )
			{
				// 初期化
				is_get_id  = false;
				is_get_sub = false;

				// RANDOMは選択肢からはずす
				if( string.Compare( src , 0 , "RANDOM" , 0 , "RANDOM".Length ) == 0 )
				{
					// A RANDOM prefix puts the drawn id into child_id and tags the next entry as
					// RANDOM; the id is registered when the following separator closes it.
					command = "RANDOM";

					child_id = GetRandomTalkMessageId().ToString();

					src = src.Substring( "RANDOM".Length ); // RANDOM -1
				}
				else
				{
					// 先頭1文字を取得して‥
					char mark = src[0];

					// 最終的に先頭の1文字を削る
					src = src.Substring( 1 );

					// 文字列解釈を開始
					if( mark == '(' )
					{
						// サブメッセージIDの1つ目 (10000)
						if( !string.IsNullOrEmpty( child_id ) )
						{
							// '(' closes a pending parent id before the group opens, e.g. the 20
							// in "20(30)".
							is_get_id = true;
						}

						// サブメッセージ開始
						is_child = true;
					}
					else if( mark == ')' )
					{
						// 閉じる
						if( !string.IsNullOrEmpty( child_id ) )
						{
							is_get_sub = true;
						}

						// サブメッセージ閉じた
						is_child = false;
					}
					else if( mark == ',' )
					{
						// 親か子かで分ける
						if( is_child )
						{
							if( !string.IsNullOrEmpty( child_id ) )
							{
								is_get_sub = true;
							}
						}
						else
						{
							if( !string.IsNullOrEmpty( child_id ) )
							{
								is_get_id = true;
							}
						}
					}
					else if( mark >= '0' && mark <= '9' )
					{
						// Ids are built from ASCII digits only, so a minus sign never reaches the
						// conversion. The list_id >= 0 check below only guards the conversion result.
						child_id += mark;
					}
					else
					{
						LogHelper.Log(  "対応していない文字列です" );
					}
				}

				// 親子登録を行う
				if( is_get_id )
				{
					// child_id is either a run of digits or, after RANDOM, the drawn id as text,
					// so a drawn value below zero is dropped by the check below.
					int list_id = System.Convert.ToInt32( child_id );

					// 有効なリストIDから
					if( list_id >= 0 )
					{
						// 親子区分で変える
						m_TalkSelectWindow.AddListParent( parent_child_idx++ , command , list_id );
					}
					// command falls back to SELECT after each registered id, so a RANDOM tag
					// applies to one entry only.
					child_id = string.Empty;

					command = "SELECT";

				}
				else if( is_get_sub )
				{
					int list_id = System.Convert.ToInt32( child_id );

					// 有効なリストIDから
					if( list_id >= 0 )
					{
						// 親子区分で変える
						m_TalkSelectWindow.AddListChild( parent , parent_child_idx++ , command , list_id );
					}
					child_id = string.Empty;

					command = "SELECT";
				}
			}

			// 無駄だがなんか残っていたとき用に
			if( string.IsNullOrEmpty( child_id ) == false )
			{
				// Catches a trailing id with no closing separator, e.g. the 30 in "10,30", and
				// registers it as a parent.
				int list_id = System.Convert.ToInt32( child_id );

				// 有効なリストIDから
				if( list_id >= 0 )
				{
					// 親子区分で変える
					m_TalkSelectWindow.AddListParent( parent_child_idx++ , command , list_id );
				}
				child_id = string.Empty;

				command = "SELECT";
			}

			// リスト処理(Versionによってはこれいらない)
			m_TalkSelectWindow.ApplyList();
		}
	}

	// --------------------------------------------------------------------
	// 二択用サブメッセージ分析解析
	// --------------------------------------------------------------------
	void AnalyzeChoiceList( TalkCommandData CommandData )
	{
		// Splits arg1 on commas into integer ids, e.g. "100,200" gives 100 and 200; other
		// characters are logged and skipped, so "1a2" yields 12.
		List<int> id_list = new List<int>();
		string src;

		// 初期化
		src = CommandData.arg1;
		if( !string.IsNullOrEmpty( src ) )
		{
			string next_id = string.Empty;
			foreach (char Cmd in src)
			{
				if (Cmd == ',')
				{
					if (string.IsNullOrEmpty(next_id) == false)
					{
						id_list.Add(System.Convert.ToInt32(next_id));
						next_id = string.Empty;
					}
				}
				else if ( Cmd >= '0' && Cmd <= '9' )
				{
					next_id += Cmd;
				}
				else
				{
					LogHelper.Log("対応していない文字列です");
				}
			}

			// 無駄だがなんか残っていたとき用に
			if (string.IsNullOrEmpty(next_id) == false)
			{
				id_list.Add(System.Convert.ToInt32(next_id));
			}

			// 数合わせ
			if( id_list.Count >= 2 )
			{
				// Only the first two ids are used; extra ids are ignored.
				m_TalkChoiceWindow.Initialize( "SELECT" , id_list[0] , id_list[1] , CheckSelectInputCallback );
			}
			else
			{
				LogHelper.Log("CHOICE : 選択肢の数が足りません");
			}
		}
	}

	private int GetRandomTalkMessageId()
	{
		// 初期化
		int talk_message_id = RsSingleton<TalkSaveDataManager>.Instance.CheckRandomTalkRead();
		int open_count_sum = RsSingleton<TalkSaveDataManager>.Instance.GetTalkOpenCountSum();

		LogHelper.Log(">>>>> ランダムトークが未読なので抽選します : OpenCountSum = " + open_count_sum);

		// まず、開放条件から派閥度を拾い上げる
		List<TalkMessageData> random_all_list = TalkManager.Instance.GetTalkMessageDataList("RANDOM");
		List<TalkMessageData> random_list = new List<TalkMessageData>();
		// An entry qualifies when its openCountSelect is at most the summed open count and
		// GetCheckTalkNextOpenTime returns save data for it.
		foreach( TalkMessageData temp in random_all_list )
		{
			// 派閥度クリア？
			if( temp.openCountSelect <= open_count_sum )
			{
				// NextOpenTimeからOKか
				TalkSaveData talk_save_data = RsSingleton<TalkSaveDataManager>.Instance.GetCheckTalkNextOpenTime( temp );
				if( talk_save_data != null )
				{
					random_list.Add( temp );
				}
				else
				{
					LogHelper.Log(">>>>> ランダム抽選対象外 = " + temp.messageId + " / OpenCountSelect = " + temp.openCountSelect );
				}
			}
			else
			{
				LogHelper.Log(">>>>> ランダム抽選対象外 = " + temp.messageId + " / OpenCountSelect = " + temp.openCountSelect );
			}
		}

		// ログ出力
		if( random_list.Count > 0 )
		{
			foreach( TalkMessageData temp in random_list )
			{
				LogHelper.Log(">>>>> ランダム抽選対象 = " + temp.messageId + " / OpenCountSelect = " + temp.openCountSelect + " / Message = " + temp.message );
			}

			// 抽選に使う日時を5時間前にずらす
			DateTime date_time = RsSingleton<TalkSaveDataManager>.Instance.DateTimeNow();
			// The clock is shifted back five hours and cut to whole seconds, so calls within the
			// same second draw the same entry.
			date_time = date_time.AddHours(-5.0f);
			DateTime random_key = new DateTime( date_time.Year , date_time.Month , date_time.Day , date_time.Hour , date_time.Minute , date_time.Second );

			// x = 開放時間のハッシュ値（整数型） % List件数
			uint hash = (uint)random_key.GetHashCode();
			// The hash is cast to unsigned before the modulo so the index cannot be negative, e.g.
			// hash 10 with 3 candidates gives index 1.
			int index = (int)( hash % random_list.Count );

			LogHelper.Log(">>>>> index = " + index + " / hash = " + hash + " / random_list.Count = " + random_list.Count );


			// RANDOM(x) のxをコマンドデータのメッセージIDにする
			talk_message_id = random_list[ index ].messageId;
			LogHelper.Log(">>>>> 抽選結果 = " + talk_message_id + " / 抽選に使用した日付 = " + date_time );
		}

		return talk_message_id;
	}




	// --------------------------------------------------------------------
	// フックをスパインのリストに追加
	// --------------------------------------------------------------------
	public void AddTalkCharaEx( UIPartsTalkCharaEx Chara , string ControlId)
	{
		// 既に登録しているかを探す
		string path = ControlId;
		// Registers a character created elsewhere; with DontDestroy set, CHARA_EX_UNLOAD will not
		// destroy it. With a duplicate id, the character passed in is ignored.
		UIPartsTalkCharaEx chara_ex = null;
		foreach( UIPartsTalkCharaEx tex in m_TalkCharaExList )
		{
			if( tex.ControlId == path )
			{
				chara_ex = tex;
			}
		}

		// 既に登録されている場合は、作り直しじゃなくて位氏移動だけ行う
		if( chara_ex != null )
		{
			LogHelper.Log("CharaExが既に登録されています : " + path);
		}
		else
		{
			// 渡されたものを登録
			Transform object_transform = Chara.transform;
			chara_ex = Chara;
			chara_ex.Initialize();
			chara_ex.ControlId = ControlId;
			chara_ex.DontDestroy = true; // 中でDestroyされるのを防ぐ
			m_TalkCharaExList.Add( chara_ex );
		}
	}

	// --------------------------------------------------------------------
	// フックのリップシンク
	// --------------------------------------------------------------------
	public bool SetCharaExLipSync( string ControlId  ,  bool Enable )
	{
		// Returns true without searching when the flag already equals Enable; otherwise the flag
		// changes even if no character has the id, and the result is false.
		bool find = false;

		// bool比較を逆につかっている
		if( m_LipSyncFlag == Enable ) return true;
		m_LipSyncFlag = Enable;

		// 該当のフックを探す
		foreach( UIPartsTalkCharaEx tex in m_TalkCharaExList )
		{
			if( tex.ControlId == ControlId )
			{
				find = true;
				if( Enable )
				{
					tex.PlayLipSync();
				}
				else
				{
					tex.StopLipSync();
				}
				break;
			}
		}

		return find;
	}
	public void SetAllCharaExLipSync(  bool Enable )
	{
		// Also updates the shared flag, so a following SetCharaExLipSync with the same value does
		// nothing.
		m_LipSyncFlag = Enable;

		// 該当のフックを探す
		foreach( UIPartsTalkCharaEx tex in m_TalkCharaExList )
		{
			if( Enable )
			{
				tex.PlayLipSync();
			}
			else
			{
				tex.StopLipSync();
			}
		}
	}



	public void NoticeFinTalkWindow()
	{
		if( m_TalkWindow != null )
		{
			// Ignored when no talk window exists.
			m_TalkWindow.NoticeFinTalkWindow();
		}
	}

	// --------------------------------------------------------------------
	// リストから対応するコントロールIDのデータを取得する
	// --------------------------------------------------------------------
	public T GetControlData<T>( List<T> Lists , string ControlId ) where T : UIPartsTalkBase
	{
		// Returns the first part whose ControlId matches, or null; the inline CommandAction loops
		// without a break keep the last match instead.
		foreach( T data in Lists )
		{
			if( data.ControlId == ControlId )
			{
				return data;
			}
		}

		return null;
	}

	// --------------------------------------------------------------------
	// リストを空にする
	// --------------------------------------------------------------------
	public void ListDeleteAll<T>( List<T> Lists ) where T : UIPartsTalkBase
	{
		// Always takes index 0, so the list shrinks as it is walked, and each removed part's
		// GameObject is destroyed.
		while( Lists.Count > 0 )
		{
			T tmp = Lists[0];
			Lists.Remove( tmp );
			GameObject.Destroy( tmp.gameObject );
		}
	}

	// --------------------------------------------------------------------
	// 親のActive切り替え
	// --------------------------------------------------------------------
	public void SetActiveTalkParent( bool Active )
	{
		// Needs the parent that StartTalkMain creates; there is no null check.
		m_ObjTalkParent.SetActive( Active );
	}
	public void ExitTimeline()
	{
		// Skip path: the timeline's end callback is invoked here, then the field is cleared so a
		// new TIMELINE row can play.
		if( m_TalkTimeline != null )
		{
			// スキップ時
			m_TalkTimeline.ScenePlayEndCallback();
			m_TalkTimeline = null;
		}
	}
	// Timelineが正常終了したとき
	public void EndTimeline()
	{
		// Normal end path: the timeline finished by itself, so only the reference is cleared.
		m_TalkTimeline = null;
	}

	public void SetActivePickUpCollider()
	{
		// Applies to both frame and circle spotlights.
		foreach( UIPartsTalkPickUp PickUp in m_TalkPickUpList )
		{
			PickUp.SetActiveCollider();
		}

		foreach( UIPartsTalkPickUpCircle PickUp in m_TalkPickUpCircleList )
		{
			PickUp.SetActiveCollider();
		}
	}

	// トーク終了時の消去演出
	public void TalkEndErase( bool Enable , System.Action EndCallback = null )
	{
		// Any earlier fade is stopped first, so passing false cancels a running fade and drops its
		// callback. StopCoroutine with a name only stops coroutines that were started by that
		// name.
		StopCoroutine( "AnimTalkEndErase" );

		if( Enable )
		{
			// 終了したらトーク終了するという事でCallbackを登録
			m_EndEraseCallback = EndCallback;
			RsUtil.StartCoroutineSafe( this , "AnimTalkEndErase" );
		}
		else
		{
			m_EndEraseCallback = null;
		}


	}
	private IEnumerator AnimTalkEndErase()
	{
		// 3秒まつ
		yield return new WaitForSeconds( 3.0f );

		// 経過時間
		float time = 0.0f;

		// Example: 0.25 s into the fade the alpha is (0.5 - 0.25) / 0.5 = 0.5.
		float end_time = 0.5f;

		// 0.5秒かけてウィンドウをfadeする
		while( ( time < end_time ) )
		{
			time += Time.deltaTime;

			// ウィンドウをフェードさせる
			if( m_TalkWindow != null )
			{
				m_TalkWindow.SetWidgetAlpha( ( ( end_time - time ) / end_time ) );
			}

			// 毎フレーム再開
			yield return null;
		}

		// Runs once and is cleared; cancelling through TalkEndErase(false) before this point means
		// it never runs.
		if( m_EndEraseCallback != null )
		{
			m_EndEraseCallback();
			m_EndEraseCallback = null;
		}
	}


	// --------------------------------------------------------------------
	// 汎用タイプから真偽変換
	// --------------------------------------------------------------------
	bool GetBoolParse( string ParseArg )
	{
		// Returns true only when ParseArg parses to TalkCommand.BOOL.TRUE, by name or by number;
		// empty input, other values and parse failures give false, and a parse failure is logged.
		bool ret_flag = false;

		if( string.IsNullOrEmpty( ParseArg ) == false )
		{
			try
			{
				// trueだったら真を返す
				if( (int)System.Enum.Parse( typeof( TalkCommand.BOOL ) , ParseArg ) == (int)TalkCommand.BOOL.TRUE )
				{
					ret_flag = true;
				}
			}
			catch( System.Exception )
			{
				LogHelper.Log( "汎用タイプが見つかりません : " + ParseArg );
			}
		}

		return ret_flag;
	}

	// ----------------------------------------------
	// 次ボタン表示制御
	// ----------------------------------------------
	public void SetDrawInputWaitIcon( bool Flag )
	{
		if( m_TalkWindow != null )
		{
			m_TalkWindow.SetDrawInputWaitIcon( Flag );
		}
	}

	// ----------------------------------------------
	// 黒背景を除いて指定の不透明度を適応する
	// ----------------------------------------------
	public void SetWidgetAlphaForExclusionBackMask( float Alpha )
	{
		// 配下のパーツを取得
		UIPartsTalkBase[] parts = this.gameObject.GetComponentsInChildren<UIPartsTalkBase>( true );

		// 黒背景は除外する
		foreach( UIPartsTalkBase data in parts )
		{
			// The BACKMASK part keeps its alpha; the true argument also includes hidden parts.
			if( data.ControlId == "BACKMASK" ) continue;

			// 透明度を加味して計算
			if( data.BaseWidget != null )
			{
				// Multiplies the current alpha, so repeated calls compound: 0.5 applied twice
				// leaves 0.25 of the starting value.
				data.SetWidgetAlpha( data.BaseWidget.alpha * Alpha );
			}
		}
	}


	// ----------------------------------------------
	// ウィンドウより手前のデプスを取得する
	// ----------------------------------------------
	public int TalkWindowDepth()
	{
		if( m_TalkWindow != null )
		{
			// Depth of the window's base widget, or 0 when there is no window.
			return m_TalkWindow.BaseWidget.depth;
		}
		return 0;
	}

	// ----------------------------------------------
	// Touch生成・破棄（描画優先・タッチ保持時間調整）
	// ----------------------------------------------
	public static void AddTalkTouch(UIPartsTalkTouch.TYPE type)
	{
		// Static, so it works through TalkManager's window, parent and touch list instead of any
		// instance's fields.
		UIPartsTalkWindow talk_window = TalkManager.Instance.TalkWindow;

		// A helper is added only when no touch exists yet and the talk window is not visible.
		if ( TalkManager.Instance.IsExistTouch() == false )
		{
			// トークウィンドウが表示中（タップ補助表示中）は無視
			if( talk_window != null && talk_window.gameObject.activeInHierarchy )
			{
				return;
			}

			UIPartsTalkTouch lbl = RsGUIManager.CreateUI<UIPartsTalkTouch>("Talk/UIPartsTalkTouch", TalkManager.Instance.TalkParentObject);
			// Uses WAIT_TIME_TOUCH_THUM_LOAD as the default delay, with the type passed in.
			lbl.InitializeDefault( WAIT_TIME_TOUCH_THUM_LOAD , type );

			List<UIPartsTalkTouch> lists = TalkManager.Instance.TalkTouchList;
			if( lists != null )
			{
				lists.Add( lbl );
			}
		}
	}
}
