/*
 * Plays the reward pickup effect. PlayEffect moves the shoot object to the enemy position with z
 * set to 0, starts the animation sequence, and then starts a coroutine that adds the reward id to
 * the header.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMineEffect : MonoBehaviour
{
	[SerializeField]
	AnimationTransformController anim;
	[SerializeField]
	GameObject objShoot;
	[SerializeField]
	GameObject objWindow;

	[SerializeField]
	UIPartsMineHeader header;

	[SerializeField] float AddItemDelay = 1f;

	void Start()
	{
		anim.playAnimationType = AnimationTransformController.PlayAnimationType.Non;
	}

	public void PlayEffect(Vector3 enemyPos, int rewardId)
	{
		//画面内端に象った見えないオブジェクトを動かします
		var pos = enemyPos;
		pos.z = 0;
		objShoot.transform.localPosition = pos;

		//打ち上げるときの一緒に明滅できるようにアニメーション演出は最初に動かす
		anim.AnimationSequence();

		//枠にアイテムを入れる
		RsUtil.StartCoroutineSafe(this, LateAddItem(rewardId));
	}

	IEnumerator LateAddItem(int rewardId)
	{
		header.AddItem(rewardId);
		yield return null;
	}
}
