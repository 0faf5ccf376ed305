/*
 * Turns team chain counts into attack intensity values for the battle effects. SetChain records
 * the latest counts, and Update samples them every two seconds into a queue of at most thirty
 * entries, about a minute of history. Once the oldest kept sample is at least ten seconds old, the
 * chain growth since then becomes a per-minute rate, divided by ten and clamped to 0..1.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGIntensity : MonoBehaviour
{
	private class ChainLog
	{
		public float plotTime;

		public int myTeamChain;

		public int vsTeamChain;

		public ChainLog(float plotTime, int myTeamChain, int vsTeamChain)
		{
			this.plotTime = plotTime;
			this.myTeamChain = myTeamChain;
			this.vsTeamChain = vsTeamChain;
		}
	}

	private float LastPlot;

	private int currentMyTeamChain = -1;

	private int currentVsTeamChain = -1;

	private Queue<ChainLog> ChainHistory = new Queue<ChainLog>(30);

	public void SetChain(int myTeamChain, int vsTeamChain)
	{
		currentMyTeamChain = myTeamChain;
		currentVsTeamChain = vsTeamChain;
	}

	private void Update()
	{
		// Nothing is sampled until SetChain supplies a count of zero or more, since both counts
		// start at -1.
		if (Time.realtimeSinceStartup - LastPlot < 2f || currentMyTeamChain < 0)
		{
			return;
		}
		LastPlot = Time.realtimeSinceStartup;
		ChainLog chainLog = null;
		// At thirty entries the oldest sample is removed to hold the window, and below that it is
		// only peeked; either way the comparison uses the oldest kept sample.
		if (ChainHistory.Count >= 30)
		{
			chainLog = ChainHistory.Dequeue();
		}
		else if (ChainHistory.Count > 0)
		{
			chainLog = ChainHistory.Peek();
		}
		ChainHistory.Enqueue(new ChainLog(LastPlot, currentMyTeamChain, currentVsTeamChain));
		if (chainLog == null)
		{
			return;
		}
		float elapsed = LastPlot - chainLog.plotTime;
		if (!(elapsed < 10f))
		{
			int myChainDelta = currentMyTeamChain - chainLog.myTeamChain;
			int vsChainDelta = currentVsTeamChain - chainLog.vsTeamChain;
			// For example, a gain of 20 chains over 60 seconds gives 60 * 20 / 600 = 2, clamped to
			// 1, and a gain of 5 gives 0.5.
			float playerAttackIntensity = 60f * (float)myChainDelta / (elapsed * 10f);
			float enemyAttackIntensity = 60f * (float)vsChainDelta / (elapsed * 10f);
			masterDataManager.TopGVGBattleParamData.PLayerAttackIntensity = Mathf.Clamp(playerAttackIntensity, 0f, 1f);
			masterDataManager.TopGVGBattleParamData.EnemyAttackIntensity = Mathf.Clamp(enemyAttackIntensity, 0f, 1f);
		}
	}
}
