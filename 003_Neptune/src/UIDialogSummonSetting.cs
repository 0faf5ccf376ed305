/*
 * Summon settings dialog whose detail button opens the summon details dialog in deck-select mode.
 * Its other overrides only forward to the base class.
 */
using jp.co.dortedor.library;

public class UIDialogSummonSetting : UIDialog 
{	
	#region Protected Methods

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}

    #endregion

    #region UIDialog

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    #endregion

    #region in the Editor

    void OnClick_Detail()
    {
        // This must be set before the details dialog is requested, because that dialog's Init and
        // confirm button read this value.
        masterDataManager.Instance.CurrentSummonDetailType = masterDataManager.ProcessType.DeckSelectSummon;
        UIDialogSummonDetails dialog =
            RsGUIManager.ReqDialog<UIDialogSummonDetails>("UIDialogSummonDetails");
    }

    #endregion
}
