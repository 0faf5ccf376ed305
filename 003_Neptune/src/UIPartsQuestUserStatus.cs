/*
 * Animates the player's rank, experience and AP on a quest status panel. InitializeView fills the
 * avatar, rank label, experience bar and AP blocks from the stored starting values. If a recovery
 * amount is pending, it starts co_StartUIAnimation, which after one second sets a recovery target
 * and fades in the recovery label. From then on, Update calls OnUpdateRecoveryAP each frame,
 * adding one AP and recoloring one block per tick until the remaining count reaches zero;
 * ExitUserStatus stops both the coroutine and the ticking.
 */
using UnityEngine;
using System.Collections;

public class UIPartsQuestUserStatus : MonoBehaviour {

	//--------------------------------------------------
	// property
	//--------------------------------------------------
	public int LastAP { get { return m_lastAP; } set { m_lastAP = value; } }
	public int ApRecoveryVal { get { return m_apRecoveryVal; } set { m_apRecoveryVal = value; } }
	public int AddRank { get { return m_addRank; } set { m_addRank = value; } }
	public bool IsAPRecovery { get { return m_isAPRecovery; } set { m_isAPRecovery = value; } }
	public bool IsRankUp { get { return m_isRankUp; } set { m_isRankUp = value; } }
	//--------------------------------------------------
	// private field
	//--------------------------------------------------
	[SerializeField] private UITexture thumbAvatar;
	[SerializeField] private UILabel labelRank;
	[SerializeField] private UISprite spriteBarExp;

	[SerializeField] private UISprite[] apBlockList;
	[SerializeField] private UILabel labelAPRecovery;
	[SerializeField] private UILabel labelAP;

	[SerializeField] private UIFloatedWidget floatRankPlus;

	private int m_apRecoveryVal;
	private int m_addRank;
	private bool m_isAPRecovery = false;
	private bool m_isRankUp = false;

	private int m_apRecoveryMax = 0;
	/// <summary>
	/// m_apRecoveryCnt counts AP points still to add and m_apRecoveryIdx is the next block to
	/// recolor; SetAPRecovery sets both and OnUpdateRecoveryAP consumes them.
	/// </summary>
	private int m_apRecoveryCnt = 0;
	private int m_apRecoveryIdx = 0;
	/// <summary>
	/// Accumulates frame time so AP rises by at most one per frame and at most once every 0.03
	/// seconds.
	/// </summary>
	private float m_timeInterval = 0;
	private string m_tweenId;
	private Hashtable m_hash;

	private int m_preAP;
	private int m_maxAP;
	/// <summary>
	/// -1 means no override, in which case InitializeView starts from the current stamina instead.
	/// </summary>
	private int m_lastAP = -1;

	//--------------------------------------------------
	// process
	//--------------------------------------------------
	void Start()
	{
	}
	void Update()
	{
		if( IsAPRecovery )
		{
			OnUpdateRecoveryAP();
		}
	}
	public void InitializeView()
	{
		if( thumbAvatar != null )
		{
			RsSingleton< RsAssetManager >.Instance.LoadAvatarTallIconAsync(
					masterDataManager.Instance.UserJob.jobAvatarId, ( x ) =>
					{
						thumbAvatar.mainTexture = x;
					} );
		}

		int beforeRank = masterDataManager.questWork.BeforeRank;

		// When IsRankUp is set, the displayed rank is one above questWork.BeforeRank.
		if( IsRankUp )
		{
			beforeRank = masterDataManager.questWork.BeforeRank + 1;
		}

		float currentExp = masterDataManager.Instance.UserStatus.playerInfo.exp;

		if( labelRank != null )
		{
			labelRank.text = string.Format( "{0:D3}", beforeRank );
		}

		UserExperienceData before = masterDataManager.Instance.GetUserExperienceData( beforeRank );
		UserExperienceData after = masterDataManager.Instance.GetUserExperienceData( beforeRank + 1 );
		currentExp -= before.ExperienceNum;
		// Experience is shown within the current rank: with exp 150 and thresholds 100 and 200,
		// the bar is (50 / 100) * 174 = 87 units wide.
		float maxExp = after.ExperienceNum - before.ExperienceNum;
		// 経験値ゲージ(exp)
		spriteBarExp.width = ( int )( 174 * ( currentExp / maxExp ) );

		if( LastAP != -1 )
		{
			m_preAP = LastAP;
		}
		else
		{
			m_preAP = masterDataManager.Instance.UserStatus.playerInfo.stamina;
		}

		m_maxAP = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;

		LogHelper.Log( ">>>>> UIPartsQuestUserStatus >>>>> InitializeView >>>>> m_preAP : " + m_preAP );
		LogHelper.Log( ">>>>> UIPartsQuestUserStatus >>>>> InitializeView >>>>> m_maxAP : " + m_maxAP );

		// APゲージ(ap)
		SetAP();

		string addStr = string.Empty;
		// A recovery value of exactly 30 shows a fixed text instead of "+30"; zero or a negative
		// value shows nothing, and then no animation starts.
		if( ApRecoveryVal == 30 )
		{
			addStr = "AP全回復";
		}
		else if( ApRecoveryVal > 0 )
		{
			addStr = "+" + ApRecoveryVal;
		}

		if( labelAPRecovery != null )
		{
			labelAPRecovery.text = addStr;
			labelAPRecovery.alpha = 0;
			// The label starts invisible at triple scale; co_StartUIAnimation later tweens it down
			// to 1.25 while fading alpha from 0 to 1.
			labelAPRecovery.transform.localScale = new Vector3( 3, 3, 1 );
		}

		// 一致してたら増えませんので
		if( addStr != string.Empty && m_preAP < m_maxAP )
		{
			// Nothing animates when AP is already at maximum.
			RsUtil.StartCoroutineSafe( this, "co_StartUIAnimation", null );
		}
	}

	public void RecoveryMaxAP()
	{
		// Forces the fixed-text case and repeats InitializeView's label setup, relying on the
		// m_preAP and m_maxAP values set there earlier.
		ApRecoveryVal = 30;
		string addStr = string.Empty;
		if( ApRecoveryVal == 30 )
		{
			addStr = "AP全回復";
		}
		else if( ApRecoveryVal > 0 )
		{
			addStr = "+" + ApRecoveryVal;
		}

		if( labelAPRecovery != null )
		{
			labelAPRecovery.text = addStr;
			labelAPRecovery.alpha = 0;
			labelAPRecovery.transform.localScale = new Vector3( 3, 3, 1 );
		}

		// 一致してたら増えませんので
		if( addStr != string.Empty && m_preAP < m_maxAP )
		{
			RsUtil.StartCoroutineSafe( this, "co_StartUIAnimation", null );
		}
	}

	private IEnumerator co_StartUIAnimation()
	{

		yield return new WaitForSeconds( 1.0f );

		// The target is capped at maximum AP: 25 AP plus 10 with a maximum of 30 gives 30, so five
		// ticks run.
		int rcv = m_preAP + ApRecoveryVal;
		if( rcv > m_maxAP )
		{
			rcv = m_maxAP;
		}
		SetAPRecovery( rcv );

		if( AddRank > 0 && floatRankPlus != null )
		{
			// A positive AddRank floats a "+N" rank text alongside the AP recovery.
			floatRankPlus.StartFloat( "+" + AddRank, new Color( 0, 1, 1 ), false, null );
		}

		yield return null;

		labelAPRecovery.gameObject.SetActive( true );
		m_tweenId = "ScaleTo__labelAPRecovery";
		// Each tween is stopped by its name before starting, so repeated calls do not stack scale
		// or alpha tweens.
		iTween.StopByName( labelAPRecovery.gameObject, m_tweenId );
		m_hash = iTween.Hash( "name", m_tweenId,
							"scale", new Vector3( 1.25f, 1.25f, 1 ),
							"time", 0.50f,
							"easeType", iTween.EaseType.easeInOutExpo );
		iTween.ScaleTo( labelAPRecovery.gameObject, m_hash );

		m_tweenId = "ValueTo__labelAPRecovery";
		iTween.StopByName( this.gameObject, m_tweenId );
		m_hash = iTween.Hash( "name", m_tweenId,
							"from", 0.0f,
							"to", 1.0f,
							"time", 0.30f,
							"easeType", iTween.EaseType.easeInOutExpo,
							"onupdate", "OnUpdateLabelAlpha" );
		// iTween calls OnUpdateLabelAlpha on this object with each interpolated value from 0 to 1
		// over 0.3 seconds.
		iTween.ValueTo( this.gameObject, m_hash );
	}

	void OnUpdateLabelAlpha( float _a )
	{
		labelAPRecovery.alpha = _a;
	}

	private void SetAP()
	{
		// Each block shows up to three AP layers. Above 20 AP, the first (AP - 20) blocks are
		// orange and the rest green; above 10, the first (AP - 10) are green and the rest on;
		// otherwise the first AP blocks are on. For 25 AP, blocks 0 to 4 are orange.
		for( int i = 0; i < apBlockList.Length; ++i ) {
			if (m_preAP > 20) {
				if( i + 20 < m_preAP ) {
					// オレンジが付いてたら骸ですよー
					apBlockList[ i ].spriteName = "CommonUI01_AP_Gauge_Orange";
				} else {
					// そうじゃないときはグリーンに戻ります
					apBlockList[ i ].spriteName = "CommonUI01_AP_Gauge_Green";
				}
			} else if (m_preAP > 10) {
				if( i + 10 < m_preAP ) {
					apBlockList[ i ].spriteName = "CommonUI01_AP_Gauge_Green";
				} else {
					apBlockList[ i ].spriteName = "CommonUI01_AP_Gauge_On";
				}
			} else {
				if( i < m_preAP ) {
					apBlockList[ i ].spriteName = "CommonUI01_AP_Gauge_On";
				} else {
					apBlockList[ i ].spriteName = "CommonUI01_AP_Gauge_Off";
				}
			}
		}

		if( labelAP != null )
		{
			labelAP.text = m_preAP + "/" + m_maxAP;
		}
	}
	private void OnUpdateRecoveryAP()
	{
		m_timeInterval += Time.deltaTime;
		if( m_timeInterval >= 0.03f )
		{
			m_timeInterval = 0;

			++m_preAP;
			LogHelper.Log( "OnUpdateRecoveryAP : " + m_preAP );
			labelAP.text = m_preAP + "/" + m_maxAP;
			// Recolors only the block at m_apRecoveryIdx, using the same layer rules as SetAP,
			// then advances the index and wraps it to 0 at the end of the block list.
			if (m_preAP > 20) {
				// 21本目以降
				if( m_apRecoveryIdx + 20 < m_preAP )
				{
					apBlockList[ m_apRecoveryIdx ].spriteName = "CommonUI01_AP_Gauge_Orange";
				}
				else
				{
					// そうじゃないときはグリーンに戻ります
					apBlockList[ m_apRecoveryIdx ].spriteName = "CommonUI01_AP_Gauge_Green";
				}
			} else if (m_preAP > 10) {
				// 11本目以降
				if( m_apRecoveryIdx + 10 < m_preAP )
				{
					apBlockList[ m_apRecoveryIdx ].spriteName = "CommonUI01_AP_Gauge_Green";
				}
				else
				{
					apBlockList[ m_apRecoveryIdx ].spriteName = "CommonUI01_AP_Gauge_On";
				}

			} else {
				if( m_apRecoveryIdx < m_preAP )
				{
					apBlockList[ m_apRecoveryIdx ].spriteName = "CommonUI01_AP_Gauge_On";
				}
				else
				{
					apBlockList[ m_apRecoveryIdx ].spriteName = "CommonUI01_AP_Gauge_Off";
				}
			}
			++m_apRecoveryIdx;
			if( m_apRecoveryIdx >= apBlockList.Length )
			{
				m_apRecoveryIdx = 0;
			}

			--m_apRecoveryCnt;
			if( m_apRecoveryCnt == 0 )
			{
				IsAPRecovery = false;
			}
		}
	}

	private void SetAPRecovery( int _val )
	{
		SoundManager.SeStagingPlay( "ap_recovery03" );

		m_apRecoveryCnt = _val - m_preAP;
		// From 13 AP, blocks 0 to 2 are already green, so the first tick brings AP to 14 and turns
		// block 3 green.
		m_apRecoveryIdx = m_preAP % 10;
		IsAPRecovery = true;
	}

	public void ExitUserStatus()
	{
		// Stops a pending animation by name and halts ticking, so the AP label keeps whatever
		// value it had reached.
		StopCoroutine( "co_StartUIAnimation" );
		IsAPRecovery = false;
	}
}
