/*
 * Fills one guild shop item row from a GuildGoodData: assigning a new data object loads the icon
 * and sets the name, effect, price label and buy button. GoodId only stores a number and changes
 * nothing on screen.
 */
using UnityEngine;

public class UIViewGuildGoodItemSummary : MonoBehaviour
{

    [SerializeField]
    protected UITexture textureItemIcon = null;

    [SerializeField]
    protected UILabel labelItemName = null;

    [SerializeField]
    protected UILabel labelItemEffect = null;

    [SerializeField]
    protected UILabel labelNeedGP = null;

    [SerializeField]
    protected UILabel labelBuyStatus = null;

	[SerializeField]
	private UICompactToggle BuyBtnActived;

    int _id = 0;
    public int GoodId
    {
        get
        {
            return _id;
        }

        set
        {
            if (_id != value)
            {
                _id = value;
            }
        }
    }

    GuildGoodData _guildGoodData;
    public GuildGoodData GuildGoodData
    {
        get
        {
            return _guildGoodData;
        }

        set
        {
            // Assigning the same object again skips ApplyParam, so changes made inside that object
            // are not shown until a different instance is assigned.
            if (_guildGoodData != value)
            {
                _guildGoodData = value;
                ApplyParam();
            }
        }
    }

    void ApplyParam()
    {
        if (textureItemIcon)
        {
            // The icon path is built from ItemIconId and loaded from Resources; if no asset exists
            // at that path the cast yields null and the texture is cleared.
            string pathIconTex
                = "Images/Avater/Avater_" + _guildGoodData.ItemIconId;

            Texture2D icondTexture
                = Resources.Load(pathIconTex, typeof(Texture2D)) as Texture2D;

            textureItemIcon.mainTexture = icondTexture;
        }

        if (labelItemName)
        {
            labelItemName.text = _guildGoodData.ItemName;
        }

        if (labelItemEffect)
        {
            labelItemEffect.text = _guildGoodData.ItemEffect;
        }

		if (BuyBtnActived) {

			// The button is hidden once the item is bought or when the user may not buy it.
			// Otherwise it is shown, and marked active only if the team can pay: price 500 with
			// 300 team money gives a visible but inactive button.
			if( _guildGoodData.IsBuyed == true ||
				_guildGoodData.IsCanBuyUser != true )
			{
				BuyBtnActived.gameObject.SetActive( false );
				
			} else {

				BuyBtnActived.gameObject.SetActive( true );

				if( _guildGoodData.ItemPrice <= masterDataManager.Instance.UserTeamInfo.teamData.teamMoney) {
					BuyBtnActived.actived = true;
				} else {
					BuyBtnActived.actived = false;
				}
			}
		}

        if (labelNeedGP)
        {
            // Bought or affordable items show the plain price; otherwise the price is wrapped in
            // NGUI's red color tag. The "#,0" format adds group separators, so 12000 becomes
            // "12,000".
            if( 
                    (_guildGoodData.ItemPrice <= masterDataManager.Instance.UserTeamInfo.teamData.teamMoney) ||
                    _guildGoodData.IsBuyed == true
            ) {
                labelNeedGP.text = "価格 " + string.Format("{0:#,0}", _guildGoodData.ItemPrice) + "GP";

            } else {

                labelNeedGP.text = "価格 [ff0000]" + string.Format("{0:#,0}", _guildGoodData.ItemPrice) + "[-]GP";
            }
        }
    }

}
