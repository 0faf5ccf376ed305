/*
 * Builds the gacha pull buttons from master-data prices. Either entry point (SetCommonGachaBtn or
 * SetCommonGachaBtn2) reads the screen's main and special themes. It looks up red and blue crystal
 * prices and step data, and stores them in private fields. It then picks a layout value: 0 goes to
 * SetCommonGachaBtn_2, the two-button layout, and any other value goes to SetCommonGachaBtn_3, the
 * single multi plus special layout. Both layout methods read only the stored fields, so an entry
 * point must run first. SetCommonGachaBtn_3 also reads the public flags isSpecial_OneTime and
 * isSpecialButton, which neither entry point assigns.
 */
using UnityEngine;

public class UIPartsCommonGachaBtn : UIParts
{
    private UIScreenGachaBase screen;
    private GachaThemePriceTypeData priceTypeData_red;
    private GachaThemePriceTypeData priceTypeData_blue;
    private GachaThemePriceTypeData priceTypeData_specialRed;
    /// <summary>
    /// Each flag is true only when the price row exists and its DeleteFlg is 0.
    /// </summary>
    private bool isRed;
    private bool isBlue;
    private bool isSpecial;
    /// <summary>
    /// Assigned only by SetCommonGachaBtn2, and only when a main theme exists. SetCommonGachaBtn_3
    /// reads it to move the multi-button toggles from state 2 to 3.
    /// </summary>
    private bool isLimitedBlue;
    /// <summary>
    /// Price of one pull, or -1 when the matching flag is false. The labels multiply it by
    /// multiCount for multi pulls, for example 30 × 10 = 300.
    /// </summary>
    private int redNum;
    private int blueNum;
    private int specialRedNum;

    /// <summary>
    /// Written by SetCommonGachaBtn_3 only in the one-time special case with no blue price. When
    /// blue exists it keeps its earlier value, and it then selects multi toggle state 0 or 1.
    /// </summary>
    public bool isRedCrystalOnly;
    public GachaLocalStepData mainGachaStepData;
    public GachaLocalStepData specialGachaStepData;
    public bool isSpecial_OneTime;
    public bool isSpecialButton;

    /// <summary>
    /// Index 0 shows the *_2 widget group; any other value shows the *_3 group.
    /// </summary>
    [SerializeField] UICompositeToggle toggleGachaButtom;

    [SerializeField] UIWidget partsCommonBtn_2;
    [SerializeField] UICompositeToggle toggleCrystal_2;
    [SerializeField] UITable tableBtn_2;
    [SerializeField] UIWidget btnSingle_2;
    [SerializeField] UILabel labelSingle_Red_2;
    [SerializeField] UILabel labelSingle_Blue_2;
    [SerializeField] UILabel labelSingle_RedOnly_2;
    [SerializeField] UILabel labelSingle_BlueOnly_2;
    [SerializeField] UILabel labelSingle_SpecialRedOnly_2;
    [SerializeField] UIWidget btnMulti_2;
    [SerializeField] UICompositeToggle toggleMultiButton_2;
    [SerializeField] UICompositeToggle toggleMultiButton_HasCrystal_2;
    [SerializeField] UILabel labelMulti_Red_2;
    [SerializeField] UILabel labelMulti_Blue_2;
    [SerializeField] UILabel labelMulti_RedOnly_2;
    [SerializeField] UILabel labelMulti_BlueOnly_2;
    [SerializeField] UILabel labelMulti_SpecialRedOnly_2;
    [SerializeField] UITexture batchTexture_2;

    [SerializeField] UIWidget partsCommonBtn_3;
    [SerializeField] UICompositeToggle toggleCrystal_3;
    [SerializeField] UITable tableBtn_3;
    [SerializeField] UIWidget btnSingle_3;
    [SerializeField] UILabel labelSingle_Red_3;
    [SerializeField] UILabel labelSingle_Blue_3;
    [SerializeField] UILabel labelSingle_RedOnly_3;
    [SerializeField] UILabel labelSingle_BlueOnly_3;
    [SerializeField] UIWidget btnMulti_3;
    [SerializeField] UICompositeToggle toggleMultiButton_3;
    [SerializeField] UICompositeToggle toggleMultiButton_HasCrystal_3;
    [SerializeField] UILabel labelMulti_Red_3;
    [SerializeField] UILabel labelMulti_Blue_3;
    [SerializeField] UILabel labelMulti_RedOnly_3;
    [SerializeField] UILabel labelMulti_BlueOnly_3;
    [SerializeField] UIWidget btnSpecial_3;
    [SerializeField] BoxCollider colliderSpecialButton;
    [SerializeField] UICompositeToggle toggleSpecialButton;
    [SerializeField] UILabel labelSpecial_Red_3;
    [SerializeField] UILabel labelSpecial_Blue_3;
    [SerializeField] UILabel labelSpecial_RedOnly_3;
    [SerializeField] UITexture batchTexture_3;
    [SerializeField] UITexture batchTexture_Blue_3;


    /// <summary>
    /// isSpecial is cleared first; the main price fields are set only inside the null check, so a
    /// call with no main theme keeps those values from the previous call on this component.
    /// </summary>
    public void SetCommonGachaBtn(UIScreenGachaBase screen, int multiCount, int stepNum = 0, bool isStepRange = false)
    {
        this.screen = screen;
        APIResponseGachaTheme themeData = this.screen.MainGachaTheme;
        int gachaThemeId = 0;
        if (themeData != null)
        {
            gachaThemeId = themeData.gachaThemeId;
            priceTypeData_red = masterDataManager.Instance.GetGachaThemePriceTypeData(gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);
            priceTypeData_blue = masterDataManager.Instance.GetGachaThemePriceTypeData(gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL);

            isRed = (priceTypeData_red == null || priceTypeData_red.DeleteFlg != 0) ? false : true;
            isBlue = (priceTypeData_blue == null || priceTypeData_blue.DeleteFlg != 0) ? false : true;

            redNum = isRed ? priceTypeData_red.Price : -1;
            blueNum = isBlue ? priceTypeData_blue.Price : -1;
        }

        APIResponseGachaTheme specialThemeData = this.screen.SpecialGachaTheme;
        // Only isSpecial is reset here. When there is no special theme, specialRedNum and
        // priceTypeData_specialRed keep their values from the last call.
        isSpecial = false;
        if (specialThemeData != null)
        {
            priceTypeData_specialRed = masterDataManager.Instance.GetGachaThemePriceTypeData(specialThemeData.gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);
            isSpecial = (priceTypeData_specialRed == null || priceTypeData_specialRed.DeleteFlg != 0) ? false : true;
            specialRedNum = isSpecial ? priceTypeData_specialRed.Price : -1;
        }

        // With no main theme, gachaThemeId is still 0, so the step lookup is made for theme id 0.
        mainGachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, stepNum, isStepRange);
        // This entry point never sets special step data, so SetCommonGachaBtn_3 puts the main
        // step's badge on batchTexture_3 and hides the blue badge.
        specialGachaStepData = null;


        // Layout value trace: an active special red price gives 1, and step data with
        // multiButtonType 2 gives 2. Without a blue price both cases fall back to 0, so the
        // two-button layout is used.
        int value = 0;
        if (isSpecial)
        {
            //全10回
            value = 1;
            if (!isBlue)
            {
                // 青がなかったらこちらにとっとけ
                value = 0;
            }
        }
        else if (mainGachaStepData != null)
        {
            value = mainGachaStepData.multiButtonType;
            if (!isBlue)
            {
                // 青がなかったらこちらにとっとけ
                value = 0;
            }
        }

        if (toggleGachaButtom != null)
        {
            toggleGachaButtom.SetIndexValue(value);
        }


        // Every nonzero value, not only 1, takes the single-multi layout.
        if (value == 0)
        {
            // ２個出す
            SetCommonGachaBtn_2(gachaThemeId, multiCount);
        }
        else
        {
            //１個にしようか
            SetCommonGachaBtn_3(multiCount);
        }
    }

    /// <summary>
    /// Differs from SetCommonGachaBtn in four ways: it clears both step data fields and isSpecial
    /// up front, loads main step data only when a main theme exists, computes isLimitedBlue, and
    /// loads special step data from the special theme with specialStepNum.
    /// </summary>
    public void SetCommonGachaBtn2(UIScreenGachaBase screen, int multiCount, int mainStepNum = 0, int specialStepNum = 0, bool isStepRange = false)
    {
        this.screen = screen;
        mainGachaStepData = null;
        specialGachaStepData = null;
        isSpecial = false;
        APIResponseGachaTheme themeData = this.screen.MainGachaTheme;
        int gachaThemeId = 0;
        if (themeData != null)
        {
            gachaThemeId = themeData.gachaThemeId;
            priceTypeData_red = masterDataManager.Instance.GetGachaThemePriceTypeData(gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);
            priceTypeData_blue = masterDataManager.Instance.GetGachaThemePriceTypeData(gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL);

            isRed = (priceTypeData_red == null || priceTypeData_red.DeleteFlg != 0) ? false : true;
            isBlue = (priceTypeData_blue == null || priceTypeData_blue.DeleteFlg != 0) ? false : true;
            
            redNum = isRed ? priceTypeData_red.Price : -1;
            blueNum = isBlue ? priceTypeData_blue.Price : -1;

            mainGachaStepData = masterDataManager.Instance.GetGachaLocalStepData(gachaThemeId, mainStepNum, isStepRange);
            // Example: upperNum 5 with mainStepNum 6 gives true, and mainStepNum 5 gives false. An
            // upperNum of 0 or less, or no Condition, always gives false.
            isLimitedBlue = themeData.Condition != null && themeData.Condition.upperNum > 0 && themeData.Condition.upperNum < mainStepNum;
        }

        APIResponseGachaTheme specialThemeData = this.screen.SpecialGachaTheme;
        int specialGachaThemeId = gachaThemeId;
        if (specialThemeData != null)
        {
            specialGachaThemeId = specialThemeData.gachaThemeId;
            priceTypeData_specialRed = masterDataManager.Instance.GetGachaThemePriceTypeData(specialGachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);
            isSpecial = (priceTypeData_specialRed == null || priceTypeData_specialRed.DeleteFlg != 0) ? false : true;
            specialRedNum = isSpecial ? priceTypeData_specialRed.Price : -1;
            specialGachaStepData = masterDataManager.Instance.GetGachaLocalStepData(specialGachaThemeId, specialStepNum, isStepRange);
        }

        int value = 0;
        if (isSpecial)
        {
            //全10回
            value = 1;
            if (!isBlue)
            {
                // 青がなかったらこちらにとっとけ
                value = 0;
            }
        }
        else if (mainGachaStepData != null)
        {
            value = mainGachaStepData.multiButtonType;
            if (!isBlue)
            {
                // 青がなかったらこちらにとっとけ
                value = 0;
            }
        }

        if (toggleGachaButtom != null)
        {
            toggleGachaButtom.SetIndexValue(value);
        }


        if (value == 0)
        {
            // ２個出す
            SetCommonGachaBtn_2(gachaThemeId, multiCount);
        }
        else
        {
            //１個にしようか
            SetCommonGachaBtn_3(multiCount);
        }
    }

    /// <summary>
    /// toggleCrystal_2 state trace: starting at 1, red and blue give 1, red only gives 0, blue only
    /// gives 2 and neither gives 1. With no blue and step multiButtonType 1, 3 is added, so red
    /// only becomes 3.
    /// </summary>
    public void SetCommonGachaBtn_2(int gachaThemeId, int multiCount)
    {

        int value = 1;
        if (!isBlue)
        {
            value--;
        }
        if (!isRed)
        {
            value++;
        }


        if (!isBlue && mainGachaStepData != null && mainGachaStepData.multiButtonType == 1)
        {
            value += 3;
        }

        toggleCrystal_2.SetIndexValue(value);

        // 表示制御
        bool isUpdateUIGrid = false;

        // GachaThemeId で取りなおそう
        GachaThemeData themeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);

        // With no theme row both buttons are hidden and the labels keep their old text; the table
        // is not repositioned.
        if (themeData == null)
        {
            btnMulti_2.gameObject.SetActive(false);
            btnSingle_2.gameObject.SetActive(false);
        }
        else
        {
            // A reposition is needed whenever either button was inactive before, because showing
            // it again changes the table layout.
            isUpdateUIGrid = !btnMulti_2.gameObject.activeSelf || !btnSingle_2.gameObject.activeSelf;
            btnMulti_2.gameObject.SetActive(true);
            btnSingle_2.gameObject.SetActive(true);

            // ラベルを書き込む
            labelSingle_Red_2.text = labelSingle_RedOnly_2.text = NumberDisp.Instance.ConvNum(redNum, 3, false, false);
            labelSingle_Blue_2.text = labelSingle_BlueOnly_2.text = NumberDisp.Instance.ConvNum(blueNum, 3, false, false);
            labelMulti_Red_2.text = labelMulti_RedOnly_2.text = NumberDisp.Instance.ConvNum(redNum * multiCount, 3, false, false);
            labelMulti_Blue_2.text = labelMulti_BlueOnly_2.text = NumberDisp.Instance.ConvNum(blueNum * multiCount, 3, false, false);

            // The special-red-only labels are optional and just copy the red single and multi
            // text.
            if (labelSingle_SpecialRedOnly_2 != null)
            {
                labelSingle_SpecialRedOnly_2.text = labelSingle_Red_2.text;
            }

            if (labelMulti_SpecialRedOnly_2 != null)
            {
                labelMulti_SpecialRedOnly_2.text = labelMulti_Red_2.text;
            }

            // DisplayData7 hides one button: 1 hides the multi button and 2 hides the single
            // button. The table is only told to reposition after a button is hidden or shown again.
            if (themeData.DisplayData7 == 1)
            {
                //赤いボタン消す
                btnMulti_2.gameObject.SetActive(false);
                isUpdateUIGrid = true;
            }
            else if (themeData.DisplayData7 == 2)
            {
                btnSingle_2.gameObject.SetActive(false);
                isUpdateUIGrid = true;
            }
        }

        if (isUpdateUIGrid)
        {
            // Setting repositionNow makes the UITable lay out its visible children again, closing
            // the gap left by a hidden button.
            tableBtn_2.repositionNow = isUpdateUIGrid;
        }

        // バッチ処理
        SetBatchTexture(mainGachaStepData, batchTexture_2);
    }



    /// <summary> マルチ１つにしてみた</summary>
    public void SetCommonGachaBtn_3(int multiCount)
    {
        // ラベルを書き込む
        labelSingle_Red_3.text = labelSingle_RedOnly_3.text = NumberDisp.Instance.ConvNum(redNum, 3, false, false);
        // Blue labels are written even when blue is unavailable, from the -1 stored in blueNum.
        labelSingle_Blue_3.text = labelSingle_BlueOnly_3.text = NumberDisp.Instance.ConvNum(blueNum, 3, false, false);
        labelMulti_Red_3.text = labelMulti_RedOnly_3.text = NumberDisp.Instance.ConvNum(redNum * multiCount, 3, false, false);
        labelMulti_Blue_3.text = labelMulti_BlueOnly_3.text = NumberDisp.Instance.ConvNum(blueNum * multiCount, 3, false, false);

        // The special button shows the special theme's red price when it is active, otherwise the
        // main red price, times multiCount.
        int price = isSpecial ? specialRedNum : redNum;
        labelSpecial_Red_3.text = labelSpecial_RedOnly_3.text = NumberDisp.Instance.ConvNum(price * multiCount, 3, false, false);
        labelSpecial_Blue_3.text = NumberDisp.Instance.ConvNum(blueNum * multiCount, 3, false, false);


        // indexValue drives toggleSpecialButton and toggleCrystalIndex drives both multi toggles.
        // Outside the one-time case they are 0 and 2, or 0 and 3 when isLimitedBlue is set.
        int indexValue = 0;
        int toggleCrystalIndex = 2;
        bool isActiveSpecialButton = true;

        // One-time trace: with blue, indexValue is 1; without the special button, 2 more is added
        // (giving 3), the collider is disabled and the special labels become "-".
        if (isSpecial_OneTime)
        {
            if (isBlue)
            {
                indexValue++;
            }
            else
            {
                isRedCrystalOnly = !isBlue;
            }

            if (!isSpecialButton)
            {
                indexValue += 2;
                isActiveSpecialButton = false;

                labelSpecial_Red_3.text = labelSpecial_RedOnly_3.text = "-";
                labelSpecial_Blue_3.text = "-";
            }

            // 赤しかない場合
            toggleCrystalIndex = isRedCrystalOnly ? 0 : 1;
        }
        else if (isLimitedBlue)
        {
            // 青が購入できないとき
            toggleCrystalIndex++;
        }

        if (toggleMultiButton_3 != null)
        {
            toggleMultiButton_3.SetIndexValue(toggleCrystalIndex);
        }

        if (toggleMultiButton_HasCrystal_3 != null)
        {
            toggleMultiButton_HasCrystal_3.SetIndexValue(toggleCrystalIndex);
        }

        toggleSpecialButton.SetIndexValue(indexValue);
        colliderSpecialButton.enabled = isActiveSpecialButton;

        // Without special step data, batchTexture_3 gets the main step's badge and the blue badge
        // is hidden through a null step. With special step data, batchTexture_3 gets the special
        // badge and the blue badge gets the main one.
        if(specialGachaStepData == null)
        {
            if(batchTexture_3 != null)
            {
                // バッチ処理
                SetBatchTexture(mainGachaStepData, batchTexture_3);
            }

            if(batchTexture_Blue_3 != null)
            {
                // バッチ処理
                SetBatchTexture(null, batchTexture_Blue_3);
            }
        }
        else
        {
            if (batchTexture_3 != null)
            {
                // バッチ処理
                SetBatchTexture(specialGachaStepData, batchTexture_3);
            }

            if (batchTexture_Blue_3 != null)
            {
                // バッチ処理
                SetBatchTexture(mainGachaStepData, batchTexture_Blue_3);
            }
        }
    }
    /// <summary>
    /// バッチ処理
    /// </summary>
    private void SetBatchTexture(GachaLocalStepData stepData, UITexture texture)
    {
        if (texture == null)
        {
            return;
        }
        bool isActive = false;

        if (stepData != null && stepData.IsBatch())
        {
            // Clearing first leaves the texture with no material until the async load callback
            // assigns the new one, instead of showing the previous material.
            if (texture.material != null)
            {
                texture.material = null;
            }

            RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(stepData.BatchAbPath, (Material mat) =>
            {
                texture.material = mat;
            });

            isActive = true;
        }
        // The texture stays visible only when the step data exists and IsBatch returns true; any
        // other case deactivates it.
        texture.gameObject.SetActive(isActive);
    }
}
