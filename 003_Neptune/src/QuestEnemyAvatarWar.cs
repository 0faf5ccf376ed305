/*
 * Extends the quest enemy with extra Spine skeletons shown together, one per entry in
 * groupEnemyIdList, matched to the serialized lists by index. Init destroys leftover effects,
 * hides every group and replacement skeleton, loads a dark aura chosen by rare, then loads each
 * group avatar. OnUpdate idles the group when a production reaches its stop position. Success
 * swaps group skeletons for their replacements, and RunAway mirrors the visible ones before the
 * base run-out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class QuestEnemyAvatarWar : QuestEnemy {

	[SerializeField]
	private List<SkeletonAnimation> groupEnemyList;		// 複数エネミーのSkeleton

	[SerializeField]
	private List<SkeletonAnimation> groupEnemyChangeList;	// 倒した後に入れ替えるSkeleton

	[HideInInspector]
	public List<int> groupEnemyIdList = new List<int>();	// 数が欲しいので、groupEnemyListになかったらnullが入ります
	[HideInInspector]
	public int rare;
	
	GameObject effectRoot;							// スライドインモデルが一時差し替えられているタイミングで前面に出される対策 
	List<GameObject> effectList;

	void DestroyEffectList()
	{
		// Destroys each stored effect object and drops the list; Init calls it before building a
		// new one.
		if (effectList != null && effectList.Count > 0)
		{
			foreach (var item in effectList) { UnityEngine.Object.Destroy(item); }
		}
		effectList = null;
	}

	public override IEnumerator Init()
	{
		DestroyEffectList();
		transform.localPosition = PopPoint;
		effectList = new List<GameObject>();

		foreach (var item in groupEnemyList)
		{
			item.gameObject.SetActive(false);
		}
		foreach (var item in groupEnemyChangeList)
		{
			item.gameObject.SetActive(false);
		}
		MeshRenderer boxMeshRenderer = gameObject.GetComponent<MeshRenderer>();
		if (boxMeshRenderer != null)
		{
			boxMeshRenderer.enabled = true;
		}
		
		// Scale is set to 1 here, not to a master-data scale.
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// An aura from an earlier Init is destroyed before a new one loads.
		if (this.effectRoot != null) { UnityEngine.Object.Destroy(this.effectRoot); }
		// The name comes from rare: rare 3 gives Effect_AvalonWar_DarkAura_02.
		string effectName = "Effect_AvalonWar_DarkAura_0" + (rare - 1);	// rareちゃんと入ってないかも
		yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(effectName,(x) =>
		{
			var go = GameObject.Instantiate(x);
			go.transform.SetParent(transform, true);
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(0, 0, 0);
			go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			// The aura sits at this object's origin with identity rotation and unit scale, and
			// stays inactive here.
			go.gameObject.SetActive(false);
			this.effectRoot = go;
		});

		yield return RsUtil.StartCoroutineSafe(this, SetAvatarGroup());

		// Position is set again after the loads, which span frames.
		transform.localPosition = PopPoint;
	}

	// パッシブ適用後にposition補正 音鳴らすと同時に下がるが、かっこいいから許して
	protected override void OnUpdate()
	{
		// The state is read before the base update, so the move into STOP_POSITION is seen once,
		// on the frame it happens.
		var nextState = this.state;
		base.OnUpdate();
		if (nextState != this.state)
		{
			if (this.state == STATE.STOP_POSITION && IsProduction)
			{
				SetIdle();
				// Indexed by the id count, so groupEnemyList needs at least that many entries.
				for (int i=0; i< groupEnemyIdList.Count; i++)
				{
					SetAnimaton(groupEnemyList[i], "idle_lp", true);
				}
			}
		}
	}

	public override void SetRunInPlay()
	{
		base.SetRunInPlay();
		for (int i = 0; i < groupEnemyIdList.Count; i++)
		{
			SetAnimaton(groupEnemyList[i], "attack_01");
		}
	}

	public void Success()
	{
		for (int i = 0; i < groupEnemyIdList.Count; i++)
		{
			// These indexes are range- and null-checked, so a shorter replacement list leaves the
			// extra groups hidden.
			if (i < groupEnemyList.Count && groupEnemyList[i] != null)
			{
				groupEnemyList[i].gameObject.SetActive(false);
			}
			if (i < groupEnemyChangeList.Count && groupEnemyChangeList[i] != null)
			{
				groupEnemyChangeList[i].gameObject.SetActive(true);
				SetAnimaton(groupEnemyChangeList[i], "idle_lp", true);
			}
		}
	}

	public void SetAnimRefresh()
	{
		foreach (SkeletonAnimation skeleton in groupEnemyChangeList)
		{
			// Only skeletons active in the hierarchy play the one-shot refresh clip.
			if (skeleton.gameObject.activeInHierarchy)
			{
				SetAnimaton(skeleton, "refresh", false);
			}
		}
		foreach (SkeletonAnimation skeleton in groupEnemyList)
		{
			if (skeleton.gameObject.activeInHierarchy)
			{
				SetAnimaton(skeleton, "refresh", false);
			}
		}
	}

	public void RunAway()
	{
		for (int i = 0; i < groupEnemyIdList.Count; i++)
		{
			if (i < groupEnemyList.Count)
			{
				RunAway_Core(groupEnemyList[i]);
			}
			if (i < groupEnemyChangeList.Count)
			{
				RunAway_Core(groupEnemyChangeList[i]);
			}
		}

		// The main enemy then runs out through the base class.
		SetRunOutPlay();
	}

	private void RunAway_Core(SkeletonAnimation skeleton)
	{
		if (skeleton != null
			&& skeleton.gameObject.activeInHierarchy)
		{
			// Negating the x scale mirrors the skeleton so it faces the other way while playing
			// attack_01.
			skeleton.transform.localScale = new Vector3(skeleton.transform.localScale.x * -1, skeleton.transform.localScale.y, skeleton.transform.localScale.z);
			SetAnimaton(skeleton, "attack_01");
		}
	}

	private void SetAnimaton(SkeletonAnimation skeleton, string name, bool isLoop = true)
	{
		if (skeleton == null)
		{
			return;
		}
		// Skips skeletons whose Spine state is not set up yet; otherwise plays on track 0, looping
		// by default.
		if (skeleton.state == null)
		{
			return;
		}

		skeleton.state.SetAnimation(0, name, isLoop);
	}

	/// <summary>
	/// Loads each group enemy's avatar into its own skeleton (enemy id + 40000, as QuestEnemy.Init
	/// maps an enemy) and shows it idling.
	/// </summary>
	private IEnumerator SetAvatarGroup()
	{
		// Stops at the shorter of the two lists, so ids without a skeleton load nothing.
		for (int i = 0; i < groupEnemyIdList.Count && i < groupEnemyList.Count; i++)
		{
			groupEnemyList[i].gameObject.SetActive(true);
			yield return RsUtil.StartCoroutineSafe(this, SetAvatar(groupEnemyIdList[i] + 40000, false, false, groupEnemyList[i]));
			SetAnimaton(groupEnemyList[i], "idle_lp");
		}
	}
}
