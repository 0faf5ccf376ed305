using System.Collections.Generic;

/// <summary>
/// Holds one guild battle attack for the battle take: the avatars of both teams by slot, the
/// slots that take part, the decks and the damage. Slots follow the order of the members in the
/// battle status, as in AnimationGVGTop.
/// </summary>
public class AnimationGVGBattle {
	/// <summary>
	/// 一チームの最大人数
	/// </summary>
	public const int MAX_MEMBER = 15;

	public int AbilityId = 0;

	public bool IsSupportAbility = false;

	public int Damage = 0;

	// 味方
	public int[] MyAvatarId = new int[MAX_MEMBER];
	public int MyAttackerPlaceNo = 0;
	public int[] MyTargetPlaceNo = new int[MAX_MEMBER];
	public int MyTargetPlaceNoCount = 0;

	// 敵
	public int[] EnemyAvatarId = new int[MAX_MEMBER];
	public int[] EnemyTargetPlaceNo = new int[MAX_MEMBER];
	public int EnemyTargetPlaceNoCount = 0;

	/// <summary>
	/// 攻撃中にアバターが変わるか; a guild battle attack keeps the attacker's avatar.
	/// </summary>
	public bool IsMyJobChange = false;
	public int MyJobChangeAvatarId = 0;

	public uRaidbossAttackResultValues attackValues;
	public uRaidbossAttackResultValues enemyDefenseValues;

	public List<uBattleDeckData> attackDeck;
	public List<uBattleDeckData> enemyDefenseDeck;

	public int MyWeaponSkillCount;
	public int EnemyGuardSkillCount;

	public int trampNo = 0;
	public int diceNo = 0;

	/// <summary>
	/// Fills every field from an attack result and sets the battle take's process type (a normal
	/// attack or an ability's); false when the result has no battle or its attacker is not in the
	/// battle status.
	/// </summary>
	public bool SetData(APISocketCallbackGvGAttack _attack, GVGStatus _status)
	{
		if (_attack.result == null || _attack.result.battleResult == null || _attack.result.battleResult.Count == 0 || _status == null)
		{
			return false;
		}
		List<int> myUserIds = SetAvatars(_status.MyMembers, MyAvatarId);
		List<int> enemyUserIds = SetAvatars(_status.VsMembers, EnemyAvatarId);

		MyAttackerPlaceNo = myUserIds.IndexOf(_attack.ownerUserId);
		if (MyAttackerPlaceNo < 0)
		{
			return false;
		}
		MyTargetPlaceNoCount = 0;
		EnemyTargetPlaceNoCount = 0;
		MyTargetPlaceNo[MyTargetPlaceNoCount++] = MyAttackerPlaceNo;
		foreach (APISocketCallbackGvGBattleAttackResult battle in _attack.result.battleResult)
		{
			// A support ability's target is an ally.
			int enemyNo = enemyUserIds.IndexOf(battle.vsUserId);
			if (0 <= enemyNo)
			{
				AddPlace(EnemyTargetPlaceNo, ref EnemyTargetPlaceNoCount, enemyNo);
			}
			else if (0 <= myUserIds.IndexOf(battle.vsUserId))
			{
				AddPlace(MyTargetPlaceNo, ref MyTargetPlaceNoCount, myUserIds.IndexOf(battle.vsUserId));
			}
		}

		AbilityId = _attack.abilityId;
		AbilityData ability = masterDataManager.Instance.GetAbilityData(AbilityId);
		IsSupportAbility = (ability != null) && ability.IsSupportAbility;
		masterDataManager.Instance.CurrentBattleProcessType = (ability != null && !ability.IsNormalAttack) ? masterDataManager.ProcessType.GvGCommandAttack : masterDataManager.ProcessType.GvGNormalAttack;
		Damage = _attack.result.TotalDamage;
		trampNo = _attack.result.abilityRandomNo;
		diceNo = _attack.result.abilityRandomNo;

		APISocketCallbackGvGBattleAttackResult main = _attack.result.battleResult[0];
		attackValues = main.userDeckValues;
		attackDeck = main.userDeck;
		MyWeaponSkillCount = (attackDeck != null) ? attackDeck.FindAll(x => x.skillActivateFlg).Count : 0;
		enemyDefenseValues = main.vsUserDeckValues;
		enemyDefenseDeck = main.vsUserDeck;
		EnemyGuardSkillCount = (enemyDefenseDeck != null) ? enemyDefenseDeck.FindAll(x => x.skillActivateFlg).Count : 0;
		return true;
	}

	private static void AddPlace(int[] _places, ref int _count, int _no)
	{
		if (System.Array.IndexOf(_places, _no, 0, _count) < 0 && _count < MAX_MEMBER)
		{
			_places[_count++] = _no;
		}
	}

	/// <summary>
	/// Puts the members' avatars in their slots and gives back their user ids in slot order.
	/// </summary>
	private static List<int> SetAvatars(Dictionary<int, GVGStatus.User> _members, int[] _avatarIds)
	{
		List<int> userIds = new List<int>();
		if (_members != null)
		{
			foreach (GVGStatus.User user in _members.Values)
			{
				if (MAX_MEMBER <= userIds.Count)
				{
					break;
				}
				_avatarIds[userIds.Count] = user.jobAvatarId;
				userIds.Add(user.userId);
			}
		}
		return userIds;
	}
}
