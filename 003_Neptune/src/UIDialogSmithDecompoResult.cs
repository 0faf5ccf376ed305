/*
 * Fills a decomposition result dialog from fixed values: a reward label of 100, a title state
 * picked at random, and three item rows with IDs 1 to 3 and counts 1 to 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSmithDecompoResult : UIDialog
{
    [SerializeField] private UIToggleGroup toggleTitle = null;
    [SerializeField] private UILabel labelRewardMana = null;
    [SerializeField] public UIButtonTween buttonOk = null;

    [SerializeField] private GameObject gridParts = null;
    [SerializeField] private UIGrid gridDecompoItemList = null;

    protected override IEnumerator Init()
    {
        labelRewardMana.text = string.Format("{0}", 100);

        // Random.Range with int arguments excludes the upper bound, so this gives 0 or 1 and each
        // title state has an equal chance.
        if (Random.Range(0, 2) == 0)
        {
            toggleTitle.boolValue = false;
        }
        else
        {
            toggleTitle.boolValue = true;
        }

        for (int i = 0; i < 3; ++i)
        {
            GameObject go = Instantiate(gridParts);
            UIPartsDecompoItem parts = go.GetComponent<UIPartsDecompoItem>();

            parts.ItemId = i + 1;
            parts.SetItemNum(i + 1);

            // Only the second row, ItemId 2, is marked as new.
            if (i == 1)
            {
                parts.SetNewActive(true);
            }

            RsUtil.Attach(go, gridDecompoItemList.gameObject);
        }

        yield break;
    }
}
