/// <summary>
/// Scene data of the monster subjugation gacha take; its draw is held in AnimationGacha.
/// </summary>
public class AnimationMonsterSubjugationGacha {
}
