/*
 * Shows a user's name, their crystal total, and the crystal total plus an added amount. The
 * setters only mark the view changed, and CoApplyParam writes the labels, first taking the name
 * and crystals from the master player info when isMasterData is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マイページや各々プロフィール等に表示予定のシンプルなユーザー情報View.
/// </summary>
public class UIViewUserSimple : UIView
{
	#region VARIABLE
	/// <summary>ユーザー名.</summary>
	[SerializeField]	public UILabel labelUserName;
	/// <summary>クリスタル総数.</summary>
	[SerializeField]	public UILabel labelCrystalNum;
	[SerializeField]	public UILabel labelAddCrystalNum;
	[SerializeField]	public bool isMasterData = false;

	private string _userName;
	private int _crystalNum;
	[SerializeField] private int _addCrystalNum;
	#endregion


	#region PROPERTY
	public string userName{
		get{ return this._userName; }
		set{ this._userName = value; this.isChanged = true; }
	}
	
	public int crystalNum{
		get{ return this._crystalNum; }
		set{ this._crystalNum = value; this.isChanged = true; }
	}

	public int addCrystalNum {
		get { return this._addCrystalNum; }
		set { this._addCrystalNum = value; this.isChanged = true; }
	}
	#endregion
	
		
	protected override IEnumerator CoApplyParam(){
		// The fields are overwritten directly here, without going through the setters; if there is
		// no player info, the last set values stay.
		if(this.isMasterData){
			uUserStatusData status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;
			if(status != null){
				this._userName = status.nickname;
				this._crystalNum = status.crystal;
			}
		}
		
		if(this.labelUserName){
			this.labelUserName.text = this._userName;
		}
		if(this.labelCrystalNum){
			this.labelCrystalNum.text = NumberDisp.Instance.ConvNum(this._crystalNum, 4, false, false);
		}
		if (this.labelAddCrystalNum) {
			// Negative sums are clamped to zero and thousands are grouped: 1500 + 200 shows 1,700,
			// and 500 + (-800) shows 0.
			this.labelAddCrystalNum.text = Mathf.Max( 0, this._crystalNum + this.addCrystalNum ).ToString("#,0");
		}
			
		yield break;
	}
}
