/// <summary>
/// Animation, skin and face names mapped through RsEnumAlias; alias strings must match the names in
/// the skeleton data. NONE carries no alias.
/// </summary>
public class AnimatorEnum
{
    /// <summary>
    /// Values are contiguous from 0; inserting a member renumbers the later ones.
    /// </summary>
    public enum eBossAnimation
    {
        NONE = 0,
        [RsEnumAlias("idle_lp")]
        IDLE_LP = 1,
        [RsEnumAlias("damage_lp")]
        DAMAGE_LP = 2,
        [RsEnumAlias("appear_1st")]
        APPEAR_1ST = 3,
        [RsEnumAlias("threat")]
        THREAT = 4,
        [RsEnumAlias("lose")]
        LOSE = 5,

        [RsEnumAlias("opacity")]
        OPACITY = 6,
        [RsEnumAlias("opacity_shadow")]
        OPACITY_SHADOW = 7,
        [RsEnumAlias("transparency")]
        TRANSPARENCY = 8,
        [RsEnumAlias("transparency_shadow")]
        TRANSPARENCY_SHADOW = 9,
    }

    public enum eMobAnimation
    {
        NONE = 0,
        [RsEnumAlias("idle_lp")]
        IDLE_LP = 1,
        [RsEnumAlias("damage_lp")]
        DAMAGE_LP = 2,

        [RsEnumAlias("opacity")]
        OPACITY = 3,
        [RsEnumAlias("opacity_shadow")]
        OPACITY_SHADOW = 4,
        [RsEnumAlias("transparency")]
        TRANSPARENCY = 5,
        [RsEnumAlias("transparency_shadow")]
        TRANSPARENCY_SHADOW = 6,
    }

    public enum ePlayerAnimation
    {
        NONE = 0,
        [RsEnumAlias("idle_lp")]
        IDLE_LP = 1,
        [RsEnumAlias("idle_battle_lp")]
        IDLE_BATTLE_LP = 2,
        [RsEnumAlias("attack_00")]
        ATTACK_00 = 3,
        [RsEnumAlias("attack_01")]
        ATTACK_01 = 4,
        [RsEnumAlias("attack_02")]
        ATTACK_02 = 5,
        [RsEnumAlias("guard_00_lp")]
        GUARD_00_LP = 6,
        [RsEnumAlias("damage_00_lp")]
        DAMAGE_00_LP = 7,
        [RsEnumAlias("damage_01_lp")]
        DAMAGE_01_LP = 8,
        [RsEnumAlias("charge_lp")]
        CHARGE_LP = 9,
        [RsEnumAlias("skillpose")]
        SKILLPOSE = 10,
        [RsEnumAlias("jump_backward_lp")]
        JUMP_BACKWARD_LP = 11,
        [RsEnumAlias("jump_forward_lp")]
        JUMP_FORWARD_LP = 12,
        [RsEnumAlias("jump_step")]
        JUMP_STEP = 13,
        [RsEnumAlias("run_lp")]
        RUN_LP = 14,
        [RsEnumAlias("dash_lp")]
        DASH_LP = 15,
        [RsEnumAlias("chain_00")]
        CHAIN_00 = 16,
        [RsEnumAlias("chain_01")]
        CHAIN_01 = 17,
        [RsEnumAlias("levelup")]
        LEVELUP = 18,
        [RsEnumAlias("win")]
        WIN = 19,
        [RsEnumAlias("win_lp")]
        WIN_LP = 20,
        [RsEnumAlias("lose_lp")]
        LOSE_LP = 21,
        [RsEnumAlias("walk")]
        WALK = 22,
        [RsEnumAlias("pointing_finger")]
        POINTING_FINGER = 23,
        [RsEnumAlias("pointing_weapon")]
        POINTING_WEAPON = 24,

        [RsEnumAlias("opacity")]
        OPACITY = 25,
        [RsEnumAlias("opacity_shadow")]
        OPACITY_SHADOW = 26,
        [RsEnumAlias("opacity_weapon")]
        OPACITY_WEAPON = 27,
        [RsEnumAlias("transparency")]
        TRANSPARENCY = 28,
        [RsEnumAlias("transparency_shadow")]
        TRANSPARENCY_SHADOW = 29,
        [RsEnumAlias("transparency_weapon")]
        TRANSPARENCY_WEAPON = 30,
    }

    /// <summary>
    /// Face and skin states: eyes open, closed or half, wink, and expressions.
    /// </summary>
    public enum eSkin
    {
        NONE = 0,
        [RsEnumAlias("open")]
        OPEN = 1,
        [RsEnumAlias("close")]
        CLOSE = 2,
        [RsEnumAlias("close_half")]
        CLOSE_HALF = 3,
        [RsEnumAlias("wink")]
        WINK = 4,
        [RsEnumAlias("wink_half")]
        WINK_HALF = 5,
        [RsEnumAlias("anger")]
        ANGER = 6,
        [RsEnumAlias("sorrow")]
        SORROW = 7,
        [RsEnumAlias("smile")]
        SMILE = 8,
        [RsEnumAlias("surprise")]
        SURPRISE = 9
    }
}
