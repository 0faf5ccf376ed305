/*
 * Shows the opponent for the next guild battle, given the battle data passed to Boot, which must
 * be called before Init. Init fails if no data was given. It requests the enemy team from the API
 * when the cached enemy does not match the target team, then fills the summary, the battle number,
 * the countdown and the start time. The back button and the formation button both fade the canvas
 * out with auto-play started; the formation dialog's close callback brings this canvas back and
 * fades it in again.
 */
using System.Collections;
using UnityEngine;

/// <summary> 次のギルバト戦の対戦相手表示.
/// </summary>
public class UIDialogGuildBattleNextEnemy : UIDialog
{
    /// <summary>
    /// main canvus.
    /// </summary>
    [SerializeField] private UICanvasWidgetBase canvas = null;
    /// <summary>
    /// 対戦相手情報.
    /// </summary>
    [SerializeField] private UIViewGuildCommonSummary summary = null;
    /// <summary>
    /// 試合データ.
    /// </summary>
    private uGuildbattleData guildBattleData;
	[SerializeField] private UILabel Label_BattleNo;
	[SerializeField] private UILabel remainLabel;
	[SerializeField] private UILabel battleStartLabel;
	[SerializeField] private UIPartsCountDownTimer startTimeer;
    [SerializeField] private UIViewGVGRewards gvgRewards = null;

    [SerializeField]
    private GameObject TouchObj = null;

    public void Boot(uGuildbattleData guildBattleData)
    {
        // Only stores the data; Init reads it, and Init fails if this was not called or null was
        // passed.
        this.guildBattleData = guildBattleData;
    }

	protected override IEnumerator Init()
	{
        if (guildBattleData == null)
        {
            InitFailed();
            yield break;
        }

        // The API is called only when no enemy team is cached or the cached team's id differs from
        // targetTeamId. Its success and error handlers do nothing, so the check after the call
        // decides whether Init goes on.
        if (masterDataManager.Instance.EnemyTeamInfo == null || masterDataManager.Instance.EnemyTeamInfo.teamData.teamId != guildBattleData.targetTeamId)
        { // 対戦相手情報がない

            APIRequestTeamInfoEnemy request = new APIRequestTeamInfoEnemy();

            request.teamId = guildBattleData.targetTeamId;
            yield return APIAgent.Instance.Access<uTeamInfo>(request,
                (res) => { }, (APIError err) => { });
        }

        if (masterDataManager.Instance.EnemyTeamInfo == null)
        {
            InitFailed();
            yield break;
        }

        summary.TeamData = masterDataManager.Instance.EnemyTeamInfo.teamData;

		// Falls back to battle 1 when there is no entry info.
		int _no = 1;
		if (masterDataManager.Instance.UserGuildbattleEntryInfo != null)
		{
			_no = masterDataManager.Instance.UserGuildbattleEntryInfo.NextBattleNo;
		}
		Label_BattleNo.text = string.Format("本日第{0}戦目", _no);

		// 開戦時間.
		System.DateTime _startTime = guildBattleData.BattleStartTime;
		startTimeer.SetEndTime(_startTime);
		// Parse throws if guildbattleStart is not a valid date; a start at 09:05 shows as
		// "9:05開戦".
		battleStartLabel.text = System.DateTime.Parse(guildBattleData.guildbattleStart).ToString("H:mm") + "開戦";

        // The rewards view is optional and is filled only when it is assigned in the inspector.
        if(gvgRewards)
        {
            gvgRewards.ApplyParam();
        }

        canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

	protected override void OnDestroy()
    {
        base.OnDestroy();

    }

	/// <summary>閉じる.
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
    }

	private IEnumerator FadeOut()
    {
        // Auto-play is started before the fade-out and finished after it, and the dialog closes
        // only once the fade has completed.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
        base.OnClick_BackButton();
    }

	/// <summary> 現在の配置を見る
	/// </summary>
	private void OnClick_NextFormationDisp()
	{
        RsUtil.StartCoroutineSafe(this, ChangeDialogNextFormation());
	}

    private IEnumerator ChangeDialogNextFormation()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        // 全部が前衛かどうか？
        // ギルバトルのルール
        int weekIdx = masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1;
        bool isAllFront = false;
        if (masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count > weekIdx)
        {
            uRuleListData rule = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList[weekIdx];
            uGuildbattleRuleInfo.eScheduleFlg myFlg = (uGuildbattleRuleInfo.eScheduleFlg)rule.type;
            if (RsUtil.HasFlag(myFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_FORGROUND))
            {
                isAllFront = true;
            }
        }

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        // The close callback slides the canvas back in and fades it; IsAllFront is set on the
        // returned dialog after the request.
        UIDialogGuildNextFormation dialog = RsGUIManager.ReqDialog<UIDialogGuildNextFormation>("Guild/UIDialogGuildNextFormation", _act: (x) =>
        {
            canvas.CanvasIn();
            RsUtil.StartCoroutineSafe(this, StartInitAnim());
        });
        dialog.IsAllFront = isAllFront;

	}
}
