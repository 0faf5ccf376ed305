/*
 * Shows one quest stage's completion reward. Setting StageListData looks up the stage's reward and
 * stage master data by stageId, then ApplyParam fills in the reward name, the stage name, the icon
 * and the badge and background state.
 */
using UnityEngine;


public class UIViewQuestStageRewardSummary : MonoBehaviour {

	//----------------------------------------------------------------------
	// 変数
	//----------------------------------------------------------------------

	[SerializeField] public UITexture textureIcon;
	[SerializeField] public UISprite spriteCompStageBadge;
	[SerializeField] public UILabel labelStageName;
	[SerializeField] public UILabel labelStageRewardName;

	[SerializeField] public UICompactToggle toggleBg;



	private uQuestStageListData stageListData;

	private QuestStageCompleteRewardData stageCompleteRewardData;
	//見た目用参照
	private QuestStageData stageData;


	//----------------------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------------------

	public uQuestStageListData StageListData { 
		set {
			stageListData = value;
			//ここで報酬を設定
			StageCompleteRewardData =  masterDataManager.Instance.GetQuestStageCompleteRewardData(stageListData.stageId);
			StageData = masterDataManager.Instance.GetQuestStageData(stageListData.stageId);
			ApplyParam();
		} 
		get {
			return stageListData;
		} 
	}

	public QuestStageCompleteRewardData StageCompleteRewardData { 
		set {
			stageCompleteRewardData = value;
		} 
		get {
			return stageCompleteRewardData;
		} 
	}

	public QuestStageData StageData { 
		set {
			stageData = value;
		} 
		get {
			return stageData;
		} 
	}

	//----------------------------------------------------------------------
	// メソッド
	//----------------------------------------------------------------------	

	void ApplyParam() {        

		string _stageRewardName = string.Empty;
		string _stageName = string.Empty;

		if (StageListData != null) {


			// The name is the reward name, then "×", then the count. For example, an AssetNum of 3
			// with the reward name Gem gives "Gem×3".
			_stageRewardName = AssetSupport.GetRewardName(StageCompleteRewardData.AssetCategoryId,StageCompleteRewardData.AssetValue)+ "×" + StageCompleteRewardData.AssetNum.ToString ();
			_stageName = StageData.Name;



		}

		if ( textureIcon ) {

			// The icon load reads StageCompleteRewardData outside the null check above, so the
			// reward data must be present whenever textureIcon is set. The load is keyed by
			// textureIcon.
			AssetSupport.LoadAsync(
				textureIcon,//key
				StageCompleteRewardData.AssetCategoryId,
				StageCompleteRewardData.AssetValue,
				(Texture2D x) => {
					textureIcon.mainTexture = x;
				},
				null,
				null,
				0,
				true
			);

		}

		// The badge is only turned on here and never turned off. A cleared stage deactivates the
		// background toggle, and any other status activates it.
		if (StageListData != null && StageListData.stageStatus == uQuestStageListData.eStageStatus.Clear) {
			if ( spriteCompStageBadge ) {
				spriteCompStageBadge.gameObject.SetActive ( true );
			}

			if ( toggleBg ) {
				toggleBg.Deactive(true, true);
			}
		} else {
			if ( toggleBg ) {
				toggleBg.Active(true, true);
			}
		}

		// Empty strings leave the labels' current text unchanged.
		if ( labelStageName && _stageName != string.Empty) {
			labelStageName.text  = _stageName;
		}		
		if ( labelStageRewardName && _stageRewardName != string.Empty) {
			labelStageRewardName.text  = _stageRewardName;
		}
	}

}
