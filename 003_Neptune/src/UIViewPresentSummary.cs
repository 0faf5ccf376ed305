/*
 * Shows one entry of a present list: its icon, name, count, message, deadline, creation time,
 * claim-button state and an alternating row background. Assigning PresentData (only when the
 * reference changes) or Index (always) reruns ApplyParam, which reads the current uPrizeListData.
 * PresentData must therefore be set before Index, and isSpecial must be set before either, since
 * it is read only during those runs.
 */
using UnityEngine;
using System;

public class UIViewPresentSummary : MonoBehaviour
{
    /// <summary>
    /// アイテムアイコンのテクスチャ
    /// </summary>
    [SerializeField]
    protected UITexture textureItemIcon;

    /// <summary>
    /// アイテム名
    /// </summary>
    [SerializeField]
    protected UILabel labelItemName;
    /// <summary>
    /// 3DアイテムName
    /// </summary>
    [SerializeField]
    protected TMPro.TextMeshPro tmItemName;
    /// <summary>
    /// アイテム個数
    /// </summary>
    [SerializeField]
    protected UILabel labelItemNumber;

    /// <summary>
    /// メッセージ
    /// </summary>
    [SerializeField]
    protected UILabel labelMessage;

    /// <summary>
    /// 受け取り期限
    /// </summary>
    [SerializeField]
    protected UILabel labelTime;

    [SerializeField]
    protected UILabel labelCreateTime;

    /// <summary>
    /// 受取ボタン
    /// </summary>
    [SerializeField]
    protected UIToggleGroup toggleBtn;
    /// <summary>
    /// This field persists between ApplyParam calls but is updated only when receiveStatus is 0.
    /// For other statuses the toggle shows the previous value, which starts as CAN_GET.
    /// </summary>
    private BtnType btnType;

    [SerializeField] private GameObject Bg1;
    [SerializeField] private GameObject Bg2;

    private int _id;
    public int PresentId
    {
        get { return this._id; }
        set
        {
            if (this._id != value)
            { 
                this._id = value;
            }
        }
    }

    private uPrizeListData _presentData;
    public uPrizeListData PresentData
    {
        get { return this._presentData; }
        set
        {
            // The check compares references, so reassigning the same object skips the redraw even
            // if its fields changed.
            if (this._presentData != value)
            {
                this._presentData = value;
                ApplyParam();
            }
        }
    }

    private int _index;
    public int Index
    {
        set
        {
            this._index = value;
            ApplyParam();
        }
    }

    public bool isSpecial = false;

    protected void Start()
    {
    }

    protected void Update()
    {

    }

    private void ApplyParam()
    {
		LogHelper.Log( "UIViewPresentSummary ApplyParam" );

        if(toggleBtn)
        {
            // A claimable present becomes OVER instead of CAN_GET when isAssetNumLimitOver is 1.
            if(_presentData.receiveStatus == 0)
            {
                btnType = BtnType.CAN_GET;
                if (_presentData.isAssetNumLimitOver == 1)
                {
                    btnType = BtnType.OVER;
                }
            }

            toggleBtn.SetIndexValue((int)btnType);
        }

        if (textureItemIcon)
        {
			PresentData.GetRewardTexture( textureItemIcon, ( Texture2D x ) =>
				{
					textureItemIcon.mainTexture = x;
				} );
        }
        // Ordinary rows append the amount to the name, so "Potion" with AssetNum 3 shows "Potion
        // x3"; special rows show the name alone.
        if(!isSpecial)
        {
            if (labelItemName)
            {
                labelItemName.text = PresentData.GetRewardName() + " x" + PresentData.AssetNum;
            }
        }
        else
        {
            if (labelItemName)
            {
                labelItemName.text = PresentData.GetRewardName();
            }
        }

        if (labelItemNumber)
        {
            labelItemNumber.text = PresentData.AssetNum.ToString();
        }

        if (labelMessage)
        {
            labelMessage.text = PresentData.message;
        }

        if (labelTime)
        {
            // Only an exactly empty string clears the label. Any other value goes to
            // DateTime.Parse, which throws on text it cannot read.
            if(PresentData.receiveLimitTime != string.Empty)
            {
                System.DateTime receiveLimitTime = System.DateTime.Parse( PresentData.receiveLimitTime );
                System.DateTime userTime = System.DateTime.Parse( masterDataManager.Instance.UserTime.dateTime );
                // A deadline one or more years after the current user time is shown as
                // unlimited. The full date and time are compared, so a deadline of next January 1
                // seen on December 31 shows its date.
                if ( receiveLimitTime >= userTime.AddYears( 1 ) )
                {
                    labelTime.text = "受取期限：無期限";
                }
                else
                {
                    labelTime.text = "受取期限：" + UtilsOmega.ToTimeFormat( PresentData.receiveLimitTime, "M/d H:mm" ) + "まで";
                }

                labelTime.color = Color.gray;
            }
            else
            {
                labelTime.text = string.Empty;
            }
        }

        if(labelCreateTime != null)
        {
            // The time is printed without padding, so 5 March at 09:07 shows as "3/5 9:07".
            var date = System.DateTime.Parse(PresentData.updateTime);
            labelCreateTime.text = date.ToString("M/d H:mm");
        }

        if(null != Bg1 && null != Bg2)
        {
            Bg1.SetActive(false);
            Bg2.SetActive(false);
            // Both backgrounds are turned off first so that only one stays visible. Even indexes
            // show Bg1 and odd ones Bg2, so 0 and 2 use Bg1 while 3 uses Bg2.
            if(_index %2 == 0)
                Bg1.SetActive(true);
            else
                Bg2.SetActive(true);
        }
    }

	/// <summary>
	/// Values are cast to int and used as toggle indexes (CAN_GET 0, OVER 1), so their order must
	/// match the toggle group's states.
	/// </summary>
	enum BtnType
	{
		CAN_GET,
		OVER,
	}
}
