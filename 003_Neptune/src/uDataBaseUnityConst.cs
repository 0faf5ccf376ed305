/*
 * Turns the server's table of named client constants into ready-to-use values on the
 * masterDataManager singleton. Each public field receives one constant row, a
 * uDataBaseUnityConstData whose unityValue is text. PostProc first registers the whole object on
 * the manager. It then walks a fixed list of fields and, for each one present, parses that text as
 * an int, a comma-separated pair, a JSON object turned into a typed response object, or a JSON
 * array of strings, storing the result in a matching manager property. Fields PostProc does not
 * convert stay on the registered object as raw rows.
 */
using System;
using System.Collections.Generic;
using MiniJSON;

public class uDataBaseUnityConst : APIResponseBase
{
	/// <summary>
	/// Every field starts null and stays null when its row is absent. PostProc tests each field for
	/// null before touching unityValue, so a missing constant is skipped and the manager keeps
	/// whatever value it held before.
	/// </summary>
	public uDataBaseUnityConstData changeRank = null;						//変身チケットを使用すると開放されるランク数
	public uDataBaseUnityConstData presentboxgrow = null;					//プレゼントボックス成長チケットの付加値（パーセント）
	/// <summary>
	/// PostProc reads this as two comma-separated integers, AP first and BP second, for example
	/// "300,600"; a single number is not applied.
	/// </summary>
	public uDataBaseUnityConstData RecoveryTime = null;						//APとBPの回復時間（秒）
	public uDataBaseUnityConstData questJobVersion = null;					//利用可能なクエストデータチャンクのバージョン
	public uDataBaseUnityConstData storyVersion = null;						//利用可能なストーリーデータチャンクのバージョン
	public uDataBaseUnityConstData ShowAssetDownloadMinSize = null;			//取得画面アセットダウンロードサイズ
	public uDataBaseUnityConstData GameAssetDownloadMinSize = null;			//ゲームアセットダウンロードサイズ
    public uDataBaseUnityConstData teamRecruteSearchField1 = null;          //チーム名候補1
    public uDataBaseUnityConstData teamRecruteSearchField2 = null;          //チーム名候補2
    public uDataBaseUnityConstData teamRecruteSearchField3 = null;          //チーム名候補3
    public uDataBaseUnityConstData teamRecruteSearchField4 = null;          //チーム名候補4
    public uDataBaseUnityConstData teamRecruteSearchField5 = null;          //チーム名候補5
	/// <summary>
	/// The three fmoon quest fields are parsed as JSON objects, while fmoonFirstExtraRewardId
	/// further down is read as a bare integer.
	/// </summary>
	public uDataBaseUnityConstData fmoonLastQuestId = null;					//フルムーンナイトの最終（ラスト）クエストID
	public uDataBaseUnityConstData fmoonLoopFirstQuestId = null;			//フルムーンナイトの２週目以降の最初（ファースト）クエストID
	public uDataBaseUnityConstData fmoonNormalQuestRewardCount = null;		//フルムーンナイトの通常報酬回数
	public uDataBaseUnityConstData mineDailyFoundNumMax = null;				//発掘屋の発見数上限値
	public uDataBaseUnityConstData mineLimitTimeSec = null;					//発掘屋の制限時間
	public uDataBaseUnityConstData mineLoopQuestId = null;					//発掘屋の周回クエストID
	public uDataBaseUnityConstData jokerCardPatternConst = null;			//ジョーカーハウスのカードの定数（演出ON用として利用）
	public uDataBaseUnityConstData rodoriLoopQuestId = null;				//ロドリのパーティに与えるお使いクエスト開始ID
	public uDataBaseUnityConstData rodoriToDoorQuestId = null;				//ロドリの本日のお使い表示クエストID
	public uDataBaseUnityConstData rodoriDisplayExtendReward = null;		//ロドリのパーティに与えるお使いクエスト報酬ID
	public uDataBaseUnityConstData rodoriLoopFirstQuestId = null;			//ロドリの周回クエストID
	public uDataBaseUnityConstData rodoriLastQuestId = null;				//ロドリの最終話クエストID
	public uDataBaseUnityConstData doorPointRange = null;					//大鍵開放可能範囲（マスターファイル）
	public uDataBaseUnityConstData doorLoopQuestId = null;					//大鍵クエストの周回クエストID
	public uDataBaseUnityConstData rankMax = null;							//ランクMAX値
	public uDataBaseUnityConstData costMax = null;							//役職値の値
	public uDataBaseUnityConstData maxMoney = null;							// ゴールド所持数上限
	public uDataBaseUnityConstData doorChallengeRates = null;				//大鍵チャレンジ判定確率
	public uDataBaseUnityConstData raidIsHideDropReward = null;				//レイド報酬表示非表示判定用変数
	public uDataBaseUnityConstData battleLeagueAddRankList = null;			//バトルリーグブロンズ昇格報酬
	public uDataBaseUnityConstData gachaSsrReviewBarrierIos = null;			//レビュー依頼のバリヤ(IOS)
	public uDataBaseUnityConstData gachaSsrReviewBarrierAndroid = null;		//レビュー依頼のバリヤ(Android)
	public uDataBaseUnityConstData rankingOpenGuild = null;					//ギルドランキングを開催して良いか
	public uDataBaseUnityConstData rankingOpenPvp = null;					//バトルランキングを開催して良いか
	public uDataBaseUnityConstData friendInviteType = null;					//フレンド申請を承認式でいくか
	public uDataBaseUnityConstData friendInviteMaxNum = null;				//フレンド上限人数
	public uDataBaseUnityConstData gachaTopBannerList = null;				//ガチャトップバナー表示切替
	public uDataBaseUnityConstData gachaRaidSuffixWord = null;				//ガチャラインナップ記号
	public uDataBaseUnityConstData gachaSetList = null;						//ガチャセット一覧
	public uDataBaseUnityConstData preReleaseExtendRewardIds = null;		//結果演出非表示報酬ID
	public uDataBaseUnityConstData gachaStepupLoopCount = null;				//ガチャ連動ループ回数
	public uDataBaseUnityConstData gachaLimitShowBonusGetNum = null;		//期間限定ガチャ演出非表示に使用する報酬取得数
	public uDataBaseUnityConstData gachaLimitSetList = null;				//限定ガチャセット一覧
	public uDataBaseUnityConstData gachaOmega72LineUp = null;				//Ω72ガチャラインナップ
	public uDataBaseUnityConstData gachaThousandSetList = null;				//千里眼ガチャセット一覧
	public uDataBaseUnityConstData gachaTypeShotSetList = null;				//確定系一覧
	public uDataBaseUnityConstData gachaTypeShotSelectRarities = null;		//確定系選択帯種
	public uDataBaseUnityConstData gachaAttributeSetList = null;			//属性別ガチャセット一覧
	public uDataBaseUnityConstData gachaAttributePickupList = null;			//属性別ピックアップセット一覧
	public uDataBaseUnityConstData gachaDischargePickup = null;			    //放電
	public uDataBaseUnityConstData gachaSheetViewList = null;				//残り枚数表示一覧
	public uDataBaseUnityConstData gachaBoxLoopNum = null;					//ボックス引換回数 
	public uDataBaseUnityConstData gachaAvalonWarThemeId = null;			//アヴァロンウォーガチャとして使用するギルド性格ID
	public uDataBaseUnityConstData shopExchangeResetWeekSeparateNum = null;	//週次リセット報酬重み付け確率用
	public uDataBaseUnityConstData shopExchangeResetDaySeparateNum = null;	//日次リセット報酬重み付け確率用
	public uDataBaseUnityConstData friendInviteOpen = null;					//フレンド申請を受け取り可否
	public uDataBaseUnityConstData importantInformationPopupMax = null;		//重要なお知らせサーバー通信上限回数
	public uDataBaseUnityConstData playDataOpen = null;						//プレイデータを表示可否
	public uDataBaseUnityConstData guildInfoSearchMemberOpenMember = null;	//ギルド検索からスキップ出来るプレイヤーの条件
	public uDataBaseUnityConstData lastguildbattletime = null;				//ギルド合戦の終了時間
	public uDataBaseUnityConstData guildbattleMatchingLimit = null;			//ギルド合戦前日がマルチバトルの場合、切りを設ける時間
	public uDataBaseUnityConstData excaliburReviewBarrierIos = null;		//レビュー依頼のバリヤ(IOS)
	public uDataBaseUnityConstData excaliburReviewBarrierAndroid = null;	//レビュー依頼のバリア(Android)
	public uDataBaseUnityConstData rankingOpenMedal = null;					//メダルランキングを救援して良いか
	public uDataBaseUnityConstData rankingOpenMedalDamage = null;			//メダルダメージランキングを救援して良いか
	/// <summary>
	/// PostProc expects a JSON array of strings here and copies it into a List&lt;string&gt; on the
	/// manager.
	/// </summary>
	public uDataBaseUnityConstData undeleteLabels =null;					//実装削除後も表示するスペシャルアイテム一覧
	public uDataBaseUnityConstData autoDeleteLabels = null;					//実装削除するとき自動削除し、表示を変更するスペシャルアイテム一覧
	public uDataBaseUnityConstData rankingOpenGuildWeekly = null;										// ギルドランキング週間を開始して良いか
	public uDataBaseUnityConstData loginBonusBlueCrystalList = null;									// ブルークリスタルログインボーナス
	public uDataBaseUnityConstData hideJobAvatarList = null;											//変更後にアバターを表示させたくないクラスID
	public uDataBaseUnityConstData fmoonFirstExtraRewardId = null;										//ファーストクリア時に発生する特別報酬
	public uDataBaseUnityConstData SubduePlayFlagList = null;											//演出を隠して遊ぶ際に使用するフラグ情報
	public uDataBaseUnityConstData rankingChangeUIGuild = null;											//ギルドランキングUI変更判定用
	public uDataBaseUnityConstData rankingHideDefferenceGuild = null;									//ギルドランキング差分非表示判定用
	public uDataBaseUnityConstData rankingGuildWeeklyTerm = null;										//ギルドランキング週間更新日
	public uDataBaseUnityConstData ExchangeTicketShopList = null;										//交換券ショップリストマスタ並び順データ
	public uDataBaseUnityConstData ExchangeTicketShopOpen = null;										//交換券ショップ表示可否
	public uDataBaseUnityConstData SettingSkipConfig = null;											//ギルド参加申請設定のデフォルト設定
	public uDataBaseUnityConstData rankingHideDefferenceGvgGrandPrix = null;							//GvG Grand Prixランキング差分非表示数
	public uDataBaseUnityConstData rankingOpenGvgGrandPrix = null;										//GvG Grand Prixランキングを開催するか
	public uDataBaseUnityConstData rankingOpenGvgGrandPrixLobi = null;									//GvG Grand Prixランキングロビーを開催するか
	public uDataBaseUnityConstData missionIdExtraNormalGuy = null;										//掟の破り方への転職クエストID
	public uDataBaseUnityConstData weeklyLoginBonusFlag = null;											//１週間ログインボーナス起　ON(1)/OFF(その他)
	public uDataBaseUnityConstData myAtomConfig = null;													//Myアトム非表示設定
	public uDataBaseUnityConstData rankHidePower = null;												//ランキング非表示用パワー値

    /// <summary>
    /// Runs the conversions in source order and does not read activityId. The branches depend on
    /// each other only through the shared scratch variables and the registration on the first line,
    /// so they can be reordered as long as that line stays first.
    /// </summary>
    public override void PostProc(string activityId)
    {
		// This must come first. The int branches below read their text back through
		// masterDataManager.Instance.DataBaseUnityConst, which is this object only after this
		// assignment; without it they would read an earlier registered object or fail on null.
		masterDataManager.Instance.DataBaseUnityConst = this;

		// Scratch variables reused by every JSON-object branch. Each branch overwrites both before
		// use, so no value carries over from one branch into the next.
		string cast = string.Empty;
		Dictionary<string, object> deserialized = null;

		// Integer constants follow one pattern: skip when the row is absent or
		// RsUtil.IsNullOrEmpty reports its text, otherwise int.Parse it. Text like "12a" throws
		// FormatException and values beyond the int range throw OverflowException, and either one
		// ends the rest of PostProc.
		if(ShowAssetDownloadMinSize != null &&
			!RsUtil.IsNullOrEmpty(ShowAssetDownloadMinSize.unityValue))
		{
			// Reads the same row as the guard, via the object registered at the top of the method.
			string showAssetDownLoadMinSize = masterDataManager.Instance.DataBaseUnityConst.ShowAssetDownloadMinSize.unityValue;				//取得画面アセットダウンロードサイズ
			masterDataManager.Instance.ShowAssetDownLoadMinSize = int.Parse(showAssetDownLoadMinSize);
		}
		if(GameAssetDownloadMinSize != null &&
			!RsUtil.IsNullOrEmpty(GameAssetDownloadMinSize.unityValue))
		{
			string gameAssetDownLoadMinSize = masterDataManager.Instance.DataBaseUnityConst.GameAssetDownloadMinSize.unityValue;				//ゲームアセットダウンロードサイズ
			masterDataManager.Instance.GameAssetDownLoadMinSize = int.Parse(gameAssetDownLoadMinSize);
		}
		// JSON-object constants follow one pattern: only the row is null-checked, and the text
		// goes through MiniJSON's Json.Deserialize. The 'as' cast gives null whenever the result
		// is not a JSON object, such as an array or a number, and that null is then what gets
		// passed to CreateInstanceMethod.
		if(fmoonLastQuestId != null)
		{
			cast = fmoonLastQuestId.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			// Built through response_BASE.CreateInstanceMethod, as are the other fmoon, joker and
			// guild-battle-limit objects; the mine, gacha and later objects call
			// CreateInstanceMethod unqualified.
			uFullMoonLastQuestData tempFullMoonLastQuestData = response_BASE.CreateInstanceMethod<uFullMoonLastQuestData>(deserialized);
			masterDataManager.Instance.FullMoonLastQuestData = tempFullMoonLastQuestData;
		}
		if(fmoonLoopFirstQuestId != null)
		{
			cast = fmoonLoopFirstQuestId.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uFullMoonLoopFirstQuestData tempFullMoonLoopFirstQuestData = response_BASE.CreateInstanceMethod<uFullMoonLoopFirstQuestData>(deserialized);
			masterDataManager.Instance.FullMoonLoopFirstQuestData = tempFullMoonLoopFirstQuestData;
		}
		if(fmoonNormalQuestRewardCount != null)
		{
			cast = fmoonNormalQuestRewardCount.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uFullMoonNormalQuestRewardCount tempFullMoonNormalQuestRewardCount = response_BASE.CreateInstanceMethod<uFullMoonNormalQuestRewardCount>(deserialized);
			masterDataManager.Instance.FullMoonNormalQuestRewardCount = tempFullMoonNormalQuestRewardCount;
		}
		// The first-clear reward is a bare integer, not JSON. A fresh
		// uFullMoonFirstExtraRewardData replaces whatever the manager held, and text "5001" gives
		// firstRewardId 5001. If int.Parse throws, the manager is already holding the new object
		// with its default firstRewardId.
		if (fmoonFirstExtraRewardId != null &&
			!RsUtil.IsNullOrEmpty(fmoonFirstExtraRewardId.unityValue))
		{
			string cast2 = fmoonFirstExtraRewardId.unityValue;
			masterDataManager.Instance.FullMoonFirstExtraRewardData = new uFullMoonFirstExtraRewardData();
			masterDataManager.Instance.FullMoonFirstExtraRewardData.firstRewardId = int.Parse(cast2);
		}
		// The three mine constants use the JSON-object pattern and replace the manager's values
		// only when their row is present.
		if(mineDailyFoundNumMax != null)
		{
			cast = mineDailyFoundNumMax.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uMineDailyFoundNumMax tempMineDailyFoundNumMax = CreateInstanceMethod<uMineDailyFoundNumMax>(deserialized);
			masterDataManager.Instance.MineDailyNumMax = tempMineDailyFoundNumMax;
		}
		if(mineLimitTimeSec != null)
		{
			cast = mineLimitTimeSec.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uMineLimitTime tempMineLimitTime = CreateInstanceMethod<uMineLimitTime>(deserialized);
			masterDataManager.Instance.MineLimitTime = tempMineLimitTime;
		}
		if(mineLoopQuestId != null)
		{
			cast = mineLoopQuestId.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uMineLoopQuestId tempMineLoopQuestId = CreateInstanceMethod<uMineLoopQuestId>(deserialized);
			masterDataManager.Instance.MineLoopQuestId = tempMineLoopQuestId;
		}
		if(jokerCardPatternConst != null)
		{
			cast = jokerCardPatternConst.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uJokerCardPatternConst tempJokerHouseCardPatternConst = response_BASE.CreateInstanceMethod<uJokerCardPatternConst>(deserialized);
			masterDataManager.Instance.JokerHouseCardPatternConst = tempJokerHouseCardPatternConst;
		}
		// Recovery times arrive as one comma-separated string. With "300,600", AP gets 300 and BP
		// gets 600, and parts after the second are ignored. A single value like "300" sets
		// neither, so the earlier seconds are kept.
		if(RecoveryTime != null)
		{
			string tempRecoveryTime = RecoveryTime.unityValue;
			if (!string.IsNullOrEmpty(tempRecoveryTime))
			{
				// Splits on the comma only. int.Parse accepts leading and trailing whitespace by
				// default, so "300, 600" still parses.
				string[] splitRecoveryTime =  tempRecoveryTime.Split(",".ToCharArray());
				if(splitRecoveryTime.Length > 1)
				{
					masterDataManager.Instance.ApUnitRecoverySeconds = int.Parse(splitRecoveryTime[0]);
					masterDataManager.Instance.BpUnitRecoverySeconds = int.Parse(splitRecoveryTime[1]);
				}
			}
		}

		//ガチャ要素関連
		if(gachaTopBannerList != null)
		{
			// Each gacha constant below is a JSON object mapped onto its own response type and
			// stored under the matching manager property, using the same JSON-object pattern.
			cast = gachaTopBannerList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaTopBannerList tempGachaTopBannerList = CreateInstanceMethod<APIResponseGachaTopBannerList>(deserialized);
			masterDataManager.Instance.GachaTopBannerList = tempGachaTopBannerList;
		}
		if(gachaSetList != null)
		{
			cast = gachaSetList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaSetList tempGachaSetList = CreateInstanceMethod<APIResponseGachaSetList>(deserialized);
			masterDataManager.Instance.GachaSetList = tempGachaSetList;
		}
		if(preReleaseExtendRewardIds != null)
		{
			cast = preReleaseExtendRewardIds.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponsePreReleaseExtendRewardId tempPreReleaseExtendRewardId = CreateInstanceMethod<APIResponsePreReleaseExtendRewardId>(deserialized);
			masterDataManager.Instance.PreReleaseExtendRewardId = tempPreReleaseExtendRewardId;
		}
		if(gachaOmega72LineUp != null)
		{
			cast = gachaOmega72LineUp.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaOmega72LineUp tempGachaOmega72LineUp = CreateInstanceMethod<APIResponseGachaOmega72LineUp>(deserialized);
			masterDataManager.Instance.GachaOmega72LineUp = tempGachaOmega72LineUp;
		}
		if(gachaThousandSetList != null)
		{
			cast = gachaThousandSetList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaThousandSetList tempGachaThousandSetList = CreateInstanceMethod<APIResponseGachaThousandSetList>(deserialized);
			masterDataManager.Instance.GachaThousandSetList = tempGachaThousandSetList;
		}
		if(gachaStepupLoopCount != null)
		{
			cast = gachaStepupLoopCount.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaStepUpLoopCount tempGachaStepupLoopCount = CreateInstanceMethod<APIResponseGachaStepUpLoopCount>(deserialized);
			masterDataManager.Instance.GachaStepUpLoopCount = tempGachaStepupLoopCount;
		}
		if(gachaTypeShotSetList != null)
		{
			cast = gachaTypeShotSetList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaTypeShotSetList tempGachaTypeShotSetList = CreateInstanceMethod<APIResponseGachaTypeShotSetList>(deserialized);
			masterDataManager.Instance.GachaTypeShotSetList = tempGachaTypeShotSetList;
		}
		if(gachaTypeShotSelectRarities != null)
		{
			cast = gachaTypeShotSelectRarities.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIReqponseGachaTypeShotSelectRarities tempGachaTypeShotSelectRarities = CreateInstanceMethod<APIReqponseGachaTypeShotSelectRarities>(deserialized);
			masterDataManager.Instance.GachaTypeShotSelectRarities = tempGachaTypeShotSelectRarities;
		}
		if(gachaLimitSetList != null)
		{
			cast = gachaLimitSetList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaLimitSetList tempGachaLimitSetList = CreateInstanceMethod<APIResponseGachaLimitSetList>(deserialized);
			masterDataManager.Instance.GachaLimitSetList = tempGachaLimitSetList;
		}
		if(gachaAttributeSetList != null)
		{
			cast = gachaAttributeSetList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaAttributeSetList tempGachaAttributeSetList = CreateInstanceMethod<APIResponseGachaAttributeSetList>(deserialized);
			masterDataManager.Instance.GachaAttributeSetList = tempGachaAttributeSetList;
		}
		if(gachaAttributePickupList != null)
		{
			cast = gachaAttributePickupList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaAttributePickupList tempGachaAttributePickupList = CreateInstanceMethod<APIResponseGachaAttributePickupList>(deserialized);
			masterDataManager.Instance.GachaAttributePickupList = tempGachaAttributePickupList;
		}
		if(gachaDischargePickup != null)
		{
			cast = gachaDischargePickup.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaDischargePickup tempGachaDischargePickup = CreateInstanceMethod<APIResponseGachaDischargePickup>(deserialized);
			masterDataManager.Instance.GachaDischargePickup = tempGachaDischargePickup;
		}
		if(gachaSheetViewList != null)
		{
			cast = gachaSheetViewList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseGachaSheetViewList tempGachaSheetViewList = CreateInstanceMethod<APIResponseGachaSheetViewList>(deserialized);
			masterDataManager.Instance.GachaSheetViewList= tempGachaSheetViewList;
		}

		if(guildbattleMatchingLimit !=null)
		{
			cast = guildbattleMatchingLimit.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uGuildbattleMatchingLimit tempGuildMatchingLimit = response_BASE.CreateInstanceMethod<uGuildbattleMatchingLimit>(deserialized);
			masterDataManager.Instance.GuildbattleMatchingLimit = tempGuildMatchingLimit;
		}

		if( hideJobAvatarList != null)
		{
			cast = hideJobAvatarList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseHideJobAvatarList tempAPIResponseHideJobAvatarList = CreateInstanceMethod<APIResponseHideJobAvatarList>( deserialized );
			masterDataManager.Instance.HideJobAvatarList = tempAPIResponseHideJobAvatarList;
		}

		// Label lists are JSON arrays rather than objects. A null or non-array result is replaced
		// by an empty list, so the manager then receives an empty List<string> instead of null;
		// text ["a","b"] gives two entries in that order.
		if( undeleteLabels != null )
		{
			cast = undeleteLabels.unityValue;
			IList<object> deserializedList = Json.Deserialize( cast ) as IList<object>;
			List<string> PrefabIdList = new List<string>();
			// The string loop variable casts each element, so a number or nested object inside the
			// array throws InvalidCastException.
			foreach( string prefabId in deserializedList ?? new List<object>() )
			{
				PrefabIdList.Add( prefabId );
			}
			// A new list is built on each call and replaces the manager's previous one rather than
			// being merged into it.
			masterDataManager.Instance.undeleteLabels = PrefabIdList;
		}

		// Same handling as undeleteLabels, stored under autoDeleteLabels.
		if( autoDeleteLabels != null )
		{
			cast = autoDeleteLabels.unityValue;
			IList<object> deserializedList = Json.Deserialize( cast ) as IList<object>;
			List<string> PrefabIdList = new List<string>();
			foreach( string prefabId in deserializedList ?? new List<object>() )
			{
				PrefabIdList.Add( prefabId );
			}
			masterDataManager.Instance.autoDeleteLabels = PrefabIdList;
		}

		if(loginBonusBlueCrystalList != null){
			cast = loginBonusBlueCrystalList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uLoginBonusBlueCrystalList tempLoginBonusBlueCrystalList = CreateInstanceMethod<uLoginBonusBlueCrystalList>(deserialized);
			masterDataManager.Instance.loginBonusBlueCrystalList = tempLoginBonusBlueCrystalList;
		}
		// The ranking, raid, grand prix, skip-setting and weekly-login values below are plain
		// integers read with the int.Parse pattern.
		if (rankingChangeUIGuild != null &&
			!RsUtil.IsNullOrEmpty( rankingChangeUIGuild.unityValue ))
		{
			string guildRankingChangeUI = masterDataManager.Instance.DataBaseUnityConst.rankingChangeUIGuild.unityValue;
			masterDataManager.Instance.GuildRankingChangeUI = int.Parse( guildRankingChangeUI );
		}

		if (rankingHideDefferenceGuild != null &&
			!RsUtil.IsNullOrEmpty( rankingHideDefferenceGuild.unityValue ))
		{
			string guildRankingHideDefference = masterDataManager.Instance.DataBaseUnityConst.rankingHideDefferenceGuild.unityValue;
			masterDataManager.Instance.GuildRankingHideDefference = int.Parse( guildRankingHideDefference );
		}
		if (raidIsHideDropReward != null &&
			!RsUtil.IsNullOrEmpty( raidIsHideDropReward.unityValue ))
		{
			string raidHideDropReward = masterDataManager.Instance.DataBaseUnityConst.raidIsHideDropReward.unityValue;
			masterDataManager.Instance.RaidIsHideDropReward = int.Parse( raidHideDropReward );
		}
		if(rankingGuildWeeklyTerm != null)
		{
			cast = rankingGuildWeeklyTerm.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			uRankingGuildWeeklyTerm tempRankingGuildWeeklyTerm = CreateInstanceMethod<uRankingGuildWeeklyTerm>(deserialized);
			masterDataManager.Instance.RankingGuildWeeklyTerm = tempRankingGuildWeeklyTerm;
		}
		if(ExchangeTicketShopList != null)
		{
			cast = ExchangeTicketShopList.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIExchangeTicketShopList tempExchangeTicketShopConstList = CreateInstanceMethod<APIExchangeTicketShopList>(deserialized);
			masterDataManager.Instance.ExchangeTicketShopConstList = tempExchangeTicketShopConstList;
		}

		if (rankingHideDefferenceGvgGrandPrix != null &&
			!RsUtil.IsNullOrEmpty(rankingHideDefferenceGvgGrandPrix.unityValue))
		{
			string cast3 = masterDataManager.Instance.DataBaseUnityConst.rankingHideDefferenceGvgGrandPrix.unityValue;
			masterDataManager.Instance.GrandPrixRankingHideDefference = int.Parse(cast3);
		}

		// Unlike the int.Parse branches, this one never throws. int.TryParse writes 0 to its out
		// argument when the text is null, empty or not a number, so the initial -1 is replaced and
		// 0 is what the manager receives; "123" stores 123.
		if(missionIdExtraNormalGuy != null )
		{
			int tempmissionIdExtraNormalGuy = -1;
			int.TryParse( missionIdExtraNormalGuy.unityValue, out tempmissionIdExtraNormalGuy );
			masterDataManager.Instance.MissionIdExtraNormalGuy = tempmissionIdExtraNormalGuy;
		}

		if(SettingSkipConfig != null &&
			!RsUtil.IsNullOrEmpty(SettingSkipConfig.unityValue))
		{
			string skipSettingConfig = masterDataManager.Instance.DataBaseUnityConst.SettingSkipConfig.unityValue;
			masterDataManager.Instance.SettingSkipConfig = int.Parse(skipSettingConfig);
		}

		if( weeklyLoginBonusFlag != null &&
			!RsUtil.IsNullOrEmpty( weeklyLoginBonusFlag.unityValue ))
		{
			// Reads the row back through the manager, which is this object because of the
			// registration at the top.
			masterDataManager.Instance.WeeklyLoginBonusFlag = int.Parse( masterDataManager.Instance.DataBaseUnityConst.weeklyLoginBonusFlag.unityValue );
		}

		// Unlike the other JSON-object branches, this one also skips empty text, and it builds the
		// object with CreateInstance rather than CreateInstanceMethod.
		if(myAtomConfig != null &&
			!RsUtil.IsNullOrEmpty(myAtomConfig.unityValue))
		{
			cast = myAtomConfig.unityValue;
			deserialized = Json.Deserialize(cast) as Dictionary<string, object>;
			APIResponseMyAtomConfig tempMyAtomConfig = CreateInstance<APIResponseMyAtomConfig>(deserialized);
			masterDataManager.Instance.MyAtomConfig = tempMyAtomConfig;
		}

		// Same TryParse handling as missionIdExtraNormalGuy: null or non-numeric text stores 0.
		if( rankHidePower != null )
		{
			int tempRankHidePower = -1;
			int.TryParse(rankHidePower.unityValue, out tempRankHidePower);
			masterDataManager.Instance.RankHidePower = tempRankHidePower;
		}

		return;
    }
}
