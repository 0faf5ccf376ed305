/*
 * Plays a card reveal in one of two modes: a single card (silver) or three cards (gold). A start
 * method cancels earlier tweens on this object, resets the objects for its mode and fades in the
 * barrier. After 0.6 s it runs the shared rotating-card flight together with that mode's card
 * reveal, and the gold reveal then starts the idle floating 2.4 s later. The mode's initializer
 * stores posCardInTarget, which the later flight step reads, so the initializer must run before
 * the scheduled calls. Most steps are tweens queued at the same moment, ordered only by their
 * delays.
 */
using UnityEngine;
using System.Reflection;

public class UIAnimationQuestCardIn : AnimatorBase {

	// Inspectorからセットできるように
	[SerializeField] private GameObject CardPosition0;
	[SerializeField] private GameObject CardPosition1;
	[SerializeField] private GameObject CardPosition2;
	
	/// <summary>
	/// CardSet objects carry the TweenPosition used for floating; they are zeroed on every reset,
	/// so the float swings around a zero offset.
	/// </summary>
	[SerializeField] private GameObject CardSet0;
	[SerializeField] private GameObject CardSet1;
	[SerializeField] private GameObject CardSet2;
	
	/// <summary>
	/// CardColor objects are the faces that get flipped; their UICompositeToggle is set to index 0
	/// in the silver run and index 1 for all three in the gold run.
	/// </summary>
	[SerializeField] private GameObject CardColor0;
	[SerializeField] private GameObject CardColor1;
	[SerializeField] private GameObject CardColor2;
	
	/// <summary>
	/// CardResult objects are revealed by the gold flips, turning in from -90° about Y. They are
	/// hidden for silver and shown for gold.
	/// </summary>
	[SerializeField] private GameObject CardResult0;
	[SerializeField] private GameObject CardResult1;
	[SerializeField] private GameObject CardResult2;
	
	/// <summary>
	/// CardRotate flies from (200, 140) to posCardInTarget and carries the ParticleActivation
	/// switched on during the flight and off in the resets.
	/// </summary>
	[SerializeField] private GameObject CardRotate;
	[SerializeField] private GameObject InfoText;
	[SerializeField] private GameObject Barrier;
	[SerializeField] private GameObject Effect_Radiation;
	
	/// <summary>
	/// A run activates only one of these two particle objects; FinishCardRotate deactivates both.
	/// </summary>
	[SerializeField] private ParticleSystem cardSliverParticle;
	[SerializeField] private ParticleSystem cardGoldParticle;
	

	/// <summary>
	/// End point of the CardRotate flight, written by the mode initializer. It is y 210 for silver
	/// and y -260 for gold, the same y at which each reveal places CardPosition1, so the flying
	/// card stops 80 units left of where the revealed card appears.
	/// </summary>
	[HideInInspector]
	private Vector3	posCardInTarget;
	

	// Use this for initialization
	public void Start () {
		// Full reset of all three slots when the object starts; each later run applies its own
		// mode reset on top of this.
		this.InitializeAnimation();
	}

	/// <summary>
	/// Hides slots by zero panel alpha rather than deactivating them, zeroes flip angles and float
	/// offsets, and stops the flight particles. Barrier is left active but transparent so
	/// ShowBarrier only has to fade it in.
	/// </summary>
	private void InitializeAnimation() {
		// 回転用カードの座標を初期値に戻す
		// Initialize
		this.CardColor0.transform.localEulerAngles = Vector3.zero;
		this.CardColor1.transform.localEulerAngles = Vector3.zero;
		this.CardColor2.transform.localEulerAngles = Vector3.zero;
		
		this.CardPosition0.GetComponent<UIPanel>().alpha = 0;
		this.CardPosition1.GetComponent<UIPanel>().alpha = 0;
		this.CardPosition2.GetComponent<UIPanel>().alpha = 0;
		
		// The float tween is disabled before localPosition is zeroed; otherwise a running float
		// would move CardSet away from zero again.
		this.CardSet0.GetComponent<TweenPosition>().enabled = false;
		this.CardSet1.GetComponent<TweenPosition>().enabled = false;
		this.CardSet2.GetComponent<TweenPosition>().enabled = false;

		this.CardSet0.transform.localPosition = Vector3.zero;
		this.CardSet1.transform.localPosition = Vector3.zero;
		this.CardSet2.transform.localPosition = Vector3.zero;
		
		this.InfoText.GetComponent<UIWidget>().alpha = 0;
		
		this.CardRotate.GetComponent<ParticleActivation>().PlayOneShot(false);;
		this.Effect_Radiation.SetActive(false);
		
		this.Barrier.GetComponent<UIPanel>().alpha = 0;
		this.Barrier.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Silver run. Both scheduled calls wait 0.6 s, the length of the barrier fade, so the flight
	/// and the card begin once the barrier is fully visible.
	/// </summary>
	[ContextMenu("Start Animation Silver")]
	public void StartAnimationSilver() {
		
		// CancelAll previous tweens...
		AnimatorBase.CancelAMTweens(this.gameObject);
		
		// Initialize
		InitializeAnimationSilver();
		
		ShowBarrier();

		// StartCardRotation reads posCardInTarget, which InitializeAnimationSilver has already set
		// above, so initialization has to stay before these calls.
		this.AMInvoke(this.StartCardRotation , 0.6f);
		this.AMInvoke(this.StartCardAnimationSilver , 0.6f);
		
	}
	
	
	/// <summary>
	/// Gold run: same sequence as silver, but it reveals three cards and finishes in the floating
	/// loop.
	/// </summary>
	[ContextMenu("Start Animation Gold")]
	public void StartAnimationGold() {
		
		// CancelAll previous tweens...
		AnimatorBase.CancelAMTweens(this.gameObject);
		
		// Initialize
		InitializeAnimationGold();
		
		ShowBarrier();

		this.AMInvoke(this.StartCardRotation , 0.6f);
		this.AMInvoke(this.StartCardAnimationGold , 0.6f);
		
	}
	
	/// <summary>
	/// The silver reset touches only slot 1. Slots 0 and 2 are deactivated instead of reset, so
	/// they keep whatever alpha, angles and float state a previous gold run left.
	/// </summary>
	private void InitializeAnimationSilver() {
		((Component)this.CardPosition0.GetComponent<UIPanel>()).gameObject.SetActive(false);
		((Component)this.CardPosition2.GetComponent<UIPanel>()).gameObject.SetActive(false);
		// Initialize
		this.CardColor1.GetComponent<UICompositeToggle>().SetIndexValue(0);
		this.CardColor1.transform.localEulerAngles = Vector3.zero;
		this.CardPosition1.GetComponent<UIPanel>().alpha = 0;
		this.CardSet1.GetComponent<TweenPosition>().enabled = false;
		
		this.CardSet1.transform.localPosition = Vector3.zero;
		
		this.InfoText.GetComponent<UIWidget>().alpha = 0;
		
		this.CardRotate.GetComponent<ParticleActivation>().PlayOneShot(false);;
		this.Effect_Radiation.SetActive(false);
		
		this.Barrier.GetComponent<UIPanel>().alpha = 0;
		
		// Matches the y = 210 that StartCardAnimationSilver gives CardPosition1.
		posCardInTarget	= new Vector3(-80, 210, 0);
	}


	/// <summary>
	/// The gold reset reactivates slots 0 and 2 and repeats the full per-slot reset. While
	/// deactivated, those slots kept whatever state an earlier gold run left them in.
	/// </summary>
	private void InitializeAnimationGold() {
		((Component)this.CardPosition0.GetComponent<UIPanel>()).gameObject.SetActive(true);
		((Component)this.CardPosition2.GetComponent<UIPanel>()).gameObject.SetActive(true);

		// Initialize
		this.CardColor0.GetComponent<UICompositeToggle>().SetIndexValue(1);
		this.CardColor1.GetComponent<UICompositeToggle>().SetIndexValue(1);
		this.CardColor2.GetComponent<UICompositeToggle>().SetIndexValue(1);

		this.CardColor0.transform.localEulerAngles = Vector3.zero;
		this.CardColor1.transform.localEulerAngles = Vector3.zero;
		this.CardColor2.transform.localEulerAngles = Vector3.zero;
		
		this.CardPosition0.GetComponent<UIPanel>().alpha = 0;
		this.CardPosition1.GetComponent<UIPanel>().alpha = 0;
		this.CardPosition2.GetComponent<UIPanel>().alpha = 0;
		
		this.CardSet0.GetComponent<TweenPosition>().enabled = false;
		this.CardSet1.GetComponent<TweenPosition>().enabled = false;
		this.CardSet2.GetComponent<TweenPosition>().enabled = false;
		
		this.CardSet0.transform.localPosition = Vector3.zero;
		this.CardSet1.transform.localPosition = Vector3.zero;
		this.CardSet2.transform.localPosition = Vector3.zero;
		
		this.InfoText.GetComponent<UIWidget>().alpha = 0;
		
		this.CardRotate.GetComponent<ParticleActivation>().PlayOneShot(false);;
		this.Effect_Radiation.SetActive(false);
		
		this.Barrier.GetComponent<UIPanel>().alpha = 0;
		
		// Matches the y = -260 that StartCardAnimationGold gives CardPosition1.
		posCardInTarget	= new Vector3(-80, -260, 0);
	}
	
	
	// Barrierを表示するアニメーションを開始
	private void ShowBarrier() {
			
		this.Barrier.SetActive(true);
		
		// 透過した値から色を100%にする
		float	delayTime	= 0;
		float	moveTime	= 0.6f;
		
		// The alpha property is looked up by name through reflection, so the string must match
		// UIPanel's property. The fade runs 0 → 1 over 0.6 s with no delay.
		AMTween.PropertyTo(
			Barrier.GetComponent("UIPanel"),
			AMTween.Hash
			(
				"delay",		delayTime,
				"time",			moveTime,
				"propertyinfo",	Barrier.GetComponent("UIPanel").GetType().GetProperty("alpha"),
				"from",			0,
				"to",			1,
				"easetype",		"easeInQuad"
			)
		);
	}
	
	// カードが回転しながらプレゼントボックスから出現する
	private void StartCardRotation() {
		
		// 05sec ... show movingCard (leave)
		// 033%
		
		{
			// Flight: CardRotate moves over 0.6 s from (200, 140) to posCardInTarget, for example
			// to (-80, -260) in a gold run. The start point is the same position FinishCardRotate
			// restores.
			float	delayTime	= 0;
			float	moveTime	= 0.6f;
			
			Vector3  startVal	= new Vector3(200, 140, 0);
			Vector3  targetVal	= posCardInTarget;
			
			AMTween.PropertyTo(
				CardRotate.GetComponent("Transform"),
				AMTween.Hash(
					"delay",		delayTime,
					"time",			moveTime,
					"propertyinfo",	CardRotate.GetComponent("Transform").GetType().GetProperty("localPosition"),
					"from",			startVal,
					"to",			targetVal,
					"easetype",		"easeInQuad"
				)
			);
		}
		
		// カードを回転させる
		// Start Rotation
		{
			// Particles begin 0.1 s into the flight. PlayOneShot is found by name and invoked with
			// true, the counterpart of the PlayOneShot(false) calls in the resets.
			float	delayTime	= 0.1f;
			
			AMTween.InvokeMethod(
				CardRotate.GetComponent("ParticleActivation"),
				AMTween.Hash(
					"delay",		delayTime,
					"methodinfo",
					CardRotate.GetComponent("ParticleActivation").GetType().GetMethod("PlayOneShot"),
					"parameters",	new object[] {true}
				)
			);
		}
		
		// The appearance sound is scheduled with no delay, so it starts with the flight.
		AMInvoke(this.PlaySeCardAppear , 0.0f);
	}
	
	// カードの回転の後始末
	public void FinishCardRotate() {
		// Cleanup after the flight: returns CardRotate to the flight's start point and switches
		// off its particles and both particle objects, so a later flight starts from the same
		// place.
		CardRotate.transform.localPosition	= new Vector3(200, 140, 0);
		ParticleActivation particle	= CardRotate.GetComponent<ParticleActivation>();
		particle.SetActivate(false);
		
		((Component)cardSliverParticle).gameObject.SetActive(false);
		((Component)cardGoldParticle).gameObject.SetActive(false);
	}
	
	// show Card_A (1st)
	// 43%
	private void StartCardAnimationSilver() {
		// 実際に出てくるカードを反転させる
		// Flip Card
		
		((Component)cardSliverParticle).gameObject.SetActive(true);
		((Component)cardGoldParticle).gameObject.SetActive(false);
		
		// The silver card appears at (0, 210, 0), 80 units right of the flight's end point (-80,
		// 210).
		CardPosition1.transform.localPosition	= new Vector3(0, 210, 0);
		
		
		{
			// Fade In
			{
				// Timeline from this call: fade-in from 0.5 to 0.7 s, scale pulse from 0.5 to 1.1
				// s and spin from 0.5 to 1.1 s, so the card is already spinning when it becomes
				// visible.
				float	delayTime	= 0.5f;
				float	moveTime	= 0.2f;
				
				AMTween.PropertyTo(
					CardPosition1.GetComponent("UIPanel"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("UIPanel").GetType().GetProperty("alpha"),
						"from",			0,
						"to",			1,
						"easetype",		"easeInQuad"
					)
				);
			}
		}
		{
			// Scaling
			{
				float	delayTime	= 0.5f;
				float	moveTime	= 0.3f;
				
				Vector3  startVal	= new Vector3(1, 1, 1);
				Vector3  targetVal	= new Vector3(1.4f, 1.4f, 1);
				
				AMTween.PropertyTo(
					CardPosition1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("Transform").GetType().GetProperty("localScale"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
				
				// The second half of the pulse starts at 0.5 + 0.3 = 0.8 s, exactly when the first
				// half ends, so scale runs 1 → 1.4 → 1 over 0.6 s. Both tweens write localScale,
				// so moving either delay would make them overlap on the same property.
				AMTween.PropertyTo(
					CardPosition1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime + moveTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("Transform").GetType().GetProperty("localScale"),
						"from",			targetVal,
						"to",			startVal,
						"easetype",		"easeOutQuad"
					)
				);
			}
			{
				// Card Rotate
				{
					float	delayTime	= 0.5f;
					float	moveTime	= 0.6f;
					
					// Euler Y is tweened as a Vector3 from -720 to 0, which is two full turns
					// ending face-on.
					Vector3  startVal	= new Vector3(0, -720, 0);
					Vector3  targetVal	= new Vector3(0, 0, 0);
					
					AMTween.PropertyTo(
						CardPosition1.GetComponent("Transform"),
						AMTween.Hash(
							"delay",		delayTime,
							"time",			moveTime,
							"propertyinfo",	CardPosition1.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
							"from",			startVal,
							"to",			targetVal,
							"easetype",		"easeOutQuad"
						)
					);
				}
			}
		}
		// The ready sound is scheduled at 0.5 s, together with the start of the fade-in.
		this.AMInvoke(this.PlaySeCardReady, 0.5f);
		
		// The silver run shows no result objects; the gold run activates them again.
		CardResult0.SetActive(false);
		CardResult1.SetActive(false);
		CardResult2.SetActive(false);
	}
	
	
	// show Card_A Another side (2nd)
	private void StartCardAnimationGold() {
		((Component)cardSliverParticle).gameObject.SetActive(false);
		((Component)cardGoldParticle).gameObject.SetActive(true);
		// Gold card 1 sits at y -260, the y of posCardInTarget set by InitializeAnimationGold.
		CardPosition1.transform.localPosition	= new Vector3(0, -260, 0);
		
		// All three result objects are activated here; their turn-in tweens begin at 1.7, 1.9 and
		// 2.1 s below.
		CardResult0.SetActive(true);
		CardResult1.SetActive(true);
		CardResult2.SetActive(true);
		
		{
			// Fade In
			{
				float	delayTime	= 0.5f;
				float	moveTime	= 0.2f;
				
				AMTween.PropertyTo(
					CardPosition1.GetComponent("UIPanel"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("UIPanel").GetType().GetProperty("alpha"),
						"from",			0,
						"to",			1,
						"easetype",		"easeInQuad"
					)
				);
			}

			// Scale
			{
				float	delayTime	= 0.5f;
				float	moveTime	= 0.3f;
				
				Vector3  startVal	= new Vector3(1, 1, 1);
				Vector3  targetVal	= new Vector3(1.4f, 1.4f, 1);
				
				AMTween.PropertyTo(
					CardPosition1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("Transform").GetType().GetProperty("localScale"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
				
				AMTween.PropertyTo(
					CardPosition1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime + moveTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("Transform").GetType().GetProperty("localScale"),
						"from",			targetVal,
						"to",			startVal,
						"easetype",		"easeOutQuad"
					)
				);
			}
			
			// Card1 Rotate
			{
				float	delayTime	= 0.5f;
				// 0.3 × 2 = 0.6 s, the same spin length as the silver card.
				float	moveTime	= 0.3f * 2;
				
				Vector3  startVal	= new Vector3(0, -720, 0);
				Vector3  targetVal	= new Vector3(0, 0, 0);
				
				AMTween.PropertyTo(
					CardPosition1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition1.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeOutQuad"
					)
				);
			}
		}
		
		// Card0 + Card2
		{
			// Fade In
			{
				// The side cards start 0.5 s after card 1 and finish fading and sliding at 1.3 s.
				float	delayTime	= 1;
				float	moveTime	= 0.3f;
				
				AMTween.PropertyTo(
					CardPosition0.GetComponent("UIPanel"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition0.GetComponent("UIPanel").GetType().GetProperty("alpha"),
						"from",			0,
						"to",			1,
						"easetype",		"easeInQuad"
					)
				);
				AMTween.PropertyTo(
					CardPosition2.GetComponent("UIPanel"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardPosition2.GetComponent("UIPanel").GetType().GetProperty("alpha"),
						"from",			0,
						"to",			1,
						"easetype",		"easeInQuad"
					)
				);
				
			}
			
			// Move
			{
				// CardColor0 and CardResult0 slide in from x +200 and slot 2's pair from x -200,
				// each ending at its local origin, so every face moves together with its result.
				float	delayTime	= 1;
				float	moveTime	= 0.3f;
				{
					// Card 0
					Vector3  startVal	= new Vector3(200, 0, 0);
					Vector3  targetVal	= new Vector3(0, 0, 0);
					
					AMTween.PropertyTo(
						CardColor0.GetComponent("Transform"),
						AMTween.Hash(
							"delay",		delayTime,
							"time",			moveTime,
							"propertyinfo",	CardColor0.GetComponent("Transform").GetType().GetProperty("localPosition"),
							"from",			startVal,
							"to",			targetVal,
							"easetype",		"easeInQuad"
						)
					);
				}
				{
					// Card 2
					Vector3  startVal	= new Vector3(-200, 0, 0);
					Vector3  targetVal	= new Vector3(0, 0, 0);
					
					AMTween.PropertyTo(
						CardColor2.GetComponent("Transform"),
						AMTween.Hash(
							"delay",		delayTime,
							"time",			moveTime,
							"propertyinfo",	CardColor2.GetComponent("Transform").GetType().GetProperty("localPosition"),
							"from",			startVal,
							"to",			targetVal,
							"easetype",		"easeInQuad"
						)
					);
				}
				
				{
					// Card 0 Item
					Vector3  startVal	= new Vector3(200, 0, 0);
					Vector3  targetVal	= new Vector3(0, 0, 0);
					
					AMTween.PropertyTo(
						CardResult0.GetComponent("Transform"),
						AMTween.Hash(
							"delay",		delayTime,
							"time",			moveTime,
							"propertyinfo",	CardResult0.GetComponent("Transform").GetType().GetProperty("localPosition"),
							"from",			startVal,
							"to",			targetVal,
							"easetype",		"easeInQuad"
						)
					);
				}
				{
					// Card 2 Item
					Vector3  startVal	= new Vector3(-200, 0, 0);
					Vector3  targetVal	= new Vector3(0, 0, 0);
					
					AMTween.PropertyTo(
						CardResult2.GetComponent("Transform"),
						AMTween.Hash(
							"delay",		delayTime,
							"time",			moveTime,
							"propertyinfo",	CardResult2.GetComponent("Transform").GetType().GetProperty("localPosition"),
							"from",			startVal,
							"to",			targetVal,
							"easetype",		"easeInQuad"
						)
					);
				}
			}
		}
		
		{
			// Rotate
			{
				// Flip cascade in 0.1 s steps. Each CardColor turns edge-on at 90°, then its
				// CardResult turns from -90° to 0° starting as that turn ends, so the face is
				// swapped for the result. Order: colour 0 at 1.6, result 0 at 1.7, colour 1 at
				// 1.8, result 1 at 1.9, colour 2 at 2.0, result 2 at 2.1; the last turn ends at
				// 2.2 s.
				float	delayTime	= 1.6f;
				float	moveTime	= 0.1f;
				
				Vector3  startVal	= new Vector3(0, 0, 0);
				// 450° = 360° + 90°, so card 0 makes one extra full turn within the same 0.1 s and
				// still ends edge-on like the others.
				Vector3  targetVal	= new Vector3(0, 450, 0);
				
				AMTween.PropertyTo(
					CardColor0.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardColor0.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeOutQuad"
					)
				);
			}
			{
				float	delayTime	= 1.7f;
				float	moveTime	= 0.1f;
				
				Vector3  startVal	= new Vector3(0, -90, 0);
				Vector3  targetVal	= new Vector3(0, 0, 0);
				
				AMTween.PropertyTo(
					CardResult0.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardResult0.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
			}
			{
				float	delayTime	= 1.8f;
				float	moveTime	= 0.1f;
				
				Vector3  startVal	= new Vector3(0, 0, 0);
				Vector3  targetVal	= new Vector3(0, 90, 0);
				
				AMTween.PropertyTo(
					CardColor1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardColor1.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
			}
			{
				float	delayTime	= 1.9f;
				float	moveTime	= 0.1f;
				
				Vector3  startVal	= new Vector3(0, -90, 0);
				Vector3  targetVal	= new Vector3(0, 0, 0);
				
				AMTween.PropertyTo(
					CardResult1.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardResult1.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
			}
			{
				float	delayTime	= 2f;
				float	moveTime	= 0.1f;
				
				Vector3  startVal	= new Vector3(0, 0, 0);
				Vector3  targetVal	= new Vector3(0, 90, 0);
				
				AMTween.PropertyTo(
					CardColor2.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardColor2.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
			}
			{
				float	delayTime	= 2.1f;
				float	moveTime	= 0.1f;
				
				Vector3  startVal	= new Vector3(0, -90, 0);
				Vector3  targetVal	= new Vector3(0, 0, 0);
				
				AMTween.PropertyTo(
					CardResult2.GetComponent("Transform"),
					AMTween.Hash(
						"delay",		delayTime,
						"time",			moveTime,
						"propertyinfo",	CardResult2.GetComponent("Transform").GetType().GetProperty("localEulerAngles"),
						"from",			startVal,
						"to",			targetVal,
						"easetype",		"easeInQuad"
					)
				);
				// The ready sound is scheduled with the last result turn, at 2.1 s.
				this.AMInvoke(this.PlaySeCardReady, delayTime);
			}
		}
		{
			// Info Text Fade In
			{
				// The info text fades in alongside the side cards, from 1.0 to 1.3 s.
				float	delayTime	= 1;
				float	moveTime	= 0.3f;
				{
					AMTween.PropertyTo(
						InfoText.GetComponent("UIWidget"),
						AMTween.Hash(
							"delay",		delayTime,
							"time",			moveTime,
							"propertyinfo",	InfoText.GetComponent("UIWidget").GetType().GetProperty("alpha"),
							"from",			0,
							"to",			1,
							"easetype",		"easeInQuad"
						)
					);
				}
			}
		}
		
		
		// Floating starts at 2.4 s, 0.2 s after the last flip ends at 2.2 s.
		AMInvoke(this.StartFloatingCard, 2.4f);
	}
	
	// カードを浮遊させる
	// Start Floating Card
	private void StartFloatingCard() {
		// The float swings ±5 in y around the zeroed CardSet positions. Set 1 runs from -5 to 5
		// while sets 0 and 2 run from 5 to -5, so the middle card moves opposite to its
		// neighbours.
		CardSet0.GetComponent<TweenPosition>().enabled = true;
		CardSet1.GetComponent<TweenPosition>().enabled = true;
		CardSet2.GetComponent<TweenPosition>().enabled = true;
		
		CardSet0.GetComponent<TweenPosition>().from = new Vector3(0, 5, 0);
		CardSet1.GetComponent<TweenPosition>().from = new Vector3(0, -5, 0);
		CardSet2.GetComponent<TweenPosition>().from = new Vector3(0, 5, 0);

		CardSet0.GetComponent<TweenPosition>().to = new Vector3(0, -5, 0);
		CardSet1.GetComponent<TweenPosition>().to = new Vector3(0, 5, 0);
		CardSet2.GetComponent<TweenPosition>().to = new Vector3(0, -5, 0);
	}
	
	private void PlaySeCardAppear() {
		SoundManager.SeStagingPlay("cristal_01_mana", 1, false);
	}
	
	private void PlaySeCardReady() {
		SoundManager.SeStagingPlay("gacha_card_01", 1, false);
	}
	
}
