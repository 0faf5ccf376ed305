/*
 * Holds scene references for the four reward tiers R, RR, S and SS: a row object, an icon texture
 * and a label for each. It also holds the table that lays them out, and UIFullMoon.SetReward fills
 * it.
 */
using UnityEngine;

public class UIPartsFullMoonRewardStatus : MonoBehaviour
{
    public UITable table;

    public GameObject objR;

    public GameObject objRR;

    public GameObject objS;

    public GameObject objSS;

    public UITexture textureItemR;

    public UITexture textureItemRR;

    public UITexture textureItemS;

    public UITexture textureItemSS;

    public UILabel labelItemR;

    public UILabel labelItemRR;

    public UILabel labelItemS;

    public UILabel labelItemSS;

    public GameObject root
    {
        get
        {
            return base.gameObject;
        }
    }
}
