/*
 * Shows notes text for one of several guild, rare enemy, colosseum, metal and grand prix ranking
 * or history screens, chosen by NotesType. Init waits for the caller to set NotesType, maps it to
 * a message key, loads that message into the label and then brings the canvas in. OnShown fades
 * the canvas in, and the back button fades it out before the base close runs.
 */
using System.Collections;
using UnityEngine;

public class UIDialogGuildRankingNotes : UIDialog
{
	public enum eNotesType
	{
		NONE,						//!< NONE
		HISTORY,					//!< ギルド履歴	
		RANKING_GVGTOTAL,			//!< ランキング画面(総合)
		RANKING_GVGWEEKLY,			//!< ランキング画面(週間)

		RARERAID_PARSONAL_DAMAGE,	//!<希少な敵:撃破ランキング:個人ダメージ
		RARERAID_GUILD_DAMAGE,		//!<希少な敵:撃破ランキング:ギルド貢献度
		RARERAID_PARSONAL_PT,		//!<希少な敵:撃破ランキング:個人PT

		RARERAID_PVP,				//!<希少な敵:PvPランキング
		COLLOSEUM_HISTORY,			//!<コロシアム履歴表示
		RANKING_METAL,				//!< メタルヴォア
		RANKING_METAL_DAMAGE,		//!< メタルヴォアダメージ
		RANKING_GRANDPRIX_TOTAL,	//!< グランプリ総合
		HISTORY_GRANDPRIX,			//!< グランプリ履歴
	}

	[SerializeField] private UICanvasWidgetBase canvas;

	[SerializeField] private UILabel Label_Notes;

	/// <summary>
	/// Must be set to a value other than NONE after the dialog is requested; Init checks it every
	/// frame and never completes while it stays NONE.
	/// </summary>
	public eNotesType NotesType;

	protected override IEnumerator Init()
	{
		while (NotesType == eNotesType.NONE) yield return null;

		// 種類ごとの注意書きキー
		string _key = null;
		switch (NotesType)
		{
			case eNotesType.HISTORY:					_key = "GUILD_HISTORY_NOTES"; break;
			case eNotesType.RANKING_GVGTOTAL:			_key = "GUILD_TOTAL_RANKING_NOTES"; break;
			case eNotesType.RANKING_GVGWEEKLY:			_key = "GUILD_WEEKLY_RANKING_NOTES"; break;
			case eNotesType.RARERAID_PARSONAL_DAMAGE:	_key = "RARERAID_DAMAGE_RANKING_NOTES"; break;
			case eNotesType.RARERAID_GUILD_DAMAGE:		_key = "RARERAID_GUILD_DAMAGE_RANKING_NOTES"; break;
			case eNotesType.RARERAID_PARSONAL_PT:		_key = "RARERAID_POINT_RANKING_NOTES"; break;
			case eNotesType.RARERAID_PVP:				_key = "PVP_MONTHLY_RANKING_NOTES"; break;
			case eNotesType.COLLOSEUM_HISTORY:			_key = "NOTES_PVP_BATTLE_HISTORY"; break;
			case eNotesType.RANKING_METAL:				_key = "METAL_RANKING_NOTES"; break;
			case eNotesType.RANKING_METAL_DAMAGE:		_key = "METAL_RANKING_DAMAGE_NOTES"; break;
			case eNotesType.RANKING_GRANDPRIX_TOTAL:	_key = "GRANDPRIX_TOTAL_RANKING_NOTES"; break;
			case eNotesType.HISTORY_GRANDPRIX:			_key = "GRANDPRIX_HISTORY_NOTES"; break;
		}

		SimpleMessageData _data = null;
		// A type with no case leaves _key null, and a key with no message leaves _data null; both
		// paths end in InitFailed without bringing the canvas in.
		if (_key != null)
		{
			_data = masterDataManager.Instance.GetSimpleMessageForKey(_key);
		}

		if (_data == null)
		{
			this.InitFailed();
			yield break;
		}

		if (Label_Notes != null)
		{
			Label_Notes.text = _data.Message;
		}

		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/**
	 * ダイアログ表示アニメーション
	 */
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	//	ダイアログタップで非表示
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}
	}
