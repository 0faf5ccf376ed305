/*
 * Shows one day of arena point history: a date, up to five win and loss markers with a win-loss
 * tally, the day's point total, and the points gained by the latest battle, looked up from the
 * rank master data. Changing Result, Rank or BattleResult one at a time rebuilds the whole view on
 * each change, while SetData assigns all three and rebuilds once. ApplyParam also stores the start
 * and end values for a count-up. TweenStart must be called after it for the point label to animate
 * from the old total to the new one.
 */
using System;
using UnityEngine;

public class UIPartsPVPPtHistoryItem : MonoBehaviour {

	//スプライトのタイプがNONE
	public const string SPRITE_NONE = "PVP_Icon_GrayBox";

	//スプライトのタイプがWIN
	public const string SPRITE_WIN = "PVP_Icon_DailyWin";

	//スプライトのタイプがLOSE
	public const string SPRITE_LOSE = "PVP_Icon_DailyLose";

	//日付 : --月--日
	[SerializeField]
	[Header ("日付 : --月--日")]
	private UILabel label_date;

	//	闘技Pt : 表示形式は下のフォーマットを編集してください
	[SerializeField, Header("闘技Pt : 表示形式は下のフォーマットを編集してください")]
	private UILabel label_pt;

	//	闘技Ptの表示フォーマット
	[SerializeField]
	private string ptFormat = "{0}";

	//	獲得闘技Pt : 表示形式は下のフォーマットを編集してください
	[SerializeField, Header("獲得闘技Pt : 表示形式は下のフォーマットを編集してください")]
	private UILabel label_get_pt;

	//	獲得闘技Ptが表示されるオブジェクト
	[SerializeField]
	private UILabel label_get_pt_glow;

	//	獲得闘技Ptの表示フォーマット
	[SerializeField]
	private string getPtFormat = "闘技Pt{0}獲得";

	//	獲得闘技Ptを加算するTweenを実行するかどうか.
	[SerializeField,Header("獲得闘技Ptを加算するTweenを実行するかどうか.")]
	private bool tweenGetPtToTotal;

	//	勝敗トグル
	[SerializeField,Header("勝敗トグル")]
	private UICompositeToggle[] result_sprites;

	//	勝敗スプライト
	[SerializeField,Header("勝敗スプライト")]
	private UISprite[] sprite_result_list;

	//	宝箱など5件目で点滅するオブジェクト
	[Header("宝箱など5件目で点滅するオブジェクト")]
	[SerializeField]
	private UIWidget widget_glow;

	//	戦績 : xx勝oo敗
	[SerializeField,Header("戦績 : xx勝oo敗")]
	private UILabel label_record;

	//api から取得した戦闘の結果一覧のデータ
	private APIResponseBattleTowerDailyHistoryData _history = null;
	/// <summary>
	/// Assigning the same reference again is ignored. Any other value, including null, re-runs
	/// ApplyParam.
	/// </summary>
	public APIResponseBattleTowerDailyHistoryData Result {
		get { return _history; }
		set {
			if( _history == value ) return;
			_history = value;
			ApplyParam();
		}
	}

	//	ランクデータ
	private int _rank = -1;
	public int Rank {
		get { return _rank; }
		set {
			if(_rank != value) {
				_rank = value;
				ApplyParam();
			}
		}
	}

	//	バトルの結果
	private uBattleTowerBattleResult.eResult _battleResult;
	public uBattleTowerBattleResult.eResult BattleResult {
		get { return _battleResult; }
		set {
			if(_battleResult != value) {
				_battleResult = value;
				ApplyParam();
			}
		}
	}


	//	ランクの闘技Pt計測開始数値
	private int value_from;
	//	ランクの闘技Pt計測終了数値(事前に闘技Ptを足した額)
	private int value_to;

	/// <summary>
	/// Writes the backing fields directly so the view is rebuilt once, rather than up to three
	/// times through the property setters.
	/// </summary>
	public void SetData(int rank ,APIResponseBattleTowerDailyHistoryData history, uBattleTowerBattleResult.eResult battleResult) {
		_rank = rank;
		_history = history;
		_battleResult = battleResult;

		ApplyParam();
	}

	public void ApplyParam() {
		//	日付
		if(label_date) {
			DateTime dateTime = System.DateTime.MinValue;
			bool isParsed = false;
			// When there is no history, or the date string is empty or cannot be parsed, a warning
			// is logged and the placeholder date is shown.
			if (Result != null && !string.IsNullOrEmpty (Result.date)) {
				isParsed = System.DateTime.TryParse (Result.date, out dateTime);
			}
			if (isParsed) {
				label_date.text = UISupporter.GetDateString(dateTime);
			} else {
				LogHelper.LogWarning ("Pvp Pt Histroy DateTime Parse Error!");
				label_date.text = "--月--日";
			}
		}

		if(widget_glow) {
			// The glow is shown by default and hidden below only when the history has five or more
			// results. With no history it stays visible.
			widget_glow.gameObject.SetActive(true);
		}

		if(Result != null && Result.result != null) {
			int winCnt = 0;
			int loseCnt = 0;
		
			const int maxViewCount = 5;
		
			if(Result.result.Count >= maxViewCount) {
				if(widget_glow) {
					widget_glow.gameObject.SetActive(false );
				}
			}
		
			// Always walks five slots. Slots beyond the result count show the empty state, and
			// results past the fifth are neither counted nor shown. Example: results Win, Lose,
			// Win give the record 2勝1敗, toggles 1, 2, 1, 0, 0 and sprites WIN, LOSE, WIN, NONE,
			// NONE.
			for(int i = 0; i < maxViewCount; i++) {
				if(Result.result.Count > i &&
			    	Result.result[i].battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Win) {
					winCnt ++;
				}
				if(Result.result.Count > i &&
			    	Result.result[i].battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Lose) {
					loseCnt ++;
				}
			
				if(result_sprites != null &&
			    	result_sprites.Length > i) {
					if(Result.result.Count > i &&
				   		Result.result[i].battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Win) {
						// Toggle index 1 means a win, 2 a loss, and 0 an empty slot or any other
						// result, matching the sprite choice below.
						result_sprites[i].indexValue = 1;
					}
					else if(Result.result.Count >i &&
				        	Result.result[i].battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Lose) {
						result_sprites[i].indexValue = 2;
					}
					else {
						result_sprites[i].indexValue = 0;
					}
				}
			
				if(sprite_result_list != null &&
			    	sprite_result_list.Length > i) {
					if(Result.result.Count > i &&
				   		Result.result[i].battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Win) {
						sprite_result_list[i].spriteName = SPRITE_WIN;
					}
					else if(Result.result.Count >i &&
				       	 	Result.result[i].battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Lose) {
						sprite_result_list[i].spriteName = SPRITE_LOSE;
					}
					else {
						sprite_result_list[i].spriteName = SPRITE_NONE;
					}
				}
			}
		
			if(label_record) {
				label_record.text = string.Format("{0}勝{1}敗", winCnt, loseCnt );
			}
		}
		
		//	闘技Pt
		int nowPt = 0;
		int getPt = 0;
		if(label_pt && Result != null) {
			nowPt = Result.DailyPoint;
			label_pt.text = string.Format(ptFormat,nowPt);
		}

		BattleTowerRankData rankData = null;
		// A rank of -1 means none has been set. rankData then stays null, and the method returns
		// before the gained-point labels and the count-up values are touched.
		if(_rank != -1) {
			rankData = masterDataManager.Instance.GetBattleTowerRankData(this.Rank);
		}

		if(!rankData) return;

		//	獲得闘技Pt
		if(label_get_pt && _battleResult != uBattleTowerBattleResult.eResult.Null) {
			//	バトルの結果が勝利
			if(_battleResult == uBattleTowerBattleResult.eResult.Win) {
				getPt = rankData.WinPoint;
			}
			else { //	バトルの結果が敗北
				getPt = rankData.LosePoint;
			}

			label_get_pt.text = string.Format(getPtFormat,getPt);
		}

		if(label_get_pt_glow) {
			label_get_pt_glow.text = label_get_pt.text;
		}

		//トゥイーン
		if(tweenGetPtToTotal && label_pt && getPt > 0) {
			value_from = Mathf.Clamp(nowPt - getPt, 0, int.MaxValue);
			value_to = nowPt;
		}
	}
	/// <summary>
	/// Tween処理実行
	/// </summary>
	public void TweenStart() {
		if(tweenGetPtToTotal) {
			// Does nothing when both values are equal, which includes the initial state where both
			// are 0.
			if(value_from == value_to) return;
			if(label_pt) {
				SoundManager.SePlay(SoundManager.SE_ID._se_counter);
				// Animates over one second, passing each intermediate integer to OnCountUp.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", ( int )this.value_from, "to", ( int )this.value_to, "time", 1.0f, "onUpdate", "OnCountUp", "oncomplete", "OnCountUpComplete", "oncompletetarget", this.gameObject));
			}
		}
	}

	/// <summary>
	/// カウントアップTween用.UIPartsJobExpBarより.
	/// </summary>
	/// <param name="cnt">Cnt.</param>
	private void OnCountUp(int cnt) {
		// Receives each intermediate value from the iTween count-up and rewrites the point label
		// with the same format ApplyParam uses.
		LogHelper.Log("OnCountUp : " + cnt );
		label_pt.text = string.Format(ptFormat,cnt.ToString());
	}
}
