/*
 * Lets the player pick a starting job from a ring of four parts. Init creates one part per job,
 * waits until every part is active and loaded, then shows the canvas and fades the camera in. Each
 * frame, Update copies the ring's index to the pager toggle. Selecting a job maps the current ring
 * index back to a job id using the same order as Init. It then opens the avatar-select dialog,
 * handing it OnFinish so that dialog can close this one.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIDialogTutorialJobSelect : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UIRingTable ringTable;
	[SerializeField]
	private UIGrid gridJobAvatar = null;
	[SerializeField]
	private UICompositeToggle togglePager;
	[SerializeField]
	private GameObject objHideFocus;

	/// <summary>
	/// Parts are stored in creation order; Init fills the list and the avatar dialog's callback
	/// refreshes each entry.
	/// </summary>
	private List<UIPartsTutorialJobSelect> m_Parts = null;


	/// <summary>
	/// Raises the awake event.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override IEnumerator Init()
	{
		this.m_Parts = new List<UIPartsTutorialJobSelect>();

		for( int i = 0; i < 4; i++  )
		{
			int job_id = 0;
			string comment = string.Empty;

			// The order fighter, monk, wizard, shooter must match the switch in OnClick_JobSelect,
			// because the ring index alone decides the job there.
			switch (i)
			{
			case 0:
				job_id = (int)UserStatus.eJobType.FIGHTER;
				comment = "物理防御に特化したジョブ\n自らを守りそして仲間を守り抜く力を持つ";
				break;

			case 1:
				job_id = (int)UserStatus.eJobType.MONK;
				comment = "モンクの説明文";
				break;

			case 2:
				job_id = (int)UserStatus.eJobType.WIZARD;
				comment = "魔導士の説明文";
				break;
			case 3:
				job_id = (int)UserStatus.eJobType.SHOOTER;
				comment = "ガンナーの説明文";
				break;
			}

			// A job_id of 0 means no part is created; since cases 0 to 3 all set an id, four parts
			// are added.
			if (job_id != 0)
			{
				GameObject go = ringTable.GetListTable();
				LogHelper.Log(" > " + go.name);
				UIPartsTutorialJobSelect parts = RsGUIManager.CreateUI<UIPartsTutorialJobSelect>("UIPartsTutorialJobSelect", ringTable.GetListTable(), true);
				parts.Initialize(job_id, comment);

				// Adjusts each part's panel relative to this dialog so the parts render in front.
				RsUtil.AdjustPanelParentForeFront(this.gameObject, parts.gameObject);
				this.m_Parts.Add(parts);
			}

		}

		// 全てのユニットパーツが初期化されるのを待機.
		foreach (UIPartsTutorialJobSelect parts in this.m_Parts)
		{
			// Init waits part by part; one part that never becomes active and loaded stalls the
			// dialog here.
			while (!parts.isActive || !parts.isLoaded)
			{
				yield return null;
			}
		}

		yield return new WaitForSeconds(0.1f);

		this.canvas.CanvasIn();

		RsGUIManager.CameraFadeBlackIn(0.3f);

		yield break;
	}

	private void OnFinish()
	{
		OnClick_BackButton();
	}

	protected override void OnShown()
	{
		LogHelper.Log("OnShow");
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.FadeIn());
	}
	private IEnumerator FadeIn()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(true));
	}

	protected override void OnFocusIn()
	{
		base.OnFocusIn();
		this.objHideFocus.SetActive(true);
	}

	protected override void OnFocusOut()
	{
		base.OnFocusOut();
		this.objHideFocus.SetActive(false);
	}

	void Update()
	{
		// Runs every frame so the pager always mirrors the ring's current index.
		this.togglePager.indexValue = ringTable.IndexValue;
	}

	private void OnClick_JobSelect()
	{
		int job_id = 0;
		
		switch (ringTable.IndexValue)
		{
		case 0:
			job_id = (int)UserStatus.eJobType.FIGHTER;
			break;
			
		case 1:
			job_id = (int)UserStatus.eJobType.MONK;
			break;
			
		case 2:
			job_id = (int)UserStatus.eJobType.WIZARD;
			break;
		case 3:
			job_id = (int)UserStatus.eJobType.SHOOTER;
			break;

		// Any index outside 0 to 3 leaves job_id at 0, and no dialog is opened.
		default:
			break;
		}

		if (job_id != 0)
		{
			// The lambda given to ReqDialog refreshes the texture of every created part.
			var dialog = RsGUIManager.ReqDialog<UIDialogTutorialAvatarSelect>("Tutorial/UIDialogTutorialAvatarSelect", true, (x)=>
                                                                              {
                for (int i = 0; i < m_Parts.Count; i++ )
                {
                    this.m_Parts[i].UpdateUITexture();
                }
            } );

			// OnFinish closes this dialog when the avatar dialog invokes it.
			dialog.Initialize(job_id, OnFinish);
		}
	}

	private void OnClick_Next()
	{
		// Wraps forward: with 4 entries at index 3, the next index is (3 + 1) % 4 = 0.
		this.ringTable.SetIndexValue((this.ringTable.IndexValue + 1) % this.ringTable.Count);
	}

	private void OnClick_Prev()
	{
		this.ringTable.SetIndexValue((this.ringTable.IndexValue - 1) % this.ringTable.Count);
	}
}
