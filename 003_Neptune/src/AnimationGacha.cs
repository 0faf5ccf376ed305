using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one gacha draw for its take: what came out in each of up to ten slots, the bonus draws,
/// and the look of the scene. The per-slot arrays are indexed by the draw's position.
/// </summary>
public class AnimationGacha {
	/// <summary>
	/// 最大排出数
	/// </summary>
	public const int MAX_OUT = 10;

	/// <summary>
	/// 排出数
	/// </summary>
	public int Times = 0;

	public int sceneId = 0;

	public string bonusSceneName = string.Empty;

	public int gachaThemeId = 0;

	public int gachaCategoryId = 0;

	public int AssetValue = 0;

	public bool IsGoldGacha = false;

	public int[] OutCardID = new int[MAX_OUT];

	public masterDataManager.eAssetCategory[] AssetCategoryArray = new masterDataManager.eAssetCategory[MAX_OUT];

	public bool[] IsCardArray = new bool[MAX_OUT];

	public bool[] IsOutCardNew = new bool[MAX_OUT];

	public bool[] IsOutCardNewExchange = new bool[MAX_OUT];

	public CardData.eCardRare[] CardRarelityType = new CardData.eCardRare[MAX_OUT];

	public int[] BonusAvatarIdList = new int[MAX_OUT];

	public Material[] OutCardMaterial = new Material[MAX_OUT];

	public Texture2D[] OutCardTexture = new Texture2D[MAX_OUT];

	public CardData.eCardRare MaxCardRare = CardData.eCardRare.NONE;

	/// <summary>
	/// ボーナス排出数
	/// </summary>
	public int BonusTimes = 0;

	public int[] OutBonusCardID = new int[MAX_OUT];

	public int[] OutBonusLevel = new int[MAX_OUT];

	public masterDataManager.eAssetCategory[] BonusAssetCategoryArray = new masterDataManager.eAssetCategory[MAX_OUT];

	public bool[] IsOutBonusDecide = new bool[MAX_OUT];

	public List<RaibowOrbCardData> RainbowOrbCardDataList = new List<RaibowOrbCardData>();

	// 演出の種類 (from the scene's master data)
	public int guiltyType;
	public int pedestalType;
	public int signboardType;
	public int bgType;
	public int effectType;
	public int effectTiming;
	public string resultBall1;
	public string resultBall10;

	/// <summary>
	/// 結果の設定待ち; the take waits while it is set.
	/// </summary>
	public bool isWaiting = false;

	/// <summary>
	/// 読み込み済みの画像数
	/// </summary>
	public int loadedCounter = 0;

	public bool isWhiteFadeSkip = false;

	// 詳細表示中のカード
	public bool IsAnimationNow = false;
	public int newCardId = 0;
	public bool isCard = false;
	public bool useNewIcon = false;

	/// <summary>
	/// Empties every slot and the bonus draws, keeping Times and the arrays themselves.
	/// </summary>
	public void Clear()
	{
		Array.Clear(OutCardID, 0, OutCardID.Length);
		Array.Clear(AssetCategoryArray, 0, AssetCategoryArray.Length);
		Array.Clear(IsCardArray, 0, IsCardArray.Length);
		Array.Clear(IsOutCardNew, 0, IsOutCardNew.Length);
		Array.Clear(IsOutCardNewExchange, 0, IsOutCardNewExchange.Length);
		Array.Clear(CardRarelityType, 0, CardRarelityType.Length);
		Array.Clear(BonusAvatarIdList, 0, BonusAvatarIdList.Length);
		Array.Clear(OutBonusCardID, 0, OutBonusCardID.Length);
		Array.Clear(OutBonusLevel, 0, OutBonusLevel.Length);
		Array.Clear(BonusAssetCategoryArray, 0, BonusAssetCategoryArray.Length);
		Array.Clear(IsOutBonusDecide, 0, IsOutBonusDecide.Length);
		ClearOutCardImages();
		MaxCardRare = CardData.eCardRare.NONE;
		BonusTimes = 0;
		IsAnimationNow = false;
	}

	/// <summary>
	/// 排出画像を解放する
	/// </summary>
	public void ClearOutCardImages()
	{
		Array.Clear(OutCardMaterial, 0, OutCardMaterial.Length);
		Array.Clear(OutCardTexture, 0, OutCardTexture.Length);
	}
}
