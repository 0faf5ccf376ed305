/*
 * Displays an ability's details: name, description, cost, tension gauge, use limit, target range,
 * type, mode bits, icons, badges and lineage. Setting MaterialId stores the id and calls
 * ApplyParam. ApplyParam first builds each text into a local that defaults to empty, then writes
 * every widget that is assigned. Awake calls ClearParam, so the panel starts in the empty state
 * with id 0. Ids of 0 or less mean no ability: cToggleIsEmpty turns on and the texts are blanked.
 * Icons and materials load asynchronously and are applied in callbacks. Badge lists are filled by
 * matching ability text bit flags against the ability's SearchGroup1, and GetIndexValueToggle
 * picks each badge's toggle index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewMaterialSummary : MonoBehaviour {
    public enum TOGGLE_LIST_COLOR 
    {
        RED = 0,
        ORANGE = 1,
        BLUE = 2,
        YELLOW = 3,
        PURPLE = 4,
        GREEN = 5,
        DBLUE = 6,
    }

	[SerializeField] private UICompositeToggle cToggleIsEmpty = null;		//どれにも当てはまらないもののトグル
	[SerializeField] private UITexture Icon_Material = null;
	[SerializeField] private UITexture Org_Material = null;
	[SerializeField] private UITexture Image_Material = null;
	[SerializeField] private UITexture Icon_Material_Master = null;
	[SerializeField] private UITexture Icon_Material_Extra = null;
	[SerializeField] private UILabel Label_MaterialName = null;
	[SerializeField] private UILabel Label_MaterialDescription = null;
	[SerializeField] private UILabel Label_MaterialTypeName = null;
	[SerializeField] private UILabel Label_UseCost = null;
	[SerializeField] private UILabel Label_UseLv = null;
	[SerializeField] private UILabel Label_UseJobAndLv = null;
	[SerializeField] private UILabel Label_UseTenshion = null;
	[SerializeField] private UILabel Label_UseTenshionAndText = null;
	[SerializeField] private UILabel Label_Limit = null;
	[SerializeField] private UILabel Label_LimitAndText = null;
	[SerializeField] private UILabel Label_LimitAnd1Play = null;
	[SerializeField] private UILabel Label_LimitAnd1PlaySub = null;
	[SerializeField] private UILabel Label_Range = null;
	[SerializeField] private UILabel Label_RangeAndText = null;
	[SerializeField] private TMPro.TextMeshPro Tm_Range = null;
	[SerializeField] private UILabel Label_Lineage = null;
	[SerializeField] private UILabel Label_AbilityType = null;
	[SerializeField] private TMPro.TextMeshPro Tm_AbilityType = null;
	[SerializeField] private UIToggleGroup Toggle_ModeTypeBitMask = null;
	[SerializeField] private UIGrid Grid_AbilityBadge = null;
	[SerializeField] private UITable Table_AbilityBadge = null;
	[SerializeField] private UICompositeToggle cToggleIsAction = null;		//物理アビリティトグル
	[SerializeField] private UICompositeToggle cToggleIsTp = null;			//TP有りアビリティトグル
	[SerializeField] private UICompositeToggle cToggleIsActionEmpty = null;	//どれにも当てはまらないもののトグル
	/// <summary>
	/// Both flags are read only inside ApplyParam. Changing them takes effect only at the next
	/// MaterialId assignment.
	/// </summary>
	public bool isGrayScale = false;
	public bool isNoGet = false;

	private int _id = 0;
	/// <summary>
	/// This reads the label's current text, so Label_MaterialName must be assigned.
	/// </summary>
	public string MaterialName
	{
		get { return Label_MaterialName.text; }
	}
	public int MaterialId
	{
		// Unlike the setters in the sibling views, this redraws on every assignment, even when the
		// same id is assigned.
		set{ _id = value;  ApplyParam(); }
		get{ return _id; }
	}
    private AbilityData MasterMaterialData = null;
	// マスターデータがあればそのアビリティのIDを返す、無ければ-1を返す
	public int JobMaterialId
	{
		get	{ return (MasterMaterialData == null) ? (-1) : (MasterMaterialData.AbilityId); }
	}

	/// <summary>
	/// While SelectType is 0, ApplyParam leaves cToggleIsActionEmpty untouched.
	/// </summary>
	public AbilityData.eType SelectType = 0;

	private void Awake() {
		ClearParam();
	}

	private void ApplyParam()
	{
		// Empty defaults mean that when no ability data is found, every text widget below is
		// blanked.
		string MaterialName = string.Empty;
		string Description = string.Empty;
		string MaterialTypeName = string.Empty;
		string UseCost = string.Empty;
		string UseTenshion = string.Empty;
		string MaterialLv = string.Empty;
		string Limit = string.Empty;
		string Range = string.Empty;
		string AbilityType = string.Empty;
		int ModeTypeBit = 0;
        Texture2D texIcon = null;
				bool isTenshion = false;

				LogHelper.Log ("=======Apply paramの処理");

		// Only positive ids are looked up. If the lookup yields null, the texts stay empty just as
		// for id 0.
		if (_id > 0) {
			MasterMaterialData = masterDataManager.Instance.GetAbilityData (_id);
			if (cToggleIsEmpty != null) {
				cToggleIsEmpty.booleanValue = false;
			}
		} else {
			MasterMaterialData = null;
			if (cToggleIsEmpty != null) {
				cToggleIsEmpty.booleanValue = true;
			}
		}

				if (MasterMaterialData != null) {
			MaterialName = MasterMaterialData.AbilityTitle;
			Description = MasterMaterialData.AbilityDetail;
			// Action types get one name. Every other type falls to the second.
			MaterialTypeName = MasterMaterialData.AbilityType == AbilityData.eType.Action ? "アクション" : "サポート";
			UseTenshion = "" + MasterMaterialData.Gauge;
			UseCost = "" + MasterMaterialData.Cost;
						// isTenshion is set only when the ability uses no gauge. For example,
						// Gauge 2 gives false and Gauge 0 gives true. With no data it stays false.
						if( MasterMaterialData.Gauge > 0 ){ isTenshion = false; } else { isTenshion = true; }
			MaterialLv = MasterMaterialData.MaterialJobLevel.ToString();
			// An ExecuteNum of 0 gives the "none" text. Any other count is shown with a suffix, so
			// 3 becomes "3回".
			Limit = (MasterMaterialData.ExecuteNum == 0) ? ("無し") : (MasterMaterialData.ExecuteNum + "回");
			// A target not listed here leaves Range empty.
			switch(MasterMaterialData.Target)
			{
			case AbilityData.eTarget.Self:
				Range = "自分";
				break;
			case AbilityData.eTarget.AllySingle:
				Range = "味方単体";
				break;
			case AbilityData.eTarget.EnemySingle:
				Range = "相手単体";
				break;
			case AbilityData.eTarget.AllyRandom:
				Range = "味方複数";
				break;
			case AbilityData.eTarget.EnemyRandom:
				Range = "相手複数";
				break;
			}
			switch(MasterMaterialData.AbilityType)
			{
			case AbilityData.eType.Action:
				AbilityType = "物理";
				break;
			case AbilityData.eType.Support:
				AbilityType = "魔法";
				break;
			}
			ModeTypeBit = MasterMaterialData.ModeTypeBit;
		}

		// These toggles are set only when ability data exists. Otherwise they keep their previous
		// state.
		if( cToggleIsAction && MasterMaterialData != null )	{ cToggleIsAction.booleanValue = (MasterMaterialData.AbilityType == AbilityData.eType.Action) ? (true) : (false); }
		if( cToggleIsTp && MasterMaterialData != null )		{ cToggleIsTp.booleanValue = (MasterMaterialData.Gauge > 0) ? (true) : (false); }
		if( cToggleIsActionEmpty != null && SelectType != 0 )	{ LogHelper.Log("dev_log @@@@@ SelectType : " + SelectType); cToggleIsActionEmpty.booleanValue = (SelectType == AbilityData.eType.Action) ? (true) : (false); }

		if (Label_MaterialName != null)
			Label_MaterialName.text = MaterialName;
		if (Label_MaterialDescription != null)
			Label_MaterialDescription.text = Description;
		if (Label_MaterialTypeName != null)
			Label_MaterialTypeName.text = MaterialTypeName;
				// When the ability uses the gauge, both tension labels show the gauge value.
				// Otherwise, if there is no cost label, the cost goes into the tension label
				// instead. For example, Gauge 0 and Cost 5 with Label_UseCost unassigned shows
				// "5". Label_UseTenshionAndText is not written in the else branch and keeps its
				// earlier text.
				if (!isTenshion) {
			if (Label_UseTenshion != null)
				Label_UseTenshion.text = UseTenshion;
			if (Label_UseTenshionAndText != null) {
				Label_UseTenshionAndText.color = Color.white;
				Label_UseTenshionAndText.text = "消費テンション [ff7f00]●[-]  ×" + UseTenshion;
			}
		} else {
			if (Label_UseCost == null  && Label_UseTenshion != null) {
				Label_UseTenshion.text = UseCost;
			} else if (Label_UseTenshion != null) {
				Label_UseTenshion.text = UseTenshion;
			}
		}
		if (Label_UseCost != null)
			Label_UseCost.text = UseCost;
		if (Label_UseLv != null)
			Label_UseLv.text = MaterialLv;
		if (Label_UseJobAndLv != null)
			Label_UseJobAndLv.text = "JLv." + MaterialLv;
		if (Label_Limit != null)
			Label_Limit.text = Limit;
		if (Label_LimitAndText != null)
			Label_LimitAndText.text = "制限 " + Limit;
		// Only an ability with ExecuteNum 0 shows the limit text alone. Other counts, and the
		// no-data case, get the per-match prefix, so ExecuteNum 2 gives "1試合2回".
		if (MasterMaterialData != null && MasterMaterialData.ExecuteNum == 0) {
			if (Label_LimitAnd1Play != null)
				Label_LimitAnd1Play.text = Limit;
			if (Label_LimitAnd1PlaySub != null)
				Label_LimitAnd1PlaySub.text = Limit;
		} else {
			if (Label_LimitAnd1Play != null)
				Label_LimitAnd1Play.text = "1試合" + Limit;
			if (Label_LimitAnd1PlaySub != null)
				Label_LimitAnd1PlaySub.text = "1試合" + Limit;
		}
		if (Label_Range != null)
			Label_Range.text = Range;
		if (Label_RangeAndText != null)
			Label_RangeAndText.text = "範囲 " + Range;
		if (Tm_Range != null)
			Tm_Range.text = Range;
		if (Label_AbilityType != null)
			Label_AbilityType.text = AbilityType;
		if (Tm_AbilityType != null)
			Tm_AbilityType.text = AbilityType;

		// Each load is issued again on every ApplyParam call, and its callback sets the texture
		// when the load finishes. With id 0 nothing is loaded and the previous texture stays.
		if (_id > 0 && Icon_Material != null) {
						LogHelper.Log ("=======icon setの処理 : " + _id);
						RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync (_id, (Texture2D x) => {Icon_Material.mainTexture=x;});
				} 
		if (_id > 0 && Org_Material != null) {
			LogHelper.Log ("=======icon setの処理 : " + _id);
			RsSingleton<RsAssetManager>.Instance.LoadAbilityOrgImageAsync (_id, (Texture2D x) => {Org_Material.mainTexture=x;});
		} 

				if (_id > 0 && Image_Material != null) {
						RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync (_id, (Material x) => {Image_Material.material=x;});
				}

				// The gray shader is only ever applied here, never removed, so the icon stays gray
				// once set.
				if (isGrayScale && Icon_Material != null) {
						Icon_Material.shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale); 
				}

				if (isGrayScale && Org_Material != null) {
						Org_Material.shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale); 
				}

				// Fixed icon keys are loaded, and the gray shader is applied inside the callback
				// after the texture arrives.
				if (isNoGet && Icon_Material_Master != null) {
						RsSingleton<RsAssetManager>.Instance.LoadJobMasterIconAsync ("ability_master", (Texture2D x) => {Icon_Material_Master.mainTexture=x;Icon_Material_Master.shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale);});
				}

				if (isNoGet && Icon_Material_Extra != null) {
						RsSingleton<RsAssetManager>.Instance.LoadJobMasterIconAsync ("ability_extra", (Texture2D x) => {Icon_Material_Extra.mainTexture=x;Icon_Material_Extra.shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale);});
				}

		// The mode bit mask drives the toggle group. A UIGrid on the same object is repositioned
		// so its layout follows the new toggle states.
		if (Toggle_ModeTypeBitMask != null) {
			Toggle_ModeTypeBitMask.bitMaskValue = ModeTypeBit;
			UIGrid grid = Toggle_ModeTypeBitMask.gameObject.GetComponent<UIGrid>();
			if(grid != null){
				grid.Reposition();
			}
		}
				// The ability data is fetched again here for the badge and lineage sections below.
				AbilityData tmpAbilityData = null;
				if (_id > 0) {
			LogHelper.Log (">>>>>>>>> check : " + _id);
						tmpAbilityData = masterDataManager.Instance.GetAbilityData (_id);
				}

		// hideInactive is turned off while all badges are deactivated. It is turned back on and
		// the grid repositioned only inside the loop, so an empty text list leaves hideInactive
		// false and skips the reposition.
		if (Grid_AbilityBadge != null) {
			Grid_AbilityBadge.hideInactive = false;
			List<Transform> badgeList = Grid_AbilityBadge.GetChildList ();
			foreach (Transform t in badgeList) {
				t.gameObject.SetActive (false);
			}
			if (tmpAbilityData != null) {
				// Action abilities use text list 1. All other types use list 2.
				int type = tmpAbilityData.AbilityType == AbilityData.eType.Action ? 1 : 2;
				List<AbilityTextData> indexInfoList = masterDataManager.Instance.GetAbilityTextDataList (type);
				int appendNum = 0;
				for (int i = 0; i < indexInfoList.Count; i++) {
					// A text entry matches when its flag bit is set in SearchGroup1. For example,
					// AbilityNum 4 with SearchGroup1 6 gives 4 & 6 = 4, which is nonzero, so a
					// badge is shown.
					if ((indexInfoList [i].AbilityNum & tmpAbilityData.SearchGroup1) != 0) {
						// Matches beyond the number of badge slots are dropped.
						if(appendNum < badgeList.Count)
						{
							// With isNoGet, a badge is just a child label named "Label_Name".
							// Otherwise it must be a composite toggle. A continue leaves appendNum
							// unchanged, so the next match retries the same slot.
							if(isNoGet)
							{
								UILabel labelName = badgeList[appendNum].transform.FindChild ("Label_Name").GetComponent<UILabel>();
								if(labelName == null ){ continue; }
								badgeList[appendNum].gameObject.SetActive(true);
								labelName.text = indexInfoList[i].AbilityText;
								appendNum++;
							}
							else{
								UICompositeToggle cToggle = badgeList[appendNum].gameObject.GetComponent<UICompositeToggle>();
								if(cToggle == null) { continue; }
								UILabel labelName = cToggle.transform.FindChild ("Label_Name").GetComponent<UILabel>();
								if(labelName == null ){ continue; }
								cToggle.gameObject.SetActive(true);
								// The toggle index is chosen from the ability type and the matched
								// flag value through GetIndexValueToggle.
								cToggle.indexValue = GetIndexValueToggle(tmpAbilityData.AbilityType, indexInfoList[i].AbilityNum);
								labelName.text = indexInfoList[i].AbilityText;
								appendNum++;
							}
						}
					}
					Grid_AbilityBadge.hideInactive = true;
					Grid_AbilityBadge.Reposition();
				}
			}
		}

		// This repeats the grid logic for a table, but always uses composite toggles and a child
		// label named "Label_text".
		if (Table_AbilityBadge != null) {
			Table_AbilityBadge.hideInactive = false;
			List<Transform> badgeList = Table_AbilityBadge.GetChildList ();
			foreach (Transform t in badgeList) {
				t.gameObject.SetActive (false);
			}
			if (tmpAbilityData != null) {
				int type = tmpAbilityData.AbilityType == AbilityData.eType.Action ? 1 : 2;
				List<AbilityTextData> indexInfoList = masterDataManager.Instance.GetAbilityTextDataList (type);
				int appendNum = 0;
				for (int i = 0; i < indexInfoList.Count; i++) {
					if ((indexInfoList [i].AbilityNum & tmpAbilityData.SearchGroup1) != 0) {
						if(appendNum < badgeList.Count)
						{
							UICompositeToggle cToggle = badgeList[appendNum].gameObject.GetComponent<UICompositeToggle>();
							if(cToggle == null) { continue; }
							UILabel labelName = cToggle.transform.FindChild ("Label_text").GetComponent<UILabel>();
							if(labelName == null ){ continue; }
							cToggle.gameObject.SetActive(true);
							cToggle.indexValue = GetIndexValueToggle(tmpAbilityData.AbilityType, indexInfoList[i].AbilityNum);
							labelName.text = indexInfoList[i].AbilityText;
							appendNum++;
						}
					}
					Table_AbilityBadge.hideInactive = true;
					Table_AbilityBadge.Reposition();
				}
			}
		}

		// The lineage text comes from text list 0, keyed by SearchGroup2. If that lookup yields
		// null, the label keeps its previous text.
		if (Label_Lineage != null) {
			if (tmpAbilityData != null) {
				AbilityTextData indexInfo = masterDataManager.Instance.GetAbilityTextData (0, tmpAbilityData.SearchGroup2);
				if (indexInfo != null) {
					Label_Lineage.text = indexInfo.AbilityText;
				}
			} else {
				Label_Lineage.text = string.Empty;
			}
		}
    }
    /// <summary>
    /// Maps a single flag value to a badge toggle index, with 2 for any value not listed. Action
    /// and non-action abilities use different tables. For example, 8 gives 1 for Action and 2
    /// otherwise, and Action values 64, 128 and 256 all give 3.
    /// </summary>
    private int GetIndexValueToggle(AbilityData.eType Type, int IndexValue)
    {
		int index = 2;
		if (Type == AbilityData.eType.Action) {
			//物理
			switch (IndexValue) {
			case 1:
				index = 0;
				break;
			case 2:
				index = 6;
				break;
			case 4:
				index = 4;
				break;
			case 8:
				index = 1;
				break;
			case 16:
				index = 2;
				break;
			case 32:
				index = 5;
				break;
			case 64:
				index = 3;
				break;
			case 128:
				index = 3;
				break;
			case 256:
				index = 3;
				break;
			case 512:
				index = 2;
				break;
			}
		} else {
			switch (IndexValue) {
			case 1:
				index = 0;
				break;
			case 2:
				index = 6;
				break;
			case 4:
				index = 1;
				break;
			case 8:
				index = 2;
				break;
			case 16:
				index = 5;
				break;
			case 32:
				index = 4;
				break;
			case 64:
				index = 0;
				break;
			}
		}
		return index;
    }
    
	/// <summary>
	/// This writes the field directly instead of using the MaterialId setter, but it redraws in the
	/// same way.
	/// </summary>
	private void ClearParam()
	{
		_id = 0;
		ApplyParam();
	}
}
