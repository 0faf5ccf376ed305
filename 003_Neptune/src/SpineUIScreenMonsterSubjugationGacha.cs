/*
 * On Awake, passes both crystal skeleton objects to SetAvatar with avatar id 50002 and starts
 * their crystal_big_lp and crystal_back_lp animations; both must carry a SkeletonAnimation.
 */
using UnityEngine;
public class SpineUIScreenMonsterSubjugationGacha : AnimatorBase {
    [SerializeField]
    GameObject SkelCrystal;
    [SerializeField]
    GameObject SkelCrystalBack;

	void Awake () {
        SetAvatar(SkelCrystal, 50002, false);
        SetAvatar(SkelCrystalBack, 50002, false);

        SkeletonAnimation _SkelCrystal = SkelCrystal.GetComponent<SkeletonAnimation>();
        _SkelCrystal.AnimationName = "crystal_big_lp";
        SkeletonAnimation _SkelCrystalBack = SkelCrystalBack.GetComponent<SkeletonAnimation>();
        _SkelCrystalBack.AnimationName = "crystal_back_lp";
    }
}
