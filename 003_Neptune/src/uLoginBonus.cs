/*
 * Groups login bonus payloads. uLoginBonus carries one normal and one continuous uLoginBonusData,
 * plus lists of special and campaign entries. Each uLoginBonusData holds its login count, a scene
 * name and three reward lists of uLoginBonusRewardData. Each reward row repeats the loginBonusId,
 * loginCount and groupId field names found on its parent entry.
 */
using System.Collections.Generic;

public class uLoginBonus : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public uLoginBonusData normal;
	public List<uLoginBonusData> special;
	public List<uLoginBonusData> campaign;
	public uLoginBonusData continuous;
}


public class uLoginBonusData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int loginBonusId;
	public int groupId;                                     // グループバナー管理ID
	public int loginCount;                                  // ログイン日数

	public string sceneName;

	public List<uLoginBonusRewardData>  rewardList;
	public List<uLoginBonusRewardData>  nextRewardList;     // おまけ報酬
	public List<uLoginBonusRewardData>  rewardListAll;

	public bool moneyOverFlg;                               // お金のみ上限到達フラグ
}

public class uLoginBonusRewardData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int loginBonusRewardId;
	public int loginBonusId;
	public int loginCount;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public int groupId;
	public int specialFlg;
}
