/*
 * Holds one event-movie entry from the server and decides whether that movie plays before a
 * requested screen. OnValidRequestEventMovieReqScreen checks the event type, the movie type and
 * the caller's eCheckId bit against fixed masks. On a match it copies the movie details into
 * masterDataManager.eventWork, sets a one-time end callback and opens UIScreenEventOp. When
 * playback ends, the callback sends one batch of requests and then calls ReqScreenRedirect,
 * whether the batch succeeds or fails. The method returns false only when it has started the
 * movie.
 */
using MasterDataTable;
using System;

public class uInfoEventMovieData : APIResponseBase
{
    //	イベントムービーID
    public int eventMovieId;
    //	イベントタイプ	0:なし 1:蜃気楼 2:レアレイド 3:満月
    public uInfoEventMovieData.eEventType eventType;
    //	イベントID
    public int eventId;
    //	内部説明
    public string descriptiion;
    //	ムービータイプ	0:パターン無し 1:オープニング	2:エンディング
    public uInfoEventMovieData.eMovieType movieType;
    //	ムービーパス
    public string moviePath;
    //	バリデーションAPIの呼出し側画面ID
    public uInfoEventMovieData.eCheckId checkId;
    //	遷移先のリダイレクト先	0: ホーム	1: 蜃気楼トップ	2: 満月トップ	3: 満月エンディング	4: クエスト一覧
    public uInfoEventMovieData.eRedirectId redirectId;
    public int priority;
    public string openTime;
    public string closeTime;
    //	起動時OPムービーの閲覧制限期間（日数）
    public int openLastTime;
    //	起動時EDムービーの閲覧制限期間（日数）
    public int closeLastTime;
    public bool status;

    public enum eEventType
    {
        None = 0,         //None
        Mirage,           //蜃気楼
        RareRaid,         //レアレイド
        FullMoon,         //満月
    }

    public enum eMovieType
    {
        None = 0,
        OP,           //オープニング
        ED,           //エンディング
    }

    /// <summary>
    /// Each named screen is a single bit, and the OP/ED members combine bits into masks; OR-ing
    /// None adds nothing because it is 0. For example, RareRaidOP = 1|2|4|8 = 15, so Home,
    /// RaidList, QuestArea or QuestStage each match it. RsEnumAlias attaches a screen path string
    /// to each value.
    /// </summary>
    public enum eCheckId
    {
        [RsEnumAlias("")]
        None = 0,       //無し

        [RsEnumAlias("UIScreenMyPage")]
        Home = (1 << 0),     //ホーム

        [RsEnumAlias("QuestUI/UIDialogRaidList")]
        RaidList = (1 << 1),     //レイドリスト

        [RsEnumAlias("Quest/UIScreenWorldQuestList")]
        QuestArea = (1 << 2),     //ステージトップ（エリア）

        [RsEnumAlias("Quest/UIScreenWorldQuestList")]
        QuestStage = (1 << 3),     //クエストステージ

        [RsEnumAlias("UIScreenEventMirageTower")]
        MirageTop = (1 << 4),     //蜃気楼トップ

        [RsEnumAlias("Fullmoon/UIScreenFullMoonTop")]
        FullMoonTop = (1 << 5),     //満月トップ

        [RsEnumAlias("")]
        RareRaidOP = None | Home | RaidList | QuestArea | QuestStage,		//レアレイド起動時OP

        [RsEnumAlias("UIScreenEventMirageTower")]
        MirageOP = None | MirageTop,			//蜃気楼起動時OP

        [RsEnumAlias("")]
        FullMoonOP = None | FullMoonTop,		//満月起動時OP
        [RsEnumAlias("")]
        FullMoonED = None | Home,				//満月起動時ED

    }

    /// <summary>
    /// These values count up from 0 rather than being bits; ReqScreenRedirect passes the alias of
    /// the chosen value to RsGUIManager.ReqScreen as the screen path.
    /// </summary>
    public enum eRedirectId
    {
        [RsEnumAlias("UIScreenMyPage")]
        Home = 0,       //ホーム

        [RsEnumAlias("UIScreenEventMirageTower")]
        MirageTop = 1,  //蜃気楼トップ

        [RsEnumAlias("Fullmoon/UIScreenFullMoonTop")]
        FullMoonTop = 2, //満月トップ

        [RsEnumAlias("Fullmoon/UIScreenFullMoonTopEd")]
        FullMoonEd = 3, //満月エンディング

        [RsEnumAlias("Quest/UIScreenWorldQuestList")]
        QuestList = 4,  //クエスト一覧
    }

    /// <summary> 画面リダイレクト </summary>
    private void ReqScreenRedirect()
    {
        LogHelper.Log(">@>@>@>@> ReqScreenRedirect : " + redirectId);

        // When questWork.isFromMypage is set, redirectId is ignored and the world quest list opens
        // instead; the flag is cleared afterwards, so only the next redirect takes this path.
        if (masterDataManager.questWork.isFromMypage)
        {
            // ホーム画面から
            Action<UIScreenWorldQuestList> toList = delegate (UIScreenWorldQuestList screen)
            {
            };
            RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, toList);
            masterDataManager.questWork.isFromMypage = false;
        }
        else
        {
            RsGUIManager.ReqScreen(redirectId.GetAlias(), true, false, false);
        }
    }

    /// <summary> バリデーション </summary>
    public bool OnValidRequestEventMovieReqScreen(eCheckId screenId)
    {
        // Built here but run only when a check below matches. It fills eventWork and the end
        // callback before UIScreenEventOp is requested, so both are already set when that screen
        // is asked for.
        Action valid = () =>
        {
            // イベント作業データ
            masterDataManager.eventWork.EventType = (int)this.eventType;
            masterDataManager.eventWork.EventId = this.eventId;
            masterDataManager.eventWork.MovieType = (int)this.movieType;
            masterDataManager.eventWork.MoviePath = this.moviePath;

            //再生終了コールバック
            masterDataManager.eventWork.OneTimeEndCallback = delegate ()
            {
                this.status = true;

                // 再生終了後のアクセス生成
                var reqList = new System.Collections.Generic.List<APIRequestBase>();

                // オープニングメッセージ表示済み登録
                var reqOpening = new APIRequestInfoEventMovieSave();
                reqOpening.eventMovieId = this.eventMovieId;
                reqList.Add(reqOpening);

                // OP再生終了
                // OP再生終了でストーリー3と4を見たフラグを立てる
                if (this.eventMovieId == 3 || this.eventMovieId == 4)
                {
                    // Movie 3 marks story talk 5 as read and movie 4 marks talk 6; other movies
                    // add no read request.
                    int storyTalkId = (this.eventMovieId == 3) ? 5 : 6;
                    var reqTalkR = new APIRequestStoryTalkRead();
                    reqTalkR.storyTalkId = new System.Collections.Generic.List<int>();
                    reqTalkR.storyTalkId.Add(storyTalkId);
                    reqList.Add(reqTalkR);
                }

                // イベントイベントムービー情報取得（ムービー終了）
                var reqMovieList = new APIRequestInfoEventMovieList();
                // The batch is sent in the order built: save, optional talk read, then this list
                // request.
                reqList.Add(reqMovieList);


                // アクセス発行
                APIAgent.Instance.Access<APIResponseBase>(reqList,
                (APIResponseBase res) =>
                {
                    ReqScreenRedirect();
                }, (APIError e) =>
                {
                    // The error path redirects too, so a failed save still moves on from the movie
                    // screen.
                    ReqScreenRedirect();
                });
            };

            RsGUIManager.ReqScreen<UIScreenEventOp>("UIScreenEventOp", true, false, false);
        };


        // The loading dialog is hidden before any check, so it is also hidden on the early
        // returns.
        UIDialogLoadingConnect.HideDialog();


        // ストーリー再生制限
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
        {
            // While this sub-tutorial check is true, no movie is started and true is returned.
            return true;
        }

        // バリデーション
        switch (eventType)
        {
            case eEventType.Mirage:
                // A Mirage event only plays its OP, and only when screenId shares a bit with
                // MirageOP (MirageTop, 16). For example, screenId = MirageTop gives 16 & 16 = 16,
                // so valid runs and false is returned.
                if (movieType == eMovieType.OP && ((int)eCheckId.MirageOP & (int)screenId) != 0)
                {
                    // 条件に合致
                    valid();
                    return false;
                }
                break;
            case eEventType.RareRaid:
                if (movieType == eMovieType.OP)
                {
                    // 条件に合致
                    if (((int)eCheckId.RareRaidOP & (int)screenId) != 0)
                    {
                        valid();
                        return false;
                    }
                }
                else if (movieType == eMovieType.ED)
                {
                    // レイド完了してるときに遷移したのでフラグを立てる
                    masterDataManager.Instance.isRaraRaidEdDialogPlay = true;
                    return true;

                }

                break;
            case eEventType.FullMoon:
                switch (movieType)
                {
                    case eMovieType.OP:
                        // Only FullMoonTop (32) matches here; a FullMoon ED or any other screen
                        // falls through to return true.
                        if (((int)eCheckId.FullMoonOP & (int)screenId) != 0)
                        {
                            valid();
                            return false;
                        }
                        break;
                }
                break;
        }

        // Reached whenever no movie was started, including event type None or movie type None.
        return true;
    }
}
