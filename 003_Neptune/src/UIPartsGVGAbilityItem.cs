/*
 * Fills one selectable ability row in the guild battle from a server item and its master data,
 * given the player's current BP, tension and money. A positive Gauge marks a skill paid in TP;
 * otherwise the row is a normal attack paid in BP. SetData writes the per-match use limit and
 * greys out the row when uses, TP or BP run short. A click passes the stored item to
 * OnSelectCallback, and the stack layout is re-run after the shown parts change.
 */
using UnityEngine;

public class UIPartsGVGAbilityItem : MonoBehaviour
{
	[SerializeField] private UIViewMaterialSummary view_materialSummary;
	[SerializeField] private UICompositeToggle Toggle_HeaderBg;
	[SerializeField] private BoxCollider collider;

	// Limit
	[Header("Bp Tp Limit")]
	[SerializeField] private UILabel Label_RemainCnt;
	[SerializeField] private UILabel Label_LimitCnt;
	[SerializeField] private UILabel Label_LimitOver;
	[SerializeField] private UICompositeToggle toggleActionType;
	[SerializeField] private UILabel Label_Bp;
	[SerializeField] private UILabel Label_Tp;

	// Money
	[Header("Money")]
	[SerializeField] private GameObject Obj_Money;
	[SerializeField] private UILabel Label_UseMoney;
	[SerializeField] private UILabel Label_OwnMoney;

	APISocketCallbackGvGAbilityItem _item;
	AbilityData _abilityData;

	// CallBack
	public System.Action<APISocketCallbackGvGAbilityItem> OnSelectCallback;
	public System.Action OnChangeBoundsCallback;


	public void SetData( APISocketCallbackGvGAbilityItem _item, int _no, int _BP, int _Tension, int _money )
	{
		this._item = _item;

		// MasterData
		_abilityData = masterDataManager.Instance.GetAbilityData( _item.abilityId );

		if( view_materialSummary )
		{
			view_materialSummary.MaterialId = _abilityData.AbilityId;
		}

		// ActionType
		if( _abilityData.Gauge > 0 )
		{
			// GVスキル
			toggleActionType.booleanValue = false;
			if( Label_Tp )
			{
				Label_Tp.text = _abilityData.Gauge.ToString();
			}
		}
		else
		{
			// 通常攻撃
			toggleActionType.booleanValue = true;
			if( Label_Bp )
			{
				Label_Bp.text = _abilityData.Cost.ToString();
			}

		}


		// Limit
		if( Label_RemainCnt )
		{
			if( _item.maxExecuteNum <= 0 )
			{
				Label_LimitCnt.text = "なし";
			}
			else
			{
				Label_LimitCnt.text = string.Format( "1試合{0}回", _item.maxExecuteNum );
			}
		}

		// Each flag is false when its limit does not apply: a maxExecuteNum of 0 or less means
		// unlimited uses, and a Gauge or Cost of 0 needs no TP or BP. Example: maxExecuteNum 3
		// with executeNum 3 gives cantCount true.
		bool cantCount = _item.maxExecuteNum > 0 && _item.executeNum >= _item.maxExecuteNum;
		bool cantTp = _abilityData.Gauge > 0 && _Tension < _abilityData.Gauge;
		bool cantBp = _abilityData.Cost > 0 && _BP < _abilityData.Cost;

		// Limit Over
		if( cantCount || cantTp || cantBp )
		{
			// 使用不可
			this.collider.enabled = false;
			this.Toggle_HeaderBg.booleanValue = false;

			this.Label_LimitOver.gameObject.SetActive( true );
			this.Label_RemainCnt.gameObject.SetActive( false );

			if( Label_LimitOver )
			{
				// The reasons are checked in the order use count, TP, BP, so only the first one
				// that applies is shown.
				if( cantCount )
				{
					Label_LimitOver.text = "使用不可";
				}
				else
				{
					if( cantTp )
					{
						Label_LimitOver.text = "TP不足";
					}
					else
					{
						Label_LimitOver.text = "BP不足";
						// When BP is the only shortage, the collider is turned back on, so the
						// greyed row still receives clicks.
						this.collider.enabled = true;
					}
				}
			}
		}
		else
		{
			// 使用可能
			this.collider.enabled = true;
			this.Toggle_HeaderBg.booleanValue = true;

			this.Label_LimitOver.gameObject.SetActive( false );
			if( _item.maxExecuteNum > 0 )
			{
				this.Label_RemainCnt.gameObject.SetActive( true );
				// Shows the remaining uses; for example, maxExecuteNum 3 and executeNum 1 gives
				// あと2回.
				Label_RemainCnt.text = string.Format( "あと{0}回", _item.maxExecuteNum - _item.executeNum );
			}
			else
			{
				this.Label_RemainCnt.gameObject.SetActive( false );
			}
		}

		// Money
		if( _item.money > 0 )
		{
			Obj_Money.SetActive( true );
			// The "#,0" format groups thousands, so 12345 is shown as 12,345.
			Label_UseMoney.text = _item.money.ToString( "#,0" );
			Label_OwnMoney.text = _money.ToString( "#,0" );
		}
		else
		{
			Obj_Money.SetActive( false );
		}



		// SetData時にスタックパネルの要素も切り替えるので更新します
		UILayoutOrder.AdjustLayout( gameObject );
	}


	#region Delegate Button
	void OnClick_SelectButton()
	{
		if( OnSelectCallback != null )
		{
			OnSelectCallback( _item );
		}
	}
	#endregion
}
