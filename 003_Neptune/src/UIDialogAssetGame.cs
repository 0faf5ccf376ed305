/*
 * Runs a timed, round-based game inside a dialog. Init collects 11 enemy controllers, each
 * reporting to Hit. GameLoop spawns a random number of them per round and waits until every
 * spawned enemy has reported before starting the next round. Hit updates the score and counts down
 * the round's outstanding enemies. The Next button appears once GameFinish has been called and 180
 * seconds have passed, and CnClick_Next ends the loop after the current round, then destroys the
 * dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIDialogAssetGame : UIDialog
{
	private static readonly int UNIT_MAX = 10;
	private static readonly int PATTERN_MAX = 7;
	private static readonly float GAMETIME_MAX = 180;

	private int entryCount = 0;
	private int totalHitCount = 0;
	private bool gameOver = false;
	private float timerCount = 0.0f;
	/// <summary>
	/// The first round uses this 0.1; every later round overwrites it from level.
	/// </summary>
	private float speed  = 0.1f;

	[SerializeField]
	private GameObject enemys;
	[SerializeField]
	private GameObject enemyPrefab;
	[SerializeField]
	private UILabel score;

	[SerializeField]
	private UILabel start; // ゲーム開始表示

	[SerializeField]
	private GameObject nextButton;

	private bool buttonOn = false;

	private bool gamefinish = false;

	List<UnitEnemyController> enemyLists = new List<UnitEnemyController>();

	protected override void OnStart()
	{
		base.OnStart();

		score.gameObject.SetActive(false);
		start.gameObject.SetActive(false);
		nextButton.SetActive(false);
		buttonOn = false;
		gamefinish = false;
	}

	protected override IEnumerator Init()
	{
		start.gameObject.SetActive(true);
	
		{
			// Element 0 is the controller on enemyPrefab itself, not on an instance; the clones
			// get indices 1 to 10.
			UnitEnemyController unit = enemyPrefab.GetComponent<UnitEnemyController>();
			unit.Callback = Hit;
			unit.index = 0;
			enemyLists.Add(unit);
		}

		for (var i=0; i< UNIT_MAX; i++) {
			GameObject obj = (GameObject)Instantiate(enemyPrefab);
			if (obj)
			{
				obj.transform.parent = enemys.transform;
				obj.transform.localScale = Vector3.one;

				UnitEnemyController unit = obj.GetComponent<UnitEnemyController>();
				unit.Callback = Hit;
				unit.index = i+1;
				enemyLists.Add(unit);
			}
		}
		yield break;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();

		timerCount += Time.deltaTime;
		if (buttonOn == false) {
			if( gameOver ) {
				if( timerCount > GAMETIME_MAX ) {
					nextButton.SetActive(true);
				}
			}
		}
	}
	
	private void OnStartFinish()
	{
		StartCoroutine (GameLoop ());
	}

	IEnumerator GameLoop ()
	{
		totalHitCount = 0;
		score.gameObject.SetActive(true);
		score.text = string.Format ("SCORE:[FFFF00]{0}[-]", totalHitCount);

		int oldPattern = -1;

		int count = 0;
		int level = 0;

		while ( gamefinish == false) {
			yield return new WaitForSeconds(1.0f);
			// Integer Range excludes the maximum, so a round has 1 to 9 enemies, taken from
			// enemyLists[0] to enemyLists[8].
			entryCount = UnityEngine.Random.Range (1, UNIT_MAX);
			
			int cEntry = entryCount;
			int pattern = 0;
			// 2連発しないようにする
			do
			{
				pattern = UnityEngine.Random.Range(0,PATTERN_MAX);
			}while(oldPattern == pattern );
			oldPattern = pattern;
			
			for (int i = 0; i < cEntry; i++) {
				float wait = 1.0f-level*0.1f;
				if( wait < 0.2f )
				{
					wait = 0.2f;
				}
				yield return new WaitForSeconds(wait);

				UnitEnemyController enemy = enemyLists[i];
				enemy.Init(pattern, speed);
			}

			// Each spawned enemy decrements entryCount through Hit; the round ends when all of
			// them have reported.
			while (entryCount > 0 ) {
				yield return null;
			}

			count++;
			// Example: after round 12, level is 2, giving speed 0.2 and a 0.8 s spawn gap; at
			// count 50, level wraps back to 0.
			level = (count/5)%10;
			speed = level*0.1f;
			if( speed > 0.8f )
			{
				speed = 0.8f;
			}
		}

		ReqDestroy (true, false);
	}

	private void Hit(int code)
	{
		// Code 1 scores; any code counts the enemy as finished.
		if (code == 1) {
			totalHitCount++;
			score.text = string.Format ("SCORE:[FFFF00]{0}[-]", totalHitCount);
		} 

		entryCount--;
	}

	public void GameFinish()
	{
		gameOver = true;
	}

	private void CnClick_Next()
	{
		gamefinish = true;
	}
}
