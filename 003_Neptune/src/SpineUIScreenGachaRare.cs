/*
 * On Awake, passes the main, background and lever skeleton objects to the base SetAvatar with
 * avatar id 50001, then sets their starting animations to A_00, A_00_bg and B_00_lp. Each object
 * must carry a SkeletonAnimation.
 */
using UnityEngine;
public class SpineUIScreenGachaRare : AnimatorBase {
    [SerializeField]
    GameObject SkelGachaGacha_main;
    [SerializeField]
    GameObject SkelGachaGacha_bg;
    [SerializeField]
    GameObject SkelGachaGacha_lever;


	void Awake () {
        SetAvatar(SkelGachaGacha_main,50001, false);
        SetAvatar(SkelGachaGacha_bg, 50001, false);
        SetAvatar(SkelGachaGacha_lever, 50001, false);

        SkeletonAnimation _SkelGachaGacha_main = SkelGachaGacha_main.GetComponent<SkeletonAnimation>();
        _SkelGachaGacha_main.AnimationName = "A_00";

        SkeletonAnimation _SkelGachaGacha_bg = SkelGachaGacha_bg.GetComponent<SkeletonAnimation>();
        _SkelGachaGacha_bg.AnimationName = "A_00_bg";

        SkeletonAnimation _SkelGachaGacha_lever = SkelGachaGacha_lever.GetComponent<SkeletonAnimation>();
        _SkelGachaGacha_lever.AnimationName =  "B_00_lp";
    }
}
