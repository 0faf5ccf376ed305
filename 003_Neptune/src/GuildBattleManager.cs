/*
 * Polls the guild battle entry state and tells a single registered callback when it changes.
 * Update does nothing until OnChangeCallback is set and no poll is running. It calls the callback
 * as soon as the cached GbSequence differs. Every CHECK_INTERVAL seconds of real time it starts
 * EntryApiCall, and ApiCoroutine holds that poll's handle. The poll fetches entry info, and when
 * the guild battle id differs from LatestGuildBattleId it runs GvgApiCall to fetch entry, own team
 * and enemy team data. Every exit path of EntryApiCall clears ApiCoroutine, so the next interval
 * can start a new poll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildBattleManager : RsSingleton<GuildBattleManager>
{
    /// <summary>
    /// Real time at which the last poll started. It begins at 0, so without UpdateForce the first
    /// poll waits until 300 seconds after startup.
    /// </summary>
    public float LastCheck;
    public static readonly float CHECK_INTERVAL = 300f; // ５分に一回チェックを行う
    /// <summary>
    /// Starts at 0, so the first successful poll that sees a non-zero battle id runs GvgApiCall.
    /// </summary>
    public int LatestGuildBattleId; // 最後取得したときのギルド･バトルId

    public uGuildbattleEntryInfo.GB_SEQUENCE LatestGbSequence;
    public System.Action OnChangeCallback;

    // アクセスを止める
    public bool ConnectStop;

    // 自身の管理するコルーチン
    private Coroutine ApiCoroutine;

    // GvgApiCall got every line-up it asked for
    private bool GvgApiSucceeded;

    void Update()
    {
        // もう走っていたら何もしない
        if (ApiCoroutine != null)
            return;

        // 何も登録してないなら何もしない
        if (OnChangeCallback == null)
            return;

        uGuildbattleEntryInfo entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
        //------------ 強制同期(画面にまかす)
        if (entry != null)
        {
            // This check runs every frame, even between polls, and compares against whatever entry
            // master data holds at the moment.
            if (entry.GbSequence != LatestGbSequence)
            {
                LatestGbSequence = entry.GbSequence;
                if (OnChangeCallback != null)
                    OnChangeCallback();
            }
        }

        // Uses unscaled real time, so changing Time.timeScale does not speed up or slow down
        // polling.
        if (Time.realtimeSinceStartup - LastCheck > CHECK_INTERVAL)
        {
            LastCheck = Time.realtimeSinceStartup;
            ApiCoroutine = RsUtil.StartCoroutineSafe(this, EntryApiCall());
        }
    }

    public void UpdateForce()
    {
        // Backdates LastCheck so the gap becomes 301 > 300, which starts a poll on the next
        // Update, provided none is running and a callback is set.
        LastCheck = Time.realtimeSinceStartup - (CHECK_INTERVAL + 1);
    }
    
    IEnumerator EntryApiCall()
    {
        // StartCoroutine runs up to the first yield before Update stores ApiCoroutine, so an exit
        // before it would leave the finished handle set.
        yield return null;

        // 止める
        if (ConnectStop)
        {
            ApiCoroutine = null;
            yield break;
        }

        var entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

        //------------ 強制同期(画面にまかす)
        if (entry != null)
        {
            // No requests are made during these two sequences. Update's per-frame sequence check
            // still runs.
            switch(entry.GbSequence)
            {
                case uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS:
                case uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING:
                    if (ApiCoroutine != null)
                    {
                        RsUtil.StopCoroutineSafe(this, ApiCoroutine);
                        ApiCoroutine = null;
                    }
                    yield break;
            }
        }

        //------------------------------ どっチャイでもいいのでデータは取得する
        bool connectResult = false;
        {
            // アクセス先
            var requestList = new List<APIRequestBase>();
            requestList.Add(new APIRequestGuildBattleEntryInfo());

            // 相手情報
            APIRequestTeamInfoSimple _request = new APIRequestTeamInfoSimple();
            _request.targetId = masterDataManager.Instance.UserStatus.playerInfo.userId;
            requestList.Add(_request);

            // アクセス
            yield return APIAgent.Instance.Access<uGuildbattleEntryInfo>(requestList,
                (res) =>
                {
                    // The flag is the only result used. Any data from the response is read back
                    // through masterDataManager below.
                    connectResult = true;
                },
                (e) =>
                {
                    // 取得できない場合終了
                    connectResult = false;
                },false,false,true);
        }

        if (! connectResult)
        {
            if (ApiCoroutine != null)
            {
                RsUtil.StopCoroutineSafe(this, ApiCoroutine);
                ApiCoroutine = null;
            }
            yield break;
        }

        // Read again after the request rather than reusing the earlier reference.
        entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
        if (entry == null || entry.guildbattleData == null)
        {
            if (ApiCoroutine != null)
            {
                RsUtil.StopCoroutineSafe(this, ApiCoroutine);
                ApiCoroutine = null;
            }
            yield break;
        }

        // ギルドバトルIdが異なるときは情報更新時がある
        if ((entry.guildbattleData != null) && (entry.guildbattleData.guildbattleId != this.LatestGuildBattleId))
        {
            // StartCoroutineSafe returns a Coroutine, and yielding it waits for GvgApiCall to
            // finish before GvgApiSucceeded is read.
            yield return RsUtil.StartCoroutineSafe(this, GvgApiCall());
            if (OnChangeCallback != null)
            {
                LogHelper.LogWarning("GuildBattleManager callback is not null");
                // The callback runs even when GvgApiCall failed.
                OnChangeCallback();
            }
            else
            {
                LogHelper.LogWarning("GuildBattleManager callback is null");
            }
            // The id advances only on full success, so a failed refresh is retried on the next
            // poll.
            if (GvgApiSucceeded)
                LatestGuildBattleId = entry.guildbattleData.guildbattleId;
        }
        else
        {
            if (OnChangeCallback != null)
                OnChangeCallback();
        }

        ApiCoroutine = null;
        yield break;
    }

    // 他のマネージャーから仕様
    public IEnumerator GvgApiCall()
    {
        // Reset first, so every early exit below leaves it false.
        GvgApiSucceeded = false;
        var entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

        // A null entry does not stop here. Only an entry without guildbattleData does.
        if ((entry != null) && (entry.guildbattleData == null))
        {
            yield break;
        }

        // 情報更新
        {
            // 更新(編成情報以外を取得し、Entry情報を更新する)
            bool connectResult = false;
            {
                APIRequestGuildBattleEntryInfo request = new APIRequestGuildBattleEntryInfo();
                yield return APIAgent.Instance.Access<uGuildbattleEntryInfo>(request,
                    (res) =>
                    {
                        connectResult = true;
                    },
                    (e) =>
                    {
                        connectResult = false;
                    });
            }
            if (!connectResult)
            {
                yield break;
            }
        }

        entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
        if ((entry != null) && (entry.guildbattleData == null))
        {
            yield break;
        }
        // enemyTeam is taken before the own-team request and decides below whether the enemy fetch
        // is needed.
        var myTeam = masterDataManager.Instance.UserTeamInfo;
        var enemyTeam = masterDataManager.Instance.EnemyTeamInfo;

        // 自分の編成情報取得
        {
            bool connectResult = false;
            {
                APIRequestTeamInfo request = new APIRequestTeamInfo();
                request.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
                yield return APIAgent.Instance.Access<uTeamInfo>(request,
                    (res) =>
                    {
                        connectResult = true;
                    },
                    (e) =>
                    {
                        connectResult = false;
                    });
            }
            if (!connectResult)
            {
                yield break;
            }
        }

        // GuildBattleIdを付与
        if (entry != null && masterDataManager.Instance.UserTeamInfo != null)
            masterDataManager.Instance.UserTeamInfo.GuildBattleId = entry.guildbattleData.guildbattleId;

        // 相手の編成情報取得
        if (entry != null)
        {
            // Skips the enemy request when the cached team already carries this battle id. For
            // example, a cached id of 6 with a current id of 6 makes no call.
            if (enemyTeam == null || enemyTeam.GuildBattleId != entry.guildbattleData.guildbattleId)
            {
                bool connectResult = false;
                {
                    APIRequestTeamInfoEnemy request = new APIRequestTeamInfoEnemy();
                    request.teamId = entry.guildbattleData.targetTeamId;
                    yield return APIAgent.Instance.Access<uTeamInfo>(request,
                        (res) =>
                        {
                            connectResult = true;
                        },
                        (e) =>
                        {
                            connectResult = false;
                        });
                }
                if (!connectResult)
                {
                    yield break;
                }

                // 相手のGuildBattleIdを付与
                if (masterDataManager.Instance.EnemyTeamInfo != null && entry != null)
                    masterDataManager.Instance.EnemyTeamInfo.GuildBattleId = entry.guildbattleData.guildbattleId;
            }
        }

        // Reached only when every request above succeeded.
        GvgApiSucceeded = true;
        yield break;
    }

    /// <summary>
    /// 情報更新後に呼ぶ
    /// </summary>
    public void UpdatedExternal()
    {
    }
}
