/*
 * Shows the result screen after a gacha grants a job avatar. SetView reads master data for the won
 * avatar, its job and the gacha theme, and picks the slot whose avatar and card lists match that
 * job. It fills the icon grid, counts the avatars it reveals, and starts one of two animation
 * paths. SetView fills hitImageIndex, hitCardIndex, avatarIds, cardIds and sameJobAvatarIds, which
 * the animation coroutines and CheckIsGetInFuture then read, so SetView has to run first. Init
 * resets visibility on enable, and OnClick_BackButton runs Callback and then destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsGachaAvatarGet : UIParts
{
	public const int CHARA_AVATAR_INDEX = 5;
	public const int DEFAULT_AVATAR_COUNT = 2;
	/// <summary>
	/// Caps only the "after" type-count label. For example, a typeGetNum of 8 shows "+6", while the
	/// bonus lookup still receives 8.
	/// </summary>
	public const int MAX_BONUS = 6;

	[SerializeField]
	private GameObject	goAvator_01;
	[SerializeField]
	private GameObject	goGetAvatar;

	[SerializeField]
	private GameObject	goJobAvatarList;
	[SerializeField]
	private GameObject	goJobAvatarList_White;
	[SerializeField]
	private GameObject	goTypeGradeUp;
	[SerializeField]
	private GameObject	goBlack;

	[SerializeField]
	private AnimationTransformController	animGetAvatar;
	[SerializeField]
	private AnimationTransformController	animJobAvatarList_Container;
	[SerializeField]
	private AnimationTransformController	animJobAvatarList_Grid_Effect;
	[SerializeField]
	private List<AnimationTransformController>	animAvatarGetEffectList;

	[SerializeField]
	private UILabel		labelJobName;
	[SerializeField]
	private UILabel		labelAvatarName_02;
	[SerializeField]
	private SkeletonAnimation	skeleAvatar;

	[SerializeField]
	private List<UICompositeToggle>	toggleImageList;
	[SerializeField]
	private List<UITexture>	texImageList;
	[SerializeField]
	private List<GameObject>	goHatenaList;
	[SerializeField]
	private List<GameObject>	goEffectList;
	[SerializeField]
	private List<TweenUI>	goGlowEffectList;
	[SerializeField]
	private UILabel		labelAvatarNum;

	[SerializeField]
	private UITable	Table_JobTypeBonus;
	[SerializeField]
	private UILabel		labelUpBonusNum;
	[SerializeField]
	private UILabel		labelUpBonusNumGlow;
	[SerializeField]
	private UILabel		labelTypeNumBefore;
	[SerializeField]
	private UILabel		labelTypeNumAfter;
	[SerializeField]
	private UILabel		labelAttackNum;
	[SerializeField]
	private UILabel		labelDefenceNum;
	[SerializeField]
	private UICompositeToggle	toggleJobTypeBonus;
	[SerializeField]
	private UICompositeToggle	toggleJobType;
	[SerializeField]
	private UICompositeToggle	toggleJobTypeBG;

	[SerializeField]
	private UIGrid	gridAvatarImages;
	[SerializeField]
	private UIGrid	gridAvatarEffects;
	[SerializeField]
	private UITexture	texGetTitle;
	[SerializeField]
	private List<UISprite>	spriteGotIconList;
	[SerializeField]
	private List<ParticleActivation>	particleGotFxList;

	[SerializeField]
	private GameObject touchObject;

	[SerializeField]
	private float waitTime = 1.6f;

	//-------------------------------------------------

	[HideInInspector]
	public int	CardId;
	[HideInInspector]
	public System.Action	Callback;	//終了時に呼ばれるコールバック
	[HideInInspector]
	public int	avatarId;

	/// <summary>
	/// Index into avatarIds of the avatar won on this screen. It stays at its previous value if the
	/// avatar is not in the list, and it is shifted down when kira entries in front of it are
	/// removed.
	/// </summary>
	private int	hitImageIndex;				//新規Avatar

	/// <summary>
	/// When several hit cards carry the won avatar, the last matching index is kept.
	/// CheckIsGetInFuture looks only at hit cards after it.
	/// </summary>
	private int	hitCardIndex;				//戦闘終了時のhitCardに入っているAvatarIndex
	private List<int>	avatarIds;			//対象職のAvatarIdList
	private List<int>	cardIds;				//対象職のカードIdList
	private List<int>	kiraAvatarIds;
	private GameObject	m_objFx;
	/// <summary>
	/// Holds one entry per hit card, in hit card order, so its indexes line up with hitCard and
	/// with hitCardIndex.
	/// </summary>
	private List<int>	sameJobAvatarIds;		//同一Job戦闘終了時のhitcardに入っているBonusAvatarId

	/// <summary>
	/// Indexed by cardIds.Count - 1, so it needs at least as many entries as the largest card list
	/// shown.
	/// </summary>
	public int[]	gridWidth;

	[ContextMenu("Debug Start Animation")]
	void DebugStartAnimation()
	{
		// Runs the chara animation directly without SetView, so the index and list fields keep
		// whatever values they already hold.
		RsUtil.StartCoroutineSafe(this, StartAnimation_CharaAvatar(true));
	}

	public void OnEnable()
	{
		//アニメーター作っていないので無理やり再生 
		Init();
	}

	/// <summary>
	/// Hides every stage object and shows the black cover. The animation coroutines reveal the
	/// pieces later and remove the cover as their last step.
	/// </summary>
	public void	Init()
	{
		goAvator_01.SetActive(false);
		goGetAvatar.SetActive(false);

		goJobAvatarList.SetActive(false);
		goTypeGradeUp.SetActive(false);
		touchObject.SetActive(false);
		for(int i = 0; i < goGlowEffectList.Count; i++)
			goGlowEffectList[i].gameObject.SetActive(false);

		goBlack.gameObject.SetActive(true);
	}

	public IEnumerator	SetView()
	{
		// When this panel sits under the debug dialog, fixed ids and an empty uGachaPlay are put
		// in place so the screen can run without a real draw.
		if (transform.parent.name == "__Debug/UIDialogDebugTop") {
			avatarId = 31;
			CardId = 1;
			masterDataManager.AnimationGachaData.gachaThemeId = 93;
			masterDataManager.Instance.GachaPlay = new uGachaPlay ();
		}
		LogHelper.Log ("AvatarGacha : avatarId : " + this.avatarId);

		JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(this.avatarId);
		if (avatarData == null) {
			LogHelper.LogWarning ("JobAvatarData is null : avatarId : " + this.avatarId);
			// Leaves through the back button path so that Callback still fires and the object is
			// destroyed.
			OnClick_BackButton ();
			yield break;
		}
		LogHelper.Log ("AvatarGacha : avatarData.SpecialAvatarFlg : " + avatarData.CharaAvatarFlg);
		JobData jobData = masterDataManager.Instance.GetJobData(avatarData.JobId);
		uJobAvatarListData userJobList = masterDataManager.Instance.GetUserJobAvatarListData (avatarData.JobId);
		List<int> getAvatarIds = userJobList == null ? null : userJobList.jobAvatarIdList;

		for (int i = 0; i < goEffectList.Count; i ++) goEffectList[i].SetActive (false);

		if (labelAvatarName_02 != null) {
			labelAvatarName_02.text = string.Concat("「"	, avatarData.JobAvatarTitle	, "」獲得!!" );
		}
		if (labelJobName != null)	{
			labelJobName.text = jobData.JobName;
		}

		CardData cardData = masterDataManager.Instance.GetCardData (this.CardId);
		string TextGrayScale = cardData.KiraFlg ? "UIParts/Gacha/Gacha_Text_KiraAvatarGet" : "UIParts/Gacha/Gacha_Text_AvatarGet";
		// The title material arrives asynchronously. SetView does not wait for it, and the
		// callback sets the size once the material is loaded.
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(TextGrayScale, delegate(Material mat) {
			texGetTitle.material = mat;
			var width = cardData.KiraFlg ? mat.GetTexture("_MainTex").width : 393;	//Hack : 金カード取得時の文字以外は払い出す情報がないからハードコード
			var height = mat.GetTexture("_MainTex").height;
			texGetTitle.SetDimensions(width, height);
		});

		skeleAvatar.GetComponent<NGUIForSpine>().SetWink(true);
		// SetAvatar only starts the skeleton load on the AnimatorManager singleton and returns at
		// once.
		SetAvatar(skeleAvatar, this.avatarId);
		skeleAvatar.GetComponent<NGUIForSpine>().SetWink(true);
		int themeId = masterDataManager.AnimationGachaData.gachaThemeId;
		LogHelper.Log ("AvatarGacha : AvatarGet : masterDataManager.AnimationGachaData.gachaThemeId : " + themeId);

		GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData (themeId);

		List<int> avatarIdList1 = null;
		List<int> avatarIdList2 = null;
		List<int> avatarIdList3 = null;
		List<int> cardIdList1 = null;
		List<int> cardIdList2 = null;
		List<int> cardIdList3 = null;
		this.kiraAvatarIds = null;
		List<int> hideAvatarIds = null;
		// ガチャ種別が特別スロット職ガチャの場合、特別スロットのマスタデータを設定
		if(gachaThemeData != null && gachaThemeData.GachaCategory == GachaCategory.SpecialSlotJobGacha)
		{
			// Special slot job gachas read AvatarGachaJobMappingData and use an empty hide list.
			// Other themes read AvalonGachaJobMappingData and use its hide list. Without theme
			// data, every list stays null.
			AvatarGachaJobMappingData jobMappingData = masterDataManager.Instance.GetAvatarGachaJobMappingData(themeId);
			if(jobMappingData != null)
			{
				avatarIdList1 = jobMappingData.AvatarIdList1;
				avatarIdList2 = jobMappingData.AvatarIdList2;
				avatarIdList3 = jobMappingData.AvatarIdList3;
				cardIdList1 = jobMappingData.CardIdList1;
				cardIdList2 = jobMappingData.CardIdList2;
				cardIdList3 = jobMappingData.CardIdList3;
				this.kiraAvatarIds = jobMappingData.KiraAvatarIdList;
				hideAvatarIds = new List<int>();
			}
		} else if (gachaThemeData != null) {
			AvalonGachaJobMappingData jobMappingData = masterDataManager.Instance.GetAvalonGachaJobMappingData (themeId);
			if(jobMappingData != null)
			{
				avatarIdList1 = jobMappingData.AvatarIdList1;
				avatarIdList2 = jobMappingData.AvatarIdList2;
				avatarIdList3 = jobMappingData.AvatarIdList3;
				cardIdList1 = jobMappingData.CardIdList1;
				cardIdList2 = jobMappingData.CardIdList2;
				cardIdList3 = jobMappingData.CardIdList3;
				this.kiraAvatarIds = jobMappingData.KiraAvatarIdList;
				hideAvatarIds = jobMappingData.HideAvatarIdList;
			}
		}
		JobAvatarData jobAvatarData1 = null;
		JobAvatarData jobAvatarData2 = null;
		JobAvatarData jobAvatarData3 = null;
		// Each slot's job is taken from its first avatar. The won avatar's job then selects that
		// slot's avatar and card lists. For example, if the won avatar has job 3 and slot 2 starts
		// with a job 3 avatar, avatarIds becomes AvatarIdList2.
		if(avatarIdList1 != null && 0 < avatarIdList1.Count)
		{
			jobAvatarData1 = masterDataManager.Instance.GetJobAvatarData(avatarIdList1[0]);
		}
		if(avatarIdList2 != null && 0 < avatarIdList2.Count)
		{
			jobAvatarData2 = masterDataManager.Instance.GetJobAvatarData(avatarIdList2[0]);
		}
		if(avatarIdList3 != null && 0 < avatarIdList3.Count)
		{
			jobAvatarData3 = masterDataManager.Instance.GetJobAvatarData(avatarIdList3[0]);
		}
		if(jobAvatarData1 != null && avatarData.JobId == jobAvatarData1.JobId)
		{
			this.avatarIds = avatarIdList1;
			this.cardIds = cardIdList1;
		}
		else if(jobAvatarData2 != null && avatarData.JobId == jobAvatarData2.JobId)
		{
			this.avatarIds = avatarIdList2;
			this.cardIds = cardIdList2;
		}
		else if(jobAvatarData3 != null && avatarData.JobId == jobAvatarData3.JobId)
		{
			this.avatarIds = avatarIdList3;
			this.cardIds = cardIdList3;
		} else {
			this.avatarIds = null;
			this.cardIds = null;
		}


		if (this.avatarIds != null)
			LogHelper.Log ("AvatarGacha : AvatarGet : avatarIds.Count : " + this.avatarIds.Count);
		if (this.cardIds != null)
			LogHelper.Log ("AvatarGacha : AvatarGet : cardIds.Count : " + this.cardIds.Count);

		// Rebuilt on every call. Hit cards whose bonus avatar belongs to another job store 0, so
		// their positions are kept without matching a real id.
		sameJobAvatarIds = new List<int> ();
		if (masterDataManager.Instance.GachaPlay != null && masterDataManager.Instance.GachaPlay.hitCard != null) {
			for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitCard.Count; i++) {
				JobAvatarData sameJobAvatarData = masterDataManager.Instance.GetJobAvatarData(masterDataManager.Instance.GachaPlay.hitCard[i].BonusAvatarId);
				if (sameJobAvatarData != null && sameJobAvatarData.JobId == avatarData.JobId) {
					sameJobAvatarIds.Add (masterDataManager.Instance.GachaPlay.hitCard [i].BonusAvatarId);
				} else {
					sameJobAvatarIds.Add (0);	//非表示
				}
			}
		}

		// Every toggle is hidden first. Only the first cardIds.Count toggles are shown again
		// further down.
		for (int i = 0; i < toggleImageList.Count; i++)
			toggleImageList [i].gameObject.SetActive (false);

		if (avatarIds != null) {
			for (int i = 0; i < avatarIds.Count; i ++) {
				toggleImageList [i].SetBooleanValue (true);
				// Each slot first gets the icon loaded with id 0, and every load is awaited in
				// turn. The real icons replace these in the counting loop below.
				yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (0, delegate(Texture2D obj) {
					texImageList [i].mainTexture = obj;
				});
				if (avatarId == avatarIds [i])
					hitImageIndex = i;
			}
		}
		if (masterDataManager.Instance.GachaPlay != null && masterDataManager.Instance.GachaPlay.hitCard != null) {
			for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitCard.Count; i ++) {
				LogHelper.Log ( " ################# i : " + i + ", BonusAvatarId : " + masterDataManager.Instance.GachaPlay.hitCard[i].BonusAvatarId);
				if (avatarId == masterDataManager.Instance.GachaPlay.hitCard [i].BonusAvatarId)
					hitCardIndex = i;
			}
		}

		//キラの存在をチェックし、配置
		if (this.kiraAvatarIds != null) {
			// Entries are removed from avatarIds and cardIds inside this loop, so hitImageIndex is
			// fixed up as they go.
			this.kiraAvatarIds.RemoveAll (x => x == this.avatarId);	//この画面で新規でGetしたKiraAvatarIdはリストのインデックスを動かしていけないので削除しておく		
			if (this.kiraAvatarIds.Count > 0) {
				foreach (var kiraId in kiraAvatarIds) {
					// A kira id that is missing from avatarIds is skipped, and the scan goes on
					// with the next kira id.
					int kiraIndex = this.avatarIds == null ? -1 : this.avatarIds.FindIndex (x => x == kiraId);
					if (kiraIndex < 0)
						continue;

					// A kira entry stays when CheckIsFirstAvatar is false for it and no later hit
					// card wins it. Otherwise it is dropped from both the avatar list and the card
					// list.
					bool isFirstGet = UIScreenGachaAvatar.CheckIsFirstAvatar (avatarIds [kiraIndex]);
					LogHelper.Log ("AvatarGacha : isAquired; : " + isFirstGet);               
					bool isGetInFuture = CheckIsGetInFuture (kiraIndex);
					if (!isFirstGet && !isGetInFuture) {
						continue;
					}
					this.avatarIds.RemoveAt (kiraIndex);
					this.cardIds.RemoveAt (kiraIndex);
					// Keeps hitImageIndex pointing at the same avatar. For example, with the hit
					// at 3 and a kira entry removed at 1, the hit moves to 2.
					if (kiraIndex < hitImageIndex)
						hitImageIndex--;
				}
			}
		}


		// Shows one toggle and one particle per remaining card. Items whose avatar is in
		// hideAvatarIds are shown but are not given data.
		if (cardIds != null) {
			for (int i = 0; i < cardIds.Count; i++) {
				toggleImageList [i].gameObject.SetActive (true);
				goEffectList [i].SetActive (true);
				goEffectList [i].GetComponent<ParticleActivation> ().PlayOneShot (false);
				JobAvatarData AvatarData = masterDataManager.Instance.GetJobAvatarData (avatarIds [i]);
				//アバターが侍除く他の職の場合だったら、作成演出をスキップする
				bool skip = !AvatarData.CharaAvatarFlg;
				//GetしたAvatarかどうか＆BonusAvatarじゃないかどうか
				bool isGotCard = UIScreenGachaAvatar.CheckIsFirstAvatar(avatarIds[i]);
				// The won avatar and avatars won by later hit cards count as got, so SetData
				// receives false for them.
				if( hitImageIndex == i )
					isGotCard = true;
				if (CheckIsGetInFuture (i))
					isGotCard = true;

				UIPartsGachaAvatarItem item = toggleImageList [i].GetComponent<UIPartsGachaAvatarItem> ();
				if (item != null && !hideAvatarIds.Contains(avatarIds[i])) {
					yield return RsUtil.StartCoroutineSafe (this, item.SetData (cardIds [i], avatarIds [i], (isGotCard ? false : true), skip, false));
				}
			}
			// Both grids share the cell width so that the images and effects line up. For example,
			// four cards use gridWidth[3].
			var gridNum = cardIds.Count - 1;
			gridAvatarImages.cellWidth = gridAvatarEffects.cellWidth = this.gridWidth [gridNum];
				gridAvatarImages.repositionNow = gridAvatarEffects.repositionNow = true;
		}

		//演出回数算出(新規エフェクト、Bonus新規エフェクト、キラ回数)
		int effecNum = 0;
		int effecNumBonus = 0;
		int gachaAvatarGetNum = 0;
		if (avatarIds != null) {
			for (int i = 0; i < avatarIds.Count; i++) {
				//既存だったら隠す
				toggleImageList [i].SetBooleanValue (hideAvatarIds.Contains(avatarIds[i]));				
				bool isGotAvatar = UIScreenGachaAvatar.CheckIsFirstAvatar (avatarIds [i]);
				LogHelper.Log ("AvatarGacha : isAquired; : " + isGotAvatar);
				JobAvatarData avatarData2 = masterDataManager.Instance.GetJobAvatarData (avatarIds[i]);
				bool charaAvatarFlg = avatarData2.CharaAvatarFlg;
				bool bIsGetInFuture = CheckIsGetInFuture (i);
				// All remaining avatars also load their real icon, but keep the question mark
				// overlay turned on.
				if (!isGotAvatar && i != hitImageIndex && !bIsGetInFuture) {
					yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (avatarIds [i], delegate(Texture2D obj) {
						texImageList [i].mainTexture = obj;
					});
					goHatenaList [i].SetActive (false);
					if (charaAvatarFlg)
						effecNumBonus += 1;
					else
                        effecNum += 1;                    
				} else {
					yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (avatarIds [i], delegate(Texture2D obj) {
						texImageList [i].mainTexture = obj;
					});
					goHatenaList [i].SetActive (true);
				}
			}
		}
		// Adds 1 for the won avatar to both counts. For example, 2 regular reveals and 1 chara
		// reveal give 4.
		gachaAvatarGetNum = 1;
		gachaAvatarGetNum += (effecNum + effecNumBonus);
        LogHelper.Log("AvatarGacha : gachaAvatarGetNum; : " + effecNum);
		if (labelAvatarNum != null) {
			labelAvatarNum.text = string.Format(@"{0}", gachaAvatarGetNum.ToString ());
		}

		// 特別スロット職アバター（侍）取得の方は特別演出
		if (jobData.GetType != JobData.JOB_TYPE.SPECIAL) {
			RsUtil.StartCoroutineSafe (this, SetView_CharaAvatar (false));
		} else {
			if (avatarData.CharaAvatarFlg) {
				RsUtil.StartCoroutineSafe (this, SetView_CharaAvatar ());
			} else {
				//獲得アバターを表示させるので、作成済は＋１する
				gachaAvatarGetNum = 1;
				gachaAvatarGetNum += effecNum;
				int typeGetNum = 2 + gachaAvatarGetNum;
				if (labelTypeNumBefore != null) {
					labelTypeNumBefore.text = string.Concat ("+", (typeGetNum - 1));
				}
				if (labelTypeNumAfter != null) {
					labelTypeNumAfter.text = string.Concat ("+", (typeGetNum > MAX_BONUS ? MAX_BONUS : typeGetNum));
				}
				// The bonus table value is divided by 100 for display. For example, 250 shows as
				// "+2.5%", and the UP labels show the difference from the value at typeGetNum - 1.
				int bonusValue = masterDataManager.Instance.GetJobTypeBonusNum (typeGetNum, 1);
				float value = bonusValue / 100.0f;
				LogHelper.Log ("AvatarGacha : bonusValue : " + bonusValue);
				LogHelper.Log ("AvatarGacha : adjustRate : " + value);

				if (labelAttackNum != null) {
					labelAttackNum.text = string.Concat ("+", value, "%");
				}
				if (labelDefenceNum != null) {
					labelDefenceNum.text = string.Concat ("+", value, "%");
				}

				int bonusValuebefore = masterDataManager.Instance.GetJobTypeBonusNum (typeGetNum - 1, 1);
				float valuebefore = bonusValuebefore / 100.0f;
				LogHelper.Log ("AvatarGacha : bonusValueBefore : " + bonusValuebefore);
				LogHelper.Log ("AvatarGacha : adjustRateBefore : " + valuebefore);
				if (labelUpBonusNum != null) {
					labelUpBonusNum.text = string.Concat ((value-valuebefore), "%UP");
				}
				if (labelUpBonusNumGlow != null) {
					labelUpBonusNumGlow.text = string.Concat ((value-valuebefore), "%UP");
				}

				// The bonus, type and background toggles all share the avatar's JobAvatarType as
				// their index.
				toggleJobTypeBonus.SetIndexValue (avatarData.JobAvatarType);
				toggleJobType.SetIndexValue (avatarData.JobAvatarType);
				toggleJobTypeBG.SetIndexValue (avatarData.JobAvatarType);
				RsUtil.StartCoroutineSafe (this, StartAnimation ());
			}
		}
	}
	/// <summary>
	/// Timeline: the list slides in, then after 1 s the hit slot's effect and glow start. After
	/// another 1 s the avatar drops in and the real icon loads. After 2 s the got icon plays, after
	/// 0.2 s the icon turns gray, and touch is enabled. The black cover is removed 1 s later.
	/// </summary>
	IEnumerator		StartAnimation()	{

		// The avatar is activated at y 1000 so that it can be active while still out of view.
		goAvator_01.transform.localPosition = new Vector3 (0.0f, 1000.0f, 0.0f);
		goAvator_01.SetActive (true);

		skeleAvatar.AnimationName = "skillpose_lp";
		goJobAvatarList.SetActive (true);
		animJobAvatarList_Container.AnimationSequence ();
		goJobAvatarList.transform.localPosition = new Vector3(0f, -12f, 0.0f);

		// The grade-up panel is activated almost fully transparent.
		goTypeGradeUp.GetComponent<UIWidget>().alpha = 0.01f;
		goTypeGradeUp.SetActive (true);
		// Moves the name label's parent to x -600 before the get banner animation starts.
		labelAvatarName_02.transform.parent.transform.localPosition = new Vector3 (-600.0f, 0.0f, 0.0f);

		yield return new WaitForSeconds (1.0f);

		goEffectList [hitImageIndex].GetComponent<ParticleActivation> ().PlayOneShot (true);
		goGlowEffectList[hitImageIndex].gameObject.SetActive(true);

		yield return new WaitForSeconds (1.0f);

		goAvator_01.transform.localPosition = new Vector3 (0.0f, 220.0f, 0.0f);
		goGetAvatar.SetActive (true);
		animGetAvatar.AnimationSequence ();
			
		if (avatarIds != null) {
			yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (avatarIds [hitImageIndex], delegate(Texture2D obj) {
				texImageList [hitImageIndex].mainTexture = obj;
			});
		}
		goHatenaList [hitImageIndex].SetActive(false);

		yield return new WaitForSeconds (2.0f);

		spriteGotIconList [hitImageIndex].gameObject.SetActive (true);
		animAvatarGetEffectList [hitImageIndex].AnimationSequence ();

		yield return new WaitForSeconds (0.2f);

		texImageList[hitImageIndex].shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);

		touchObject.SetActive(true);

		yield return new WaitForSeconds (1.0f);

		goBlack.gameObject.SetActive(false);

	}



	/// <summary>
	/// Loads an effect prefab named after CharaAvatarAnimId padded to four digits, so 12 becomes
	/// "0012". It then starts StartAnimation_CharaAvatar and passes isChara through.
	/// </summary>
	IEnumerator	SetView_CharaAvatar(bool isChara = true)
	{	
		LogHelper.Log ("AvatarGacha : SetView_SpecialAvatar");
		LogHelper.Log ("AvatarGacha : avatarId : " + this.avatarId);
		LogHelper.Log ("AvatarGacha : CardId   : " + this.CardId);

		goTypeGradeUp.SetActive (false);

		goJobAvatarList.SetActive (false);

		JobAvatarData avatarData = masterDataManager.Instance.GetJobAvatarData(this.avatarId);
		bool isLoaded = false;

		string path = "Prefab/Gacha/Effect_Gacha_GetCharaAvatar_" + avatarData.CharaAvatarAnimId.ToString("0000");

		// isLoaded is set even when the prefab is null, so the wait loop below ends either way and
		// the animation still runs without the effect.
		RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject> (path, delegate(GameObject obj) {
			LogHelper.Log ("AvatarGacha : LoadAsync : x : " + obj);
			if (obj != null) {
				m_objFx = GameObject.Instantiate (obj) as GameObject;
				// Parented under the avatar so that the effect follows the avatar's position
				// changes.
				m_objFx.transform.parent = goAvator_01.transform;
			}
			isLoaded = true;
		});

		while (!isLoaded) {
			yield return null;
		}
		if (m_objFx != null) {
			// Kept inactive until StartAnimation_SkeleAvatar switches the avatar to its loop pose.
			m_objFx.SetActive (false);
			m_objFx.transform.localScale = Vector3.one;
			m_objFx.transform.localPosition = new Vector3 (0.0f, -40.0f, 0.0f);
		}
		RsUtil.StartCoroutineSafe (this, StartAnimation_CharaAvatar (isChara));
		yield break;
	}

	/// <summary>
	/// With isChara set, this mirrors StartAnimation's slot reveal. Without it, only the avatar
	/// drops in after 1 s and the coroutine waits 1.2 s. Both paths end by enabling touch and, 1 s
	/// later, removing the black cover.
	/// </summary>
	IEnumerator	StartAnimation_CharaAvatar(bool isChara)
	{
		goAvator_01.transform.localPosition = new Vector3 (0.0f, 2000.0f, 0.0f);
		goAvator_01.SetActive (true);
		skeleAvatar.AnimationName = "skillpose_lp";

		if (isChara) {
			goJobAvatarList.SetActive (true);
			animJobAvatarList_Container.AnimationSequence ();
			goJobAvatarList.transform.localPosition = new Vector3 (0f, -12f, 0.0f);
			yield return new WaitForSeconds (1.0f);

			goEffectList [hitImageIndex].GetComponent<ParticleActivation> ().PlayOneShot (true);
			goGlowEffectList [hitImageIndex].gameObject.SetActive (true);

			yield return new WaitForSeconds (1.0f);

			goAvator_01.transform.localPosition = new Vector3 (0.0f, 120.0f, 0.0f);
			goGetAvatar.SetActive (true);
			animGetAvatar.AnimationSequence ();

			RsUtil.StartCoroutineSafe (this, StartAnimation_SkeleAvatar ());

			if (avatarIds != null) {
				yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync (avatarIds [hitImageIndex], delegate(Texture2D obj) {
					texImageList [hitImageIndex].mainTexture = obj;
				});
				goHatenaList [hitImageIndex].SetActive (false);
				

				yield return new WaitForSeconds (2.0f);

				spriteGotIconList [hitImageIndex].gameObject.SetActive (true);
				animAvatarGetEffectList [hitImageIndex].AnimationSequence ();

				yield return new WaitForSeconds (0.2f);

				// The icon is switched to gray only once a texture is present.
				if (texImageList [hitImageIndex].mainTexture != null) {
					texImageList [hitImageIndex].shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale);
				}
			}
		} else {



			yield return new WaitForSeconds (1.0f);

			goAvator_01.transform.localPosition = new Vector3 (0.0f, 120.0f, 0.0f);
			goGetAvatar.SetActive (true);
			animGetAvatar.AnimationSequence ();

			RsUtil.StartCoroutineSafe (this, StartAnimation_SkeleAvatar ());
			yield return new WaitForSeconds (1.2f);
		}
		touchObject.SetActive(true);

		yield return new WaitForSeconds (1.0f);

		goBlack.gameObject.SetActive(false);

	}

	/// <summary>
	/// Plays z_gacha_02 for 1.2 s, then switches to the looping pose and fires the loaded effect,
	/// if there is one.
	/// </summary>
	IEnumerator		StartAnimation_SkeleAvatar()	{

		skeleAvatar.AnimationName = "z_gacha_02";
		yield return new WaitForSeconds (1.2f);
		skeleAvatar.AnimationName = "z_gachaget_00_lp";
		if (m_objFx != null) {
			m_objFx.SetActive (true);
			m_objFx.GetComponent<ParticleActivation> ().PlayOneShot (true);
		}
	}


	/// <summary>
	/// Returns null without starting anything when no skeleton component is given.
	/// </summary>
	private Coroutine SetAvatar(SkeletonAnimation _sklAnim, int avatarId)
	{
		if(_sklAnim == null)
		{
			return null;
		}

		return RsUtil.StartCoroutineSafe(RsSingleton<AnimatorManager>.Instance, co_SetAvatar(_sklAnim, avatarId));
	}

	/// <summary>
	/// SkeletonDataAsset objects are cached by file name through AnimatorManager, so a second use
	/// of the same skeleton skips the load.
	/// </summary>
	IEnumerator	co_SetAvatar(SkeletonAnimation	_sklAnim , int avatarId		)
	{
		SkeletonDataAsset sklData = null;
		if (_sklAnim == null)
		{
			yield break;
		}
		AvatarSkeletonData avatarSkeletonData = masterDataManager.Instance.GetAvatarSkeletonData(avatarId);
		if (avatarSkeletonData == null)
		{
			LogHelper.LogFormat("SetAvatar / AvatarSkeletonData = null, avatarId = {0}", avatarId);
			yield break;
		}

		sklData = AnimatorManager.GetCacheObject<SkeletonDataAsset>(avatarSkeletonData.Filename);
		if(sklData == null)
		{
			bool isLoaded = false;
			yield return RsSingleton<AvatarUtil>.Instance.LoadAvatarAsync(avatarId, delegate(SkeletonDataAsset x) {
				if(_sklAnim != null)
				{
					sklData = x;
					AnimatorManager.AddCacheObject(avatarSkeletonData.Filename, sklData);
					isLoaded = true;
				}
			});
			while(!isLoaded)
			{
				yield return null;
			}
		}

		if(sklData != null)
		{
			_sklAnim.skeletonDataAsset = sklData;
			// Reset applies the newly assigned skeleton data to the component.
			_sklAnim.Reset();
		}
		else
		{
			LogHelper.LogErrorFormat("SetAvatar / skeletonDataAsset = null, avatarId = {0}, FileName = {1}", avatarId, avatarSkeletonData.Filename);
		}

		// Stored materials are reset after the asset swap so that the NGUI wrapper picks up the
		// new skeleton's materials.
		_sklAnim.GetComponent<NGUIForSpine> ().ResetStoredMaterials ();
	}

	/// <summary>
	/// Reports whether a hit card after hitCardIndex grants avatarIds[index]. For example, with
	/// hitCardIndex 1, sameJobAvatarIds [0,41,31,55] and avatarIds[index] 55, the scan finds 55 at
	/// position 3 and returns true.
	/// </summary>
	private bool	CheckIsGetInFuture(int index)	{
		for ( int i = hitCardIndex + 1; i < sameJobAvatarIds.Count; i++ )	{
			if (avatarIds[index] == sameJobAvatarIds[i])
				return true;
		}
		return false;
	}

	public void OnClick_BackButton() {
		LogHelper.Log ("AvatarGacha : AvatarGet : OnClick_BackButton");
		RsUtil.StartCoroutineSafe (this, FadeOut ());
	}

	/// <summary>
	/// Callback runs before the short wait and the destroy, so the receiver reacts while this panel
	/// still exists.
	/// </summary>
	IEnumerator	FadeOut()	{
		if (Callback != null)
			Callback ();
		yield return new WaitForSeconds (0.1f);
		Destroy (gameObject);
	}
}
