/*
 * Gives the game one entry point for loading assets, mostly by building a resource path from ids
 * and names and handing it to the serialized RsAssetBundleController. Nearly every loader starts
 * the controller's download-and-load coroutine on this singleton through RsUtil.StartCoroutineSafe
 * and reports the asset, or null, to a callback. Some loaders also wrap textures in fresh material
 * copies, swap in fallback textures, or rebind shaders, atlases and fonts on loaded prefabs. Card
 * icons are kept in a dictionary keyed by card id. Atlases are reference-counted and tied to
 * reference atlases from Resources, so loads and unloads of the same atlas must be paired.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

using eAssetCategory = masterDataManager.eAssetCategory;

/// <summary>
/// A singleton MonoBehaviour through RsSingleton; the static loaders reach it as
/// RsSingleton&lt;RsAssetManager&gt;.Instance, so an instance must exist before any of them is
/// called.
/// </summary>
public class RsAssetManager : RsSingleton<RsAssetManager>
{
    /// <summary>
    /// Almost every method in this class forwards to this controller. It is only set through the
    /// inspector, so it must be assigned in the scene or every loader will fail on first use.
    /// </summary>
    [SerializeField]
    private RsAssetBundleController abController;

    /// <summary>
    /// Read only by LoadMasterRetry, which passes it as the third argument of
    /// DownloadAndLoadFromResourcePath for every master-data attempt.
    /// </summary>
    [SerializeField]
    public bool ForceLocalMaster;

    [SerializeField]
    private bool IsDebugSceneLoadFailed = false;

    /// <summary>
    /// Inspector switch exposed read-only through IsForceAssetBundleLoadError; nothing in this
    /// class reads it directly.
    /// </summary>
    [SerializeField]
    private bool ForceAssetBundleLoadError = false;

    public bool IsForceAssetBundleLoadError
    {
        get { return ForceAssetBundleLoadError; }
    }

    /// <summary>
    /// Label identifiers with explicit, gap-free values from 0 to 124, so inserting a member in the
    /// middle would renumber nothing but still needs a new explicit value. Each RsEnumAlias repeats
    /// the member name, except CARD_IMAGE and CARD_GLYPH, whose aliases are CardImage and
    /// CardGlyph.
    /// </summary>
    public enum ASSET_LABEL
    {
        [RsEnumAlias("None")] None = 0,
        [RsEnumAlias("Common")] Common = 1,                     // Common

        [RsEnumAlias("BGM")] BGM = 2,                           // BGM
        [RsEnumAlias("SE")] SE = 3,                             // SE
        [RsEnumAlias("InitSE")] InitSE = 4,                           // InitSE
        [RsEnumAlias("Voice")] Voice = 5,                         // Voice

        [RsEnumAlias("Scene")] Scene = 6,                         // Scene
        [RsEnumAlias("Low_Scene")] Low_Scene = 7,                     // Low_Scene

        [RsEnumAlias("Avatar")] Avatar = 8,                        // Avatar
        [RsEnumAlias("Low_Avatar")] Low_Avatar = 9,                    // Low_Avatar

        [RsEnumAlias("Master")] Master = 10,                        // Master

        [RsEnumAlias("LoadingBG")] LoadingBG = 11,                      // LoadingBG
        [RsEnumAlias("Atlas")] Atlas = 12,                          // Atlas
        [RsEnumAlias("Particle")] Particle = 13,                      // Particle
        [RsEnumAlias("InitAtlas")] InitAtlas = 14,
        [RsEnumAlias("InitFont")] InitFont = 15,
        [RsEnumAlias("InitTMesh")] InitTMesh = 16,

        [RsEnumAlias("UI")] UI = 17,                            // UI

        [RsEnumAlias("FirstLoad")] FirstLoad = 18,                      // FirstLoad
        [RsEnumAlias("AutoDelete")] AutoDelete = 19,                     // AutoDelete
        [RsEnumAlias("Lock")] Lock = 20,                          // Lock

        [RsEnumAlias("Shader")] Shader = 21,                        // Shader

        [RsEnumAlias("Card")] Card = 22,                          // Card
        [RsEnumAlias("CardImage")] CARD_IMAGE = 23,                    // CardImage
        [RsEnumAlias("CardGlyph")] CARD_GLYPH = 24,                    // CardGlyph
        [RsEnumAlias("Ability")] Ability = 25,                       // Ability

        [RsEnumAlias("Talk")] Talk = 26,                          // Talk
        [RsEnumAlias("MiniGame")] MiniGame = 27,                      // MiniGame

        [RsEnumAlias("Title")] Title = 28,                         // Title
        [RsEnumAlias("OP1")] OP1 = 29,                           // OP1
        [RsEnumAlias("OP_PROLOGUE")] OP_PROLOGUE = 30,                  // OP_PROLOGUE
        [RsEnumAlias("TUTORIAL_A")] TUTORIAL_A = 31,                   // TUTORIAL_A
        [RsEnumAlias("TUTORIAL_A_P1")] TUTORIAL_A_P1 = 32,               // TUTORIAL_A_P1
        [RsEnumAlias("TUTORIAL_B")] TUTORIAL_B = 33,                   // TUTORIAL_B
        [RsEnumAlias("TUTORIAL_B_P1")] TUTORIAL_B_P1 = 34,               // TUTORIAL_B_P1
        [RsEnumAlias("TUTORIAL_B2")] TUTORIAL_B2 = 35,                  // TUTORIAL_B2
        [RsEnumAlias("TUTORIAL_QUEST")] TUTORIAL_QUEST = 36,               // TUTORIAL_QUEST
        [RsEnumAlias("TUTORIAL_RAID")] TUTORIAL_RAID = 37,                // TUTORIAL_RAID
        [RsEnumAlias("TUTORIAL_C")] TUTORIAL_C = 38,                   // TUTORIAL_C
        [RsEnumAlias("TUTORIAL_GUILD_BATTLE")] TUTORIAL_GUILD_BATTLE = 39,       // TUTORIAL_GUILD_BATTLE
        [RsEnumAlias("OP3")] OP3 = 40,                           // OP3
        [RsEnumAlias("TUTORIAL_CLEAR")] TUTORIAL_CLEAR = 41,               // TUTORIAL_CLEAR

        [RsEnumAlias("OP1_LOW")] OP1_LOW = 42,                       // OP1_LOW
        [RsEnumAlias("OP_PROLOGUE_LOW")] OP_PROLOGUE_LOW = 43,              // OP_PROLOGUE_LOW
        [RsEnumAlias("TUTORIAL_A_LOW")] TUTORIAL_A_LOW = 44,               // TUTORIAL_A_LOW
        [RsEnumAlias("TUTORIAL_A_P1_LOW")] TUTORIAL_A_P1_LOW = 45,           // TUTORIAL_A_P1_LOW
        [RsEnumAlias("TUTORIAL_B_LOW")] TUTORIAL_B_LOW = 46,               // TUTORIAL_B_LOW
        [RsEnumAlias("TUTORIAL_B_P1_LOW")] TUTORIAL_B_P1_LOW = 47,           // TUTORIAL_B_P1_LOW
        [RsEnumAlias("TUTORIAL_B2_LOW")] TUTORIAL_B2_LOW = 48,              // TUTORIAL_B2_LOW
        [RsEnumAlias("TUTORIAL_QUEST_LOW")] TUTORIAL_QUEST_LOW = 49,           // TUTORIAL_QUEST_LOW
        [RsEnumAlias("TUTORIAL_RAID_LOW")] TUTORIAL_RAID_LOW = 50,            // TUTORIAL_RAID_LOW
        [RsEnumAlias("TUTORIAL_C_LOW")] TUTORIAL_C_LOW = 51,               // TUTORIAL_C_LOW
        [RsEnumAlias("TUTORIAL_GUILD_BATTLE_LOW")] TUTORIAL_GUILD_BATTLE_LOW = 52,   // TUTORIAL_GUILD_BATTLE_LOW
        [RsEnumAlias("OP3_LOW")] OP3_LOW = 53,                       // OP3_LOW
        [RsEnumAlias("TUTORIAL_CLEAR_LOW")] TUTORIAL_CLEAR_LOW = 54,           // TUTORIAL_CLEAR_LOW

        [RsEnumAlias("MY_PAGE")] MY_PAGE = 55,
        [RsEnumAlias("GACHA")] GACHA = 56,
        [RsEnumAlias("WORLD_QUEST")] WORLD_QUEST = 57,
        [RsEnumAlias("STORY_QUEST")] STORY_QUEST = 58,
        [RsEnumAlias("RAID")] RAID = 59,
        [RsEnumAlias("COLLOSEUM")] COLLOSEUM = 60,
        [RsEnumAlias("GUILD")] GUILD = 61,
        [RsEnumAlias("SMITH")] SMITH = 62,
        [RsEnumAlias("CASTLE")] CASTLE = 63,
        [RsEnumAlias("SUBJUGATION")] SUBJUGATION = 64,
        [RsEnumAlias("BLACK_MARKET")] BLACK_MARKET = 65,
        [RsEnumAlias("MEDAL_PARK")] MEDAL_PARK = 66,
        [RsEnumAlias("PROFILE")] PROFILE = 67,
        [RsEnumAlias("SOCIAL")] SOCIAL = 68,
        [RsEnumAlias("SUTATUS")] SUTATUS = 69,
        [RsEnumAlias("EVENT")] EVENT = 70,
        [RsEnumAlias("FULLMOON")] FULLMOON = 71,
        [RsEnumAlias("JOKERHOUSE")] JOKERHOUSE = 72,
        [RsEnumAlias("MONKEYJUNGLE")] MONKEYJUNGLE = 73,
        [RsEnumAlias("MINE")] MINE = 74,
        [RsEnumAlias("EVOLUTION")] EVOLUTION = 75,
        [RsEnumAlias("RODORI")] RODORI = 76,
        [RsEnumAlias("METAL_RUSH")] METAL_RUSH = 77,
        [RsEnumAlias("AVALON_WAR")] AVALON_WAR = 78,
        [RsEnumAlias("SUBTUTORIAL")] SUBTUTORIAL = 79,
        [RsEnumAlias("SUB_TUTO_EXCACALIBUR")] SUB_TUTO_EXCACALIBUR = 80,
        [RsEnumAlias("SUB_TUTO_SAKURA_FIRST")] SUB_TUTO_SAKURA_FIRST = 81,
        [RsEnumAlias("SUB_TUTO_EXCACALIBUR_GET")] SUB_TUTO_EXCACALIBUR_GET = 82,
        [RsEnumAlias("SUB_TUTO_DAMOCLES_GET")] SUB_TUTO_DAMOCLES_GET = 83,

        [RsEnumAlias("STORY_QUEST_1")] STORY_QUEST_1 = 84,
        [RsEnumAlias("STORY_QUEST_2")] STORY_QUEST_2 = 85,
        [RsEnumAlias("STORY_QUEST_3")] STORY_QUEST_3 = 86,
        [RsEnumAlias("STORY_QUEST_4")] STORY_QUEST_4 = 87,
        [RsEnumAlias("STORY_QUEST_5")] STORY_QUEST_5 = 88,
        [RsEnumAlias("STORY_QUEST_6")] STORY_QUEST_6 = 89,
        [RsEnumAlias("STORY_QUEST_7")] STORY_QUEST_7 = 90,
        [RsEnumAlias("STORY_QUEST_8")] STORY_QUEST_8 = 91,
        [RsEnumAlias("STORY_QUEST_9")] STORY_QUEST_9 = 92,
        [RsEnumAlias("STORY_QUEST_10")] STORY_QUEST_10 = 93,
        
        [RsEnumAlias("WORLD_QUEST_1")] WORLD_QUEST_1 = 94,
        [RsEnumAlias("WORLD_QUEST_2")] WORLD_QUEST_2 = 95,
        [RsEnumAlias("WORLD_QUEST_3")] WORLD_QUEST_3 = 96,
        [RsEnumAlias("WORLD_QUEST_4")] WORLD_QUEST_4 = 97,
        [RsEnumAlias("WORLD_QUEST_5")] WORLD_QUEST_5 = 98,
        [RsEnumAlias("WORLD_QUEST_6")] WORLD_QUEST_6 = 99,
        [RsEnumAlias("WORLD_QUEST_7")] WORLD_QUEST_7 = 100,
        [RsEnumAlias("WORLD_QUEST_8")] WORLD_QUEST_8 = 101,
        [RsEnumAlias("WORLD_QUEST_9")] WORLD_QUEST_9 = 102,
        [RsEnumAlias("WORLD_QUEST_10")] WORLD_QUEST_10 = 103,
        [RsEnumAlias("WORLD_QUEST_11")] WORLD_QUEST_11 = 104,
        [RsEnumAlias("WORLD_QUEST_12")] WORLD_QUEST_12 = 105,
        
        [RsEnumAlias("GACHA_AVATOR")] GACHA_AVATOR = 106,
        [RsEnumAlias("GACHA_RARE")] GACHA_RARE = 107,
        [RsEnumAlias("GACHA_RAID")] GACHA_RAID = 108,
        [RsEnumAlias("GACHA_10SR")] GACHA_10SR = 109,
        [RsEnumAlias("GACHA_10ALLSR")] GACHA_10ALLSR = 110,
        [RsEnumAlias("GACHA_AVALON")] GACHA_AVALON = 111,
        [RsEnumAlias("GACHA_LIMIT")] GACHA_LIMIT = 112,
        [RsEnumAlias("GACHA_OMEGA")] GACHA_OMEGA = 113,
        [RsEnumAlias("GACHA_STEPUP")] GACHA_STEPUP = 114,
        [RsEnumAlias("GACHA_TYPESHOT")] GACHA_TYPESHOT = 115,
        [RsEnumAlias("GACHA_MIXER")] GACHA_MIXER = 116,
        [RsEnumAlias("GACHA_SSR")] GACHA_SSR = 117,
        [RsEnumAlias("GACHA_DREAM")] GACHA_DREAM = 118,
        [RsEnumAlias("GACHA_10SSR")] GACHA_10SSR = 119,
        [RsEnumAlias("GACHA_ATTRIBUTE")] GACHA_ATTRIBUTE = 120,
        [RsEnumAlias("GACHA_BONUS")] GACHA_BONUS = 121,
        [RsEnumAlias("GACHA_SHEET")] GACHA_SHEET = 122,
        [RsEnumAlias("GACHA_THOUSAND")] GACHA_THOUSAND = 123,
        [RsEnumAlias("GACHA_AVALON_WAR")] GACHA_AVALON_WAR = 124,
    }

    /// <summary>
    /// Card icon textures keyed by the card id after remapping (LoadCardIconAsync stores unknown
    /// ids under 0). Filled by the two icon loaders, emptied entry by entry by UnloadCardIcon and
    /// queried by CardIconIsPooled. Entries are only added when the loaded texture is non-null and
    /// the key is free, so the first texture stored for a card id stays until it is unloaded.
    /// </summary>
    private Dictionary<int, Texture2D> CardIconCache = new Dictionary<int, Texture2D>();

    /// <summary>
    /// The label methods from here to ClearCacheLabel are thin pass-throughs to the controller;
    /// this manifest setup has to finish before the manifest-based lookups below (label lists,
    /// LoadAtlas, UnloadAtlas) can find anything.
    /// </summary>
    public void SetupAssetBundleManifest(string manifestFileName, Action<bool> callback)
    {
        abController.SetupAssetBundleManifest(manifestFileName, callback);
    }

    /// <summary>
    /// Returns the controller's manifest list as is; LoadAtlas and UnloadAtlas treat a null result
    /// as "atlas not found".
    /// </summary>
    public RsAssetBundleManifestInfoList GetAssetBundleManifestInfoList()
    {
        return abController.GetAssetBundleManifestInfoList();
    }

    /// <summary>
    /// Forwards to the controller's GetManifestListFromLabels; the public name differs from the
    /// controller method it calls.
    /// </summary>
    public List<string> GetManifestNameListFromLabels(string[] labels)
    {
        return abController.GetManifestListFromLabels(labels);
    }

    public List<string> GetAssetNameListFromLabels(string[] labels)
    {
        return abController.GetAssetNameListFromLabels(labels);
    }

    public List<string> GetAtlasNameListFromLabels(string[] labels)
    {
        return abController.GetAtlasNameListFromLabels(labels);
    }

    public void SyncIsDummyWriteCacheError()
    {
        abController.SyncIsDummyWriteCacheError();
    }

    /// <summary>
    /// Forwards every argument unchanged, including the optional userCard and deleteCheck flags,
    /// and returns the controller's LoadTasks handle.
    /// </summary>
    public RsAssetBundleController.LoadTasks DownloadLabel(string[] labels, bool userCard = false,
        Action<bool> callback = null, bool deleteCheck = false)
    {
        return abController.DownloadLabel(labels, userCard, callback, deleteCheck);
    }

    /// <summary>
    /// Same forwarding as DownloadLabel but through the controller's LoadLabel, without the
    /// deleteCheck option.
    /// </summary>
    public RsAssetBundleController.LoadTasks LoadLabel(string[] labels, bool userCard = false,
        Action<bool> callback = null)
    {
        return abController.LoadLabel(labels, userCard, callback);
    }

    /// <summary>
    /// Combines the two previous forwarders in one controller call; the callback receives the
    /// controller's success flag.
    /// </summary>
    public RsAssetBundleController.LoadTasks DownloadAndLoadLabel(string[] labels, bool userCard = false,
        Action<bool> callback = null)
    {
        return abController.DownloadAndLoadLabel(labels, userCard, callback);
    }

    /// <summary>
    /// Unload and cache clearing by label both go straight to the controller; nothing held in this
    /// class (card icon cache, atlas cache) is touched here.
    /// </summary>
    public void UnloadLabel(string[] labels)
    {
        abController.UnloadLabel(labels);
    }

    public void ClearCacheLabel(string[] labels)
    {
        abController.ClearCacheLabel(labels);
    }


    /// <summary>
    /// Starts the controller's download-and-load coroutine for an AudioClip at the given path on
    /// this component and returns the Coroutine handle; LoadAudioAsync below does exactly the same.
    /// </summary>
    public Coroutine LoadAudio(string assetPath, Action<AudioClip> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<AudioClip>(
            assetPath, callback));
    }

    /// <summary>
    /// 指定した音楽をダウンロード＆ロードする
    /// </summary>
    /// <param name="assetPath"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadAudioAsync(string assetPath, Action<AudioClip> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<AudioClip>(
            assetPath, callback));
    }

    /// <summary>
    /// Generic pass-throughs for one asset type each; the path is used verbatim, with no prefix
    /// added.
    /// </summary>
    public Coroutine LoadImageAsync(string assetPath, Action<Texture2D> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }
    public Coroutine LoadMaterialAsync(string assetPath, Action<Material> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// After loading, the material's shader is replaced by the one Shader.Find returns for the same
    /// shader name, so the material uses the shader resolved in the running build. A null result
    /// skips the rebind but is still passed on, and the callback is invoked without a null check,
    /// so callers must supply one.
    /// </summary>
    public Coroutine LoadMaterialAsyncShaderReAlloc(string assetPath, Action<Material> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath,
            result =>
            {
                if (result != null)
                {
                    result.shader = Shader.Find(result.shader.name);
                }
                callback(result);
            }));
    }

    /// <summary>
    /// The type-generic form of the loaders above; T only needs to be a UnityEngine.Object.
    /// </summary>
    public Coroutine LoadAssetAsync<T>(string assetPath, Action<T> callback) where T : UnityEngine.Object
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<T>(
            assetPath, callback));
    }

    /// <summary>
    /// Asks the controller whether the thumbnail bundle is cached, using the same path rule as the
    /// icon loaders: prefix from GetCardPrefixSymbol, then "_i" and the card series id. For a kira
    /// card of series 120 the path is "Images/Card/thum/cdk_i120". An unknown card id logs a
    /// warning and returns false. This differs from CardIconIsPooled, which only checks the
    /// in-memory dictionary.
    /// </summary>
    public bool CardIconIsCached(int cardId)
    {
        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            LogHelper.LogWarning("cardId = " + cardId + " is not exist!!!");
            return false;
        }
        string assetPath = "Images/Card/thum/" + GetCardPrefixSymbol(cardData) + "_i" + cardData.CardSeriesId;

        return abController.IsCached(assetPath);
    }

    // ● ログインボーナスで使用するテクスチャのロード
    public Coroutine LoadLoginRewardTexture(int assetCategoryId, int assetValue, int assetNum, Action<Material> callback)
    {
        // Ids are zero-padded to two digits with D2, which pads but never truncates: category 3,
        // value 7, count 2 gives "LoginBonus_Reward_Card_03_07_2", while value 123 stays "123".
        string assetPath = "UIParts/LoginBonus/LoginBonus_Reward_Card" + "_" + string.Format("{0:D2}", assetCategoryId) + "_" + string.Format("{0:D2}", assetValue) + "_" + assetNum;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    // ● ログインボーナス詳細で使用するテクスチャのロード
    public Coroutine LoadLoginRewardDetailTexture(int categoryId, int value, int assetNum, Action<Material> callback)
    {
        // Same naming rule as the reward texture, under the JobDetail folder: categoryId 5, value
        // 1, assetNum 2 becomes "LoginBonus_Detail_05_01_2".
        string assetPath = "UIParts/LoginBonus/JobDetail/LoginBonus_Detail" + "_" + string.Format("{0:D2}", categoryId) + "_" + string.Format("{0:D2}", value) + "_" + assetNum;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    // ● ログインボーナスの週間限定報酬のテクスチャロード
    public Coroutine LoadLoginRewardWeeklyTexture(int weekCnt, Action<Material> callback)
    {
        // weekCnt is padded to two digits, so week 4 loads "LoginBonus_Item_Week_04".
        string assetPath = "UIParts/LoginBonus/Today/LoginBonus_Item_Week" + "_" + string.Format("{0:D2}", weekCnt);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }
    // ミラージュレイドのパーソナルダメージランキングパネルのテクスチャ読み込み
    public Coroutine LoadRankingRaidPersonalBg(int raidbossId, Action<Texture> callback)
    {
        // Personal and guild ranking backgrounds differ only in the file stem; raidbossId is
        // padded to two digits, 3 becoming "_03".
        string assetPath = "UIParts/Ranking/Ranking_BGTop_RareRaidDamage" + "_" + string.Format("{0:D2}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture>(
            assetPath, callback));
    }

    // ミラージュレイドのギルドダメージランキングパネルのテクスチャ読み込み
    public Coroutine LoadRankingRaidGuildBg(int raidbossId, Action<Texture> callback)
    {
        string assetPath = "UIParts/Ranking/Ranking_BGTop_RareRaidGuildDamage" + "_" + string.Format("{0:D2}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture>(
            assetPath, callback));
    }

    // ● ログインボーナスのアニメーターファイル名のキャンペーンプレフィクスを取得
    public string GetLoginBonusCampaignAnimatorBundleName(int loginBonusId)
    {
        // Only builds a name and loads nothing; the id is padded to three digits, so 7 gives
        // "Animator_LoginBonus_Campaign_007".
        return "Animator_LoginBonus_Campaign" + "_" + string.Format("{0:D3}", loginBonusId);
    }

    // ● カードIconキャッシュ存在チェック
    public bool CardIconIsPooled(int cardId)
    {
        // Checks only this class's in-memory icon dictionary, not the controller's cache.
        return CardIconCache.ContainsKey(cardId);
    }

    public void CardIconPoolClear()
    {
    }

    /// <summary>
    /// カード画像アイコンのマテリアルを読み込む（アイコン読み込み後に各カードマテリアルに設定）
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="texture"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCardIconMaterialAsync(int cardId, UITexture texture, Action<Material> callback, bool isEffect = true)
    {
        // Stays 0 when the card is unknown, so the path falls back to series 0 with the plain "cd"
        // prefix.
        int cardSeriesId = 0;

        // A fresh material copy is made before any lookup, so every call, cache hit or not, hands
        // the callback its own material.
        Material mat = CreateCardImageMaterial();

        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            LogHelper.LogWarning("Invalid Card Id : " + cardId);
        }
        else
        {
            cardSeriesId = cardData.CardSeriesId;
        }

        // キャッシュ存在時
        if (CardIconCache.ContainsKey(cardId) == true)
        {
            // Cache hit: the callback runs synchronously inside this call and the method returns
            // null, so callers must not assume a running Coroutine.
            mat.mainTexture = CardIconCache[cardId];
            if (callback != null)
            {
                callback(mat);
            }

            return null;
        }

        // アイコン画像取得
        string assetPath = "Images/Card/thum/" + GetCardPrefixSymbol(cardData) + "_i" + cardSeriesId;
        // The two trailing false arguments are passed only by the two card-icon loaders; the other
        // card loaders use the controller's defaults.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath,
            (Texture2D result) =>
            {
                // キャッシュがなければ登録
                if (result != null && CardIconCache.ContainsKey(cardId) == false)
                {
                    // Only a non-null texture under a free key is stored; a second concurrent load
                    // of the same card finds the key taken and leaves the first texture in place.
                    CardIconCache.Add(cardId, result);
                }
                //---------------------------------------
                // エフェクト設定
                if (texture != null && isEffect == true)
                {
                    // The card effect filter is applied to the caller's UITexture only when one is
                    // given and isEffect is true; the material uses FilterAddCardEffectImage,
                    // while the texture-only loader below uses FilterAddCardEffectIcon.
                    UISupporter.FilterAddCardEffectImage(texture, cardId);
                }
                // Assigned even when the load failed, so the callback then receives a material
                // whose mainTexture is null.
                mat.mainTexture = result;
                if (callback != null)
                {
                    callback(mat);
                }
            },
            false,false //不要なリリース対策
            ));
    }

    /// <summary>
    /// カードアイコンを読み込む（キャッシュがなければアイコン画像を読み込みダウンロードが発生する）
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="texture"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCardIconAsync(int cardId, UITexture texture, Action<Texture2D> callback, bool isEffect = true)
    {
        // Card id 0 skips the master lookup, and any id missing from master data is rewritten to
        // 0, so every unknown card shares cache key 0 and the series-0 "cd_i0" thumbnail.
        CardData cardData = null;
        if (cardId != 0)
        {
            cardData = masterDataManager.Instance.GetCardData(cardId);
            if (cardData == null)
            {
                cardId = 0;
            }
        }


        // キャッシュ存在時
        if (CardIconCache.ContainsKey(cardId) == true)
        {
            // Cache hit: the cached texture goes straight to the callback and null is returned
            // instead of a Coroutine.
            if (callback != null)
            {
                callback(CardIconCache[cardId]);
            }

            return null;
        }

        // Series 0 both for card id 0 and for ids rewritten to 0 above.
        int cardSeriesId = (cardData == null) ? 0 : cardData.CardSeriesId;


        // アイコン取得
        string assetPath = "Images/Card/thum/" + GetCardPrefixSymbol(cardData) + "_i" + cardSeriesId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath,
            (Texture2D result) =>
            {
                // キャッシュがなければ登録
                if (result != null && CardIconCache.ContainsKey(cardId) == false)
                {
                    // Stored under the possibly remapped id, matching the lookup key used above.
                    CardIconCache.Add(cardId, result);
                }
                //---------------------------------------
                // エフェクト設定
                if (texture != null && isEffect == true)
                {
                    // Runs before the callback so the caller's UITexture already carries the
                    // effect when the callback fires.
                    UISupporter.FilterAddCardEffectIcon(texture, cardId);
                }
                if (callback != null)
                {
                    callback(result);
                }
            },
            false,false //不要なリリース対策
            ));
    }
    /// <summary>
    /// Removes both the in-memory icon and the controller's resource for the same path the loaders
    /// build; the path must stay in step with those loaders or the controller entry will not be
    /// released.
    /// </summary>
    public void UnloadCardIcon(int cardId)
    {
        int cardSeriesId = 0;

        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            LogHelper.LogWarning("Invalid Card Id : " + cardId);
        }
        else
        {
            cardSeriesId = cardData.CardSeriesId;
        }

        if (CardIconCache.ContainsKey(cardId) == true)
        {
            // The key is the id as passed in, with no remapping to 0 for unknown cards.
            CardIconCache.Remove(cardId);
        }

        // アイコン画像取得
        string assetPath = "Images/Card/thum/" + GetCardPrefixSymbol(cardData) + "_i" + cardSeriesId;
        // An unknown card still produces a path, series 0 with the "cd" prefix, and that is what
        // gets removed.
        abController.RemoveResource(assetPath);

    }

    //? カードのアイコンを読み込む（カードシリーズIDから）
    public Coroutine LoadCardIconAsyncBySeriesId(int cardSeriesId, Action<Texture2D> callback)
    {
        // アイコン取得
        string assetPath = "Images/Card/thum/cd_i" + cardSeriesId;
        // Uses the fixed "cd" prefix, so kira variants are never chosen by series id; series 45
        // loads "Images/Card/thum/cd_i45". This bypasses CardIconCache entirely.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }
    //? カードのアイコンをアンロードする（カードシリーズIDから）
    public void UnloadCardIconBySeriesId(int cardSeriesId)
    {
        // アイコン画像パス
        string assetPath = "Images/Card/thum/cd_i" + cardSeriesId;
        // Mirrors LoadCardIconAsyncBySeriesId's path so the same controller resource is released.
        abController.RemoveResource(assetPath);
    }

    /// <summary>
    /// シークレットカードのアイコンをシリーズIDから読み込む
    /// </summary>
    /// <param name="cardSeriesId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadSecretCardIconAsyncBySeriesId(int cardSeriesId, Action<Texture2D> callback)
    {
        // アイコン取得
        string assetPath = "Images/Secret/se_i" + cardSeriesId;
        // Secret card icons live in their own folder with an "se_i" stem, e.g. series 9 gives
        // "Images/Secret/se_i9".
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }


    /// <summary>
    /// Loads a template material from Resources and returns an Instantiate copy, so setting
    /// mainTexture on the result never alters the shared template. A missing template is logged as
    /// an error before the copy is attempted.
    /// </summary>
    private Material CreateMaterial(string path)
    {

        Material defaultMat = Resources.Load<Material>(path);
        if (defaultMat == null)
        {
            LogHelper.LogError(path + " is not Material");
        }
        return UnityEngine.Object.Instantiate<Material>(defaultMat);
    }

    /// <summary>
    /// Template for item, money and crystal images.
    /// </summary>
    private Material CreateItemImageMaterial()
    {
        return CreateMaterial("CardMaterial/item_mat");
    }

    /// <summary>
    /// Template for all card image and card icon materials.
    /// </summary>
    private Material CreateCardImageMaterial()
    {
        return CreateMaterial("CardMaterial/cd_common_mat");
    }

    /// <summary>
    /// Chooses the card file prefix: "cdk" when the card data is present and its KiraFlg is set,
    /// otherwise "cd". The truth test on cardData lets callers pass null, which then yields "cd".
    /// </summary>
    private string GetCardPrefixSymbol(CardData cardData)
    {
        // ○ nullチェック memo : アセットマネージャーテスト用のData生成時にnullが入る対応
        if (cardData && cardData.KiraFlg)
        {
            //キラ限定だったら
            return "cdk";
        }
        return "cd";
    }
    //? カードのイメージを読み込んで材料を返す
    /// <summary>
    /// カードの画像イメージを読み込んでマテリアルを返す
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="texture"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCardImageAsync(int cardId, UITexture texture, Action<Material> callback, bool isEffect = true)
    {
        // Unlike the icon loaders there is no in-memory cache here, so every call starts a
        // controller load and builds a new material.
        int cardSeriesId = 0;

        Material mat = CreateCardImageMaterial();

        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            LogHelper.LogWarning("Invalid Card Id : " + cardId);
        }
        else
        {
            cardSeriesId = cardData.CardSeriesId;
        }



        // アイコン画像取得
        string assetPath = "Images/Card/org/" + GetCardPrefixSymbol(cardData) + "_" + cardSeriesId;
        // Full-size images use the "org" folder and "_" without the "i", so a kira card of series
        // 120 loads "Images/Card/org/cdk_120".
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath,
            result =>
            {
                // エフェクト追加
                if (texture != null && isEffect == true)
                {
                    // The effect is applied inside the callback, after the load, so a UITexture
                    // passed in gets the filter even if the texture failed to load.
                    UISupporter.FilterAddCardEffectImage(texture, cardId);
                }
                mat.mainTexture = result;

                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }

    /// <summary>
    /// Releases the full-size card image using the same prefix and series rule as
    /// LoadCardImageAsync; an unknown card falls back to "cd_0".
    /// </summary>
    public void UnloadCardImage(int cardId)
    {
        int cardSeriesId = 0;

        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            LogHelper.LogWarning("Invalid Card Id : " + cardId);
        }
        else
        {
            cardSeriesId = cardData.CardSeriesId;
        }

        // アイコン画像取得
        string assetPath = "Images/Card/org/" + GetCardPrefixSymbol(cardData) + "_" + cardSeriesId;
        abController.RemoveResource(assetPath);
    }

    /// <summary>
    /// Series-id variant of the card image loader with the fixed "cd" prefix;
    /// LoadCardImaggeAsyncBySeriesId further down builds the same path and material in the same
    /// way.
    /// </summary>
    public Coroutine LoadCardImageAsyncBySeriesId(int cardSeriesId, Action<Material> callback)
    {
        Material mat = CreateCardImageMaterial();
        // アイコン取得
        string assetPath = "Images/Card/org/cd_" + cardSeriesId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                mat.mainTexture = result;
                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }

    /// <summary>
    /// Releases the path used by the two series-id image loaders.
    /// </summary>
    public void UnloadCardImageBySeriesId(int cardSeriesId)
    {
        string assetPath = "Images/Card/org/cd_" + cardSeriesId;
        abController.RemoveResource(assetPath);
    }

    /// <summary>
    /// Download only: the controller fetches the bundle without loading it into memory and reports
    /// a bool. An unknown card reports false synchronously and returns null.
    /// </summary>
    public Coroutine DownLoadCardImage(int cardId, Action<bool> callback)
    {
        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            if (callback != null)
            {
                callback(false);
            }
            return null;
        }

        Material mat = CreateCardImageMaterial();
        string assetPath = "Images/Card/org/" + GetCardPrefixSymbol(cardData) + "_" + cardData.CardSeriesId;
        // The material created just above is not handed to the callback; only the download result
        // is reported.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// Thumbnail counterpart of DownLoadCardImage, useful to pre-fetch icons so a later
    /// LoadCardIconAsync finds the bundle locally.
    /// </summary>
    public Coroutine DownLoadCardIcon(int cardId, Action<bool> callback)
    {
        LogHelper.LogWarning("PreLoadCardIcon(" + cardId + ")");

        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            if (callback != null)
            {
                callback(false);
            }
            return null;
        }

        string assetPath = "Images/Card/thum/" + GetCardPrefixSymbol(cardData) + "_i" + cardData.CardSeriesId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// Full-size counterpart of CardIconIsCached; unlike that method, an unknown card returns false
    /// without logging.
    /// </summary>
    public bool CardImageIsCached(int cardId)
    {
        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null)
        {
            return false;
        }
        string assetPath = "Images/Card/org/" + GetCardPrefixSymbol(cardData) + "_" + cardData.CardSeriesId;
        return abController.IsCached(assetPath);
    }

    public Coroutine LoadCardImaggeAsyncBySeriesId(int cardSeriesId, Action<Material> callback)
    {
        Material mat = CreateCardImageMaterial();
        string assetPath = "Images/Card/org/cd_" + cardSeriesId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                mat.mainTexture = result;
                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }

    /// <summary>
    /// 装備人数オーバー警告用カードアイコン画像読み込み
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadEquipNumOverCardIconAsync(Action<Texture2D> callback)
    {
        // Fixed placeholder thumbnail for the over-capacity warning; no id is involved.
        string assetPath = "Images/Card/thum/NotOpen";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// アバターのアイコンを読み込む
    /// </summary>
    /// <param name="avatarId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadAvatarIconAsync(int avatarId, Action<Texture2D> callback)
    {
        // アイコン取得
        string assetPath = "Images/Avatar/thum/ava_i" + avatarId;
        // Avatar icons use the "ava_i" stem in the thum folder: avatar 12 gives
        // "Images/Avatar/thum/ava_i12".
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// アバターの縦長のアイコンを読み込む
    /// </summary>
    /// <param name="avatarId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadAvatarTallIconAsync(int avatarId, Action<Texture2D> callback, bool displayFlg = true)
    {
        // アイコン取得
        string assetPath = "Images/Avatar/thum/ava_ti" + avatarId;
        // ○ ダミー非表示用アバター素材
        if (displayFlg == false)
        {
            // With displayFlg false the hidden variant is requested, e.g. "ava_ti12_off"; there is
            // no fallback to the normal image.
            assetPath += "_off";
        }
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// アバターの画像を読み込む
    /// </summary>
    /// <param name="avatarId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadAvatarImageAsync(int avatarId, Action<Texture2D> callback)
    {
        // アイコン画像取得
        string assetPath = "Images/Avatar/org/ava_" + avatarId;
        // A failed load is replaced by the default texture from Resources at
        // "Images/Avatar/ava_tiDefault", so the callback only sees null if that resource is
        // missing too.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // もしNULLだったらアバターDefaultを読み込む
                if (result == null)
                {
                    result = Resources.Load("Images/Avatar/ava_tiDefault", typeof(Texture2D)) as Texture2D;
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// ジョブ画像を読み込む
    /// </summary>
    /// <param name="JobId"></param>
    /// <param name="have"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadJobImageAsync(int JobId, bool have, Action<Texture2D> callback)
    {
        // ジョブ画像取得
        string assetPath = "Images/Job/org/job_" + JobId;
        // ○ 所持不正ジョブ職業用画像
        if (have == false)
        {
            // When the job is not owned, the "_off" variant is requested: job 8 becomes
            // "Images/Job/org/job_8_off".
            assetPath += "_off";
        }
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// 交換用のジョブ画像を読み込む
    /// </summary>
    /// <param name="JobId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadExchangeJobImageAsync(int JobId, Action<Texture2D> callback)
    {
        // Exchange job art sits beside the normal job images with an "exchange_job_" stem.
        string assetPath = "Images/Job/org/exchange_job_" + JobId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// キャラクターのアイコンを読み込む
    /// </summary>
    /// <param name="CharaId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCharaIconAsync(string CharaId, Action<Texture2D> callback)
    {
        // アイコン取得
        string assetPath = "Images/Character/thum/chara_i" + CharaId;
        // CharaId is a string and is appended as given, so any padding must already be in it.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }


    /// <summary>
    /// ノアヒント画像を読み込む
    /// </summary>
    public Coroutine LoadNoahHintAsync(int id, Action<Material> callback)
    {
        // The hint id is padded to two digits, so hint 3 loads "Tutorial_Window_NoahHint_03".
        string assetPath = "UIParts/Tutorial/Tutorial_Window_NoahHint" + "_" + string.Format("{0:D2}", id);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// 交換所の交換券のバナー画像読み込み
    /// </summary>
    public Coroutine LoadExchangeTicketBannerAsync(int id, Action<Material> callback)
    {
        // Banner and header differ only in the stem; the id is appended unpadded, e.g.
        // "ExchangeTicketHeader_5".
        string assetPath = "UIParts/Blackmarket/Exchange/ExchangeTicketBanner" + "_" + id;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// 交換所の交換券のヘッダー画像読み込み
    /// </summary>
    public Coroutine LoadExchangeTicketHeaderAsync(int id, Action<Material> callback)
    {
        string assetPath = "UIParts/Blackmarket/Exchange/ExchangeTicketHeader" + "_" + id;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// マスターデータを取得
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static Coroutine LoadMasterAsync<T>(string filename, Action<T> callback) where T : UnityEngine.Object
    {
        // Static entry point; the load itself runs on the singleton instance through
        // LoadMasterRetry.
        LogHelper.LogWarning("LoadMasterAsync( " + filename + " )");
        return RsUtil.StartCoroutineSafe(RsSingleton<RsAssetManager>.Instance, LoadMasterRetry<T>(filename, callback));
    }

    /// <summary>
    /// Tries at most three times and stops as soon as a non-null asset arrives. Each attempt is
    /// awaited before the next starts, so the callback runs once, after the last attempt, with the
    /// loaded asset or null if all three failed.
    /// </summary>
    private static IEnumerator LoadMasterRetry<T>(string filename, Action<T> callback) where T : UnityEngine.Object
    {
        T loaded = null;
        for (int cnt = 0; cnt < 3 && loaded == null; cnt++)
        {
            // The path is always "MasterData/" followed by the file name, and the ForceLocalMaster
            // flag is passed along on every attempt.
            yield return RsUtil.StartCoroutineSafe(RsSingleton<RsAssetManager>.Instance, RsSingleton<RsAssetManager>.Instance.abController.DownloadAndLoadFromResourcePath<T>(
                "MasterData/" + filename,
                delegate (T result)
                {
                    loaded = result;
                },
                RsSingleton<RsAssetManager>.Instance.ForceLocalMaster));
        }
        if (callback != null)
        {
            callback(loaded);
        }
    }

    /// <summary>
    /// Loads through the controller's LoadFromResourcePath with no download step and no retries,
    /// and does not pass ForceLocalMaster.
    /// </summary>
    public static Coroutine LoadOnlyMasterAsync<T>(string filename, Action<T> callback) where T : UnityEngine.Object
    {
        return RsUtil.StartCoroutineSafe(RsSingleton<RsAssetManager>.Instance, RsSingleton<RsAssetManager>.Instance.abController.LoadFromResourcePath("MasterData/" + filename, callback));
    }

    /// <summary>
    /// For prefabs, every material on every renderer, including inactive children, gets its shader
    /// rebound by name through Shader.Find; other asset types pass straight through. Sprites and
    /// fonts are left alone here, unlike the generic LoadAsync&lt;T&gt;.
    /// </summary>
    public Coroutine LoadAsync(string filename, Action<UnityEngine.Object> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<UnityEngine.Object>(
            filename,
            delegate (UnityEngine.Object result)
            {

                GameObject go = result as GameObject;
                if (go != null)
                {
                    foreach (Renderer renderer in go.transform.GetComponentsInChildren<Renderer>(true))
                    {
                        if (renderer.sharedMaterials != null)
                        {
                            foreach (Material mat in renderer.sharedMaterials)
                            {
                                if (mat != null)
                                {
                                    mat.shader = Shader.Find(mat.shader.name);
                                }
                            }
                        }
                    }
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// Synchronous load from the controller followed by the same fix-ups as the async loaders:
    /// shaders rebound, reference atlases pointed at their real atlases, and bitmap fonts passed to
    /// FontManager.Replace. Non-GameObject results are returned untouched.
    /// </summary>
    public T Load<T>(string filename) where T : UnityEngine.Object
    {
        T result = abController.LoadResource<T>(filename);
        GameObject go = result as GameObject;
        if (go != null)
        {
            foreach (Renderer renderer in go.transform.GetComponentsInChildren<Renderer>(true))
            {
                if (renderer.sharedMaterials != null)
                {
                    foreach (Material mat in renderer.sharedMaterials)
                    {
                        if (mat != null)
                        {
                            mat.shader = Shader.Find(mat.shader.name);
                        }
                    }
                }
            }
            foreach (UISprite sprite in go.transform.GetComponentsInChildren<UISprite>(true))
            {
                if (sprite.atlas != null)
                {
                    Debug.LogWarning("LoadAsync atlas=" + sprite.atlas + " name=" + sprite.atlas.name, false);
                    // A sprite whose atlas name ends with "_ref" uses a reference atlas; its
                    // replacement is set to the real atlas from GetAtlas only when none is set
                    // yet, so an existing link is kept. GetAtlas strips "_ref" to find the cache
                    // entry, so "Menu_ref" resolves to the atlas cached as "Menu".
                    if (sprite.atlas.name.EndsWith("_ref"))
                    {
                        if (sprite.atlas.replacement == null)
                        {
                            sprite.atlas.replacement = RsSingleton<RsAssetManager>.Instance.GetAtlas(sprite.atlas.name, true);
                        }
                    }
                }
            }
            foreach (UILabel label in go.transform.GetComponentsInChildren<UILabel>(true))
            {
                if (label.bitmapFont != null)
                {
                    // Here the font asset itself is handed to FontManager.Replace, while the
                    // generic LoadAsync<T> calls SetFont on each label instead.
                    RsSingleton<FontManager>.Instance.Replace(label.bitmapFont);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Generic loader with the full prefab fix-up. Unlike Load&lt;T&gt;, it assigns the real atlas
    /// directly to sprite.atlas rather than setting the reference atlas's replacement. The callback
    /// is invoked without a null check, so one must be given.
    /// </summary>
    public Coroutine LoadAsync<T>(string filename, Action<T> callback) where T : UnityEngine.Object
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<T>(
            filename,
            delegate (T result)
            {

                GameObject go = result as GameObject;
                if (go != null)
                {
                    foreach (Renderer renderer in go.transform.GetComponentsInChildren<Renderer>(true))
                    {
                        if (renderer.sharedMaterials != null)
                        {
                            foreach (Material mat in renderer.sharedMaterials)
                            {
                                if (mat != null)
                                {
                                    mat.shader = Shader.Find(mat.shader.name);
                                }
                            }
                        }
                    }
                    foreach (UISprite sprite in go.transform.GetComponentsInChildren<UISprite>(true))
                    {
                        if (sprite.atlas != null)
                        {
                            Debug.LogWarning("LoadAsync atlas=" + sprite.atlas + " name=" + sprite.atlas.name, false);
                            if (sprite.atlas.name.EndsWith("_ref"))
                            {
                                // If GetAtlas finds no cached atlas it returns null, and the
                                // sprite's atlas is set to null.
                                sprite.atlas = RsSingleton<RsAssetManager>.Instance.GetAtlas(sprite.atlas.name, true);
                            }
                        }
                    }
                    foreach (UILabel label in go.transform.GetComponentsInChildren<UILabel>(true))
                    {
                        if (label.bitmapFont != null)
                        {
                            // Each label with a bitmap font is passed to FontManager.SetFont,
                            // rather than the font being replaced as in Load<T>.
                            RsSingleton<FontManager>.Instance.SetFont(label);
                        }
                    }
                }
                callback(result);
            }));
    }

    /// <summary>
    /// Loads a UI prefab through LoadAsync&lt;GameObject&gt;, so its atlases and fonts are already
    /// rebound, then instantiates it. The instance is attached to parent when one is given and
    /// always ends up with an AutoReleaseController. Its panel depths are then placed above the
    /// enclosing UIBase.
    /// </summary>
    public Coroutine LoadUIAsync(string filename, Action<GameObject> callback, UnityEngine.Object parent, bool _isLockedMaxDepth = true)
    {

        return LoadAsync(
            filename,
            delegate (GameObject x)
            {
                GameObject go = UnityEngine.Object.Instantiate(x);
                if (parent != null)
                {
                    RsUtil.Attach(go, parent);
                }

                var bomber = go.GetComponent<AutoReleaseController>();
                if (bomber == null)
                {
                    go.AddComponent<AutoReleaseController>();
                }

                // GetComponentInParent also checks the new object itself, so a prefab that is a
                // UIBase uses its own depth values.
                UIBase ui = go.GetComponentInParent<UIBase>();
                if (ui != null)
                {
                    ui.isLockedMaxDepth = _isLockedMaxDepth;

                    // Nested panels are renumbered starting one above this UIBase's current
                    // maxDepth, keeping its sortingOrder, so a loaded part draws above what the
                    // window already shows.
                    int base_depth = ui.maxDepth;

                    // パネルのソートをネストの数で設定
                    UIBase.NormalizePanelDepth(go, ui.sortingOrder, base_depth + 1);
                }
                if (callback != null)
                {
                    callback(go);
                }
            });
    }

    /// <summary>
    /// For Spine skeleton data, each material in each atlas asset gets its shader rebound by name.
    /// A shader name that Shader.Find cannot resolve is logged and the material's shader is still
    /// set to the null result.
    /// </summary>
    public Coroutine LoadAvatarSkeletonAsync(string filename, Action<SkeletonDataAsset> callback)
    {
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<SkeletonDataAsset>(
            filename,
            delegate (SkeletonDataAsset result)
            {
                if (result != null && result.atlasAssets != null)
                {
                    foreach (AtlasAsset asset in result.atlasAssets)
                    {
                        if (asset.materials != null)
                        {
                            foreach (Material mat in asset.materials)
                            {
                                Shader sh = Shader.Find(mat.shader.name);
                                if (sh == null)
                                {
                                    LogHelper.LogWarning("Shader Not Found!   : " + mat.shader.name);
                                }
                                mat.shader = sh;
                            }
                        }
                    }
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// Synchronous load with no shader rebinding, unlike LoadAvatarSkeletonAsync.
    /// </summary>
    public SkeletonDataAsset LoadAvatarSkeleton(string filename)
    {
        return abController.LoadResource<SkeletonDataAsset>(filename);
    }

    /// <summary>
    /// メダルパークインデックス用の背景画像を読み込み
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMedalParkBannerAsync(string filename, Action<Texture2D> callback)
    {
        // フルパス作成必須
        string assetPath = "UIParts/MedalPark/Banner/MedalPark_BG_" + filename;
        // The caller passes only the suffix; "UIParts/MedalPark/Banner/MedalPark_BG_" is always
        // prefixed.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(assetPath, callback));
    }

    /// <summary>
    /// アビリティ詳細の画像（512）が既にキャッシュ済みかを取得
    /// </summary>
    public bool AbilityOrgImageIsCached(int AbilityId)
    {
        // Same path as LoadAbilityOrgImageAsync, so a true result means that loader will find the
        // bundle cached.
        string assetPath = "Images/Ability/org/ability_o" + AbilityId;
        return abController.IsCached(assetPath);
    }

    /// <summary>
    /// アビリティ詳細の画像（512）を読み込み
    /// </summary>
    public Coroutine LoadAbilityOrgImageAsync(int AbilityId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Ability/org/ability_o" + AbilityId;
        // Ability art comes in three forms: "org/ability_o<id>" for the large detail image,
        // "thum/ability_i<id>" for the icon and "image/ability_<id>" for the plain image.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAbilityIconAsync(int AbilityId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Ability/thum/ability_i" + AbilityId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAbilityOtherIconAsync(string Name, Action<Texture2D> callback)
    {
        // Name-based icons share the thum folder; LoadJobMasterIconAsync below goes one step
        // further and takes the whole file name.
        string assetPath = "Images/Ability/thum/ability_" + Name;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// 称号専用のアイコンがあるのでそれを読み込む処理
    /// </summary>
    public Coroutine LoadJobMasterIconAsync(string _name, Action<Texture2D> callback)
    {
        string assetPath = "Images/Ability/thum/" + _name;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAbilityImageAsync(int AbilityId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Ability/image/ability_" + AbilityId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }


    /// <summary>
    /// The int and string overloads build the same "Images/Ability/image/ability_" path as the
    /// Texture2D loaders but request a Material from it.
    /// </summary>
    public Coroutine LoadAbilityMatAsync(int AbilityId, Action<Material> callback)
    {
        string assetPath = "Images/Ability/image/ability_" + AbilityId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }


    public Coroutine LoadAbilityMatAsync(string AbilityName, Action<Material> callback)
    {
        string assetPath = "Images/Ability/image/ability_" + AbilityName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAbilityImageAsync(string Name, Action<Texture2D> callback)
    {
        string assetPath = "Images/Ability/image/ability_" + Name;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAbilityEffectTypeIconAsync(int AbilityEffectTypeId, Action<Texture2D> callback)
    {
        // Effect type icons are looked up by type id, e.g. type 2 loads
        // "Images/AssistEffect/AssistEffect_2".
        string assetPath = "Images/AssistEffect/AssistEffect_" + AbilityEffectTypeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadRewardFriendAddIconAsync(Action<Texture2D> callback)
    {
        // Fixed paths for the friend-add reward; the "_i" suffix marks the icon and the bare name
        // the larger image.
        string assetPath = "UIParts/icon/RewardFriendAdd_i";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadRewardFriendAddImageAsync(Action<Texture2D> callback)
    {
        string assetPath = "UIParts/icon/RewardFriendAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するフルムーンフィーバーゲージアイテムのアイコンを読み込む
    /// </summary>
    public Coroutine LoadItemIconAsync(int itemId, Action<Texture2D> callback)
    {
        // Any failed item icon is replaced by the "Images/Card/thum/Empty" texture from Resources
        // before the callback runs.
        string assetPath = "Images/Item/thum/item_i" + itemId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }


    /// <summary>
    /// ミラージュガチャで参照するアイテムセットのアイテム画像を読み込む
    /// </summary>
    public Coroutine LoadItemSetIconAsync(int shopExchangeId, Action<Texture2D> callback)
    {
        // Item-set art is keyed by the shop exchange id, and shares the Empty fallback used by the
        // item icon loader.
        string assetPath = "Images/Item/org/exchange_item_set_" + shopExchangeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// トレジャーアイテム画像を取得
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadItemImageAsync(int itemId, Action<Material> callback)
    {
        // Builds an item material copy and puts the loaded texture on it, or the Empty fallback on
        // failure.
        Material mat = CreateItemImageMaterial();

        string assetPath = "Images/Item/org/item_" + itemId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                mat.mainTexture = result;


                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }

    public void UnloadItemImage(int itemId)
    {
        // Releases the path built by the Material-returning LoadItemImageAsync.
        string assetPath = "Images/Item/org/item_" + itemId;
        abController.RemoveResource(assetPath);
    }

    /// <summary>
    /// 炎を付けないトレジャーアイテム画像を取得
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadItemImageNoFlameAsync(int itemId, Action<Texture2D> callback)
    {
        // The "noflame" loaders differ in whether a fallback applies: this Texture2D version and
        // the icon version below pass a failed result on as null, while the Material overload
        // substitutes the Empty texture.
        string assetPath = "Images/Item/noflame/item_" + itemId + "_noflame";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// 炎を付けないトレジャーアイテムのアイコンを取得
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadItemIconNoFlameAsync(int itemId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Item/noflame/item_i" + itemId + "_noflame";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// 炎を付けないトレジャーアイテム画像を取得
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadItemImageNoFlameAsync(int itemId, Action<Material> callback)
    {
        // Overload of the Texture2D loader above, told apart only by the callback type; it wraps
        // the result in an item material and uses the Empty fallback.
        Material mat = CreateItemImageMaterial();

        string assetPath = "Images/Item/noflame/item_" + itemId + "_noflame";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                mat.mainTexture = result;

                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }


    /// <summary>
    /// ミラージュレイド画像を取得
    /// </summary>
    /// <param name="raidbossId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMirageRaidAsync(int raidbossId, Action<Texture2D> callback)
    {
        // raidbossId is appended without padding, e.g. "mirageRaid_4".
        string assetPath = "Images/MirageRaid/mirageRaid_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュ報酬アイテム画像（大）を取得
    /// </summary>
    /// <param name="areaId"></param>
    /// <param name="itemNum"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMirageCompItemBigAsync(int areaId, int itemNum, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        // Large and small comp-item images differ in folder and stem: area 2, item 5 gives
        // "org/compitem_2_5" and "thum/compitem_i2_5".
        string assetPath = "Images/CompItem/org/compitem_" + areaId + "_" + itemNum;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュ報酬アイテム画像（小）を取得
    /// </summary>
    /// <param name="areaId"></param>
    /// <param name="itemNum"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMirageCompItemSmallAsync(int areaId, int itemNum, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        string assetPath = "Images/CompItem/thum/compitem_i" + areaId + "_" + itemNum;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    //[ 702 ] レイド画像読込
    public Coroutine LoadMirageRaidbossImageAsync(int raidbossId, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        // raidbossId is padded to two digits, so 7 loads "Event_Mirage_Raid_Panel_07".
        string assetPath = "Images/MirageRaid/RaidList/Event_Mirage_Raid_Panel" + "_" + string.Format("{0:D2}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    //[ クエストプロフィールエリアレイドボス画像 ] レイド画像読込
    public Coroutine LoadProfileRaidbossImageAsync(int raidbossId, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        string assetPath = "Images/ProfileRaid/profileraid_1";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// 世界マップ画像を取得
    /// </summary>
    /// <param name="worldId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadWorldMapImageAsync(int worldId, Action<Texture2D> callback)
    {
        // No separator before the padded id: world 2 loads "Background_World02".
        string assetPath = "UIParts/BackGround/Background_World" + "" + string.Format("{0:D2}", worldId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadWorldMapTopImageAsync(int worldId, Action<Texture2D> callback)
    {
        // Top and bottom area-map images pad the world id to three digits, e.g.
        // "Quest_AreaMapTop_002" and "Quest_AreaMapUnder_002".
        string assetPath = "UIParts/Quest/AreaMap/Quest_AreaMapTop" + "_" + string.Format("{0:D3}", worldId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadWorldMapBottomImageAsync(int worldId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Quest/AreaMap/Quest_AreaMapUnder" + "_" + string.Format("{0:D3}", worldId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadAreaDetailImageAsync(int areaId, Action<Texture2D> callback)
    {
        // Area header uses three-digit padding, e.g. area 15 gives "Quest_DetailHeader_015".
        string assetPath = "UIParts/Quest/AreaHeader/Quest_DetailHeader" + "_" + string.Format("{0:D3}", areaId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// レイド討伐バナー画像を取得
    /// </summary>
    /// <param name="raidbossId"></param>
    /// <param name="callback"></param>
    public Coroutine LoadRaidKillImageAsync(int raidbossId, Action<Texture2D> callback)
    {
        // Boss id padded to three digits: 21 becomes "Quest_RaidBanner_021".
        string assetPath = "UIParts/Quest/AreaSubjugationMisson/Quest_RaidBanner" + "_" + string.Format("{0:D3}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// Types 1 and below load the unsuffixed stage list panel; higher types append a two-digit
    /// suffix, so type 3 loads "Quest_Panel_CommonStageList_03".
    /// </summary>
    public Coroutine LoadWorldStageBannerImageAsync(int type, Action<Material> callback)
    {
        string assetPath = "UIParts/Quest/Quest_Panel_CommonStageList";
        if (type > 1)
            assetPath += "_" + string.Format("{0:D2}", type);

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }


    /// <summary>
    /// お金のアイコンを取得
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMoneyIconAsync(Action<Texture2D> callback)
    {
        // Money icon with the shared Empty-texture fallback when loading fails.
        string assetPath = "UIParts/Money/thum/moneythum";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// Same fallback rule as the icon, wrapped in a new item material.
    /// </summary>
    public Coroutine LoadMoneyImageAsync(Action<Material> callback)
    {
        Material mat = CreateItemImageMaterial();

        string assetPath = "UIParts/Money/org/money";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                mat.mainTexture = result;


                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }

    /// <summary>
    /// クリスタルのアイコンを取得
    /// </summary>
    /// <param name="assetValue"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCristalIconAsync(int assetValue, Action<Texture2D> callback)
    {
        // Crystal art is keyed by assetValue: value 2 loads "Images/Money/thum/crystal_i2" as icon
        // and "org/crystal_2" as image.
        string assetPath = "Images/Money/thum/crystal_i" + assetValue;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }


    /// <summary>
    /// クリスタルの画像を取得
    /// </summary>
    /// <param name="assetValue"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCristalImageAsync(int assetValue, Action<Texture2D> callback)
    {
        string assetPath = "Images/Money/org/crystal_" + assetValue;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// クリスタルの画像をマテリアルで取得
    /// </summary>
    /// <param name="assetValue"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadCristalImageMatAsync(int assetValue, Action<Material> callback)
    {
        // Material form of the crystal image, with the Empty-texture fallback the plain Texture2D
        // loader does not have.
        Material mat = CreateItemImageMaterial();
        string assetPath = "Images/Money/org/crystal_" + assetValue;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定　
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                mat.mainTexture = result;
                if (callback != null)
                {
                    callback(mat);
                }
            }));
    }

    /// <summary>
    /// ミラージュレイドで参照する装備枠拡張アイテムのアイコンを取得
    /// </summary>
    public Coroutine LoadArmEquipAddIconAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardArmAdd_i";
        // The reward-extension loaders from here down each pair a fixed icon path ending in "_i"
        // with the same path without it for the larger image.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照する装備枠拡張アイテムの画像を取得
    /// </summary>
    public Coroutine LoadArmEquipAddImageAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardArmAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュガチャで参照するマテリアル指令書アイテムのアイコンを取得
    /// </summary>
    public Coroutine LoadMatCmdAddIconAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardMatCmdAdd_i";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュガチャで参照するマテリアル指令書アイテムの画像を取得
    /// </summary>
    public Coroutine LoadMatCmdAddImageAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardMatCmdAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するマテリアル補給アイテムのアイコンを取得
    /// </summary>
    public Coroutine LoadMatSupAddIconAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardMatSupAdd_i";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するマテリアル補給アイテムの画像を取得
    /// </summary>
    public Coroutine LoadMatSupAddImageAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardMatSupAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するデッキカード枠拡張のアイテムのアイコンを取得
    /// </summary>
    public Coroutine LoadCardNumAddIconAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardDeckAdd_I";
        // This icon path ends in an upper-case "_I", unlike the other reward icons.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するデッキカード枠拡張のアイテムの画像を取得
    /// </summary>
    public Coroutine LoadCardNumAddImageAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardDeckAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するデッキコスト枠拡張のアイテムのアイコンを取得
    /// </summary>
    public Coroutine LoadDeckCostAddIconAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardDeckCostAdd_i";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// ミラージュレイドで参照するデッキコスト枠拡張のアイテムの画像を取得
    /// </summary>
    public Coroutine LoadDeckCostAddImageAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RewardDeckCostAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAbilityIconAsync(Action<Texture2D> callback)
    {
        // デフォルト
        string assetPath = "Images/icon/RewardDeckCostAdd_i";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// +20オートドロップ増加のアイコンを取得
    /// </summary>
    public Coroutine LoadRushStock20IconAsync(Action<Texture2D> callback)
    {
        // デフォルト
        string assetPath = "UIParts/Quest/rush_20";
        // Fixed icons for the +20 and +100 stock items, loaded from the Quest UI folder.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// +100オートドロップ増加のアイコンを取得
    /// </summary>
    public Coroutine LoadRushStock100IconAsync(Action<Texture2D> callback)
    {
        // デフォルト
        string assetPath = "UIParts/Quest/rush_100";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// フルムーンフィーバーゲージのアイコンを読み込む
    /// </summary>
    public Coroutine LoadFullmoonFeverGaugeIconAsync(Action<Texture2D> callback)
    {
        // Fullmoon fever icon and image both fall back to the Empty texture on failure.
        string assetPath = "UIParts/OtherItem/thum/fullmoonfever";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// フルムーンフィーバーゲージの画像を読み込む
    /// </summary>
    public Coroutine LoadFullmoonFeverGaugeImageAsync(Action<Texture2D> callback)
    {
        string assetPath = "UIParts/OtherItem/org/fullmoonfever";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath,
            delegate (Texture2D result)
            {
                // アイテム画像がなかった場合はデフォルト画像を設定
                if (result == null)
                {
                    result = Resources.Load("Images/Card/thum/Empty", typeof(Texture2D)) as Texture2D;
                }
                if (callback != null)
                {
                    callback(result);
                }
            }));
    }

    /// <summary>
    /// レイドボスの通常アイコンを読み込む
    /// </summary>
    public Coroutine LoadRaidbossIconAsync(int raidbossId, Action<Texture2D> callback)
    {
        // Raid boss art under UIParts/Raidboss/Icon uses three stems: "Raidboss_i<id>",
        // "Raidboss_ImageIcon_<id>" and "Raidboss_SepiaIcon_<id>", with unpadded ids.
        string assetPath = "UIParts/Raidboss/Icon/Raidboss_i" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadRaidbossImageIconAsync(int raidbossId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Raidboss/Icon/Raidboss_ImageIcon_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }
    /// <summary>
    /// レイドボスのイメージを読み込む
    /// </summary>
    public Coroutine LoadRaidbossSubjugationImageAsync(int raidbossId, Action<Texture2D> callback)
    {
        // Subjugation station image keyed by the unpadded boss id.
        string assetPath = "UIParts/MonsterSubjugationStation/RaidImage/Raidboss_SubjugationImage_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadSubjugationRaidbossImageIconAsync(int raidbossId, Action<Texture2D> callback)
    {
        // This loader and LoadRaidSubjugationMissionImageMatAsync share one path and differ only
        // in the requested type, Texture2D versus Material; the id is padded to three digits.
        string assetPath = "UIParts/Raid/RaidSubjugationMission/RaidSubjugationMission_Raid" + "_" + string.Format("{0:D3}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadRaidSubjugationMissionImageMatAsync(int raidbossId, Action<Material> callback)
    {
        string assetPath = "UIParts/Raid/RaidSubjugationMission/RaidSubjugationMission_Raid" + "_" + string.Format("{0:D3}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レイドボスの通常アイコンを読み込む
    /// </summary>
    public Coroutine LoadRaidbossImageMatIconAsync(int raidbossId, Action<Material> callback)
    {
        // Same path as LoadRaidbossImageIconAsync, requested as a Material.
        string assetPath = "UIParts/Raidboss/Icon/Raidboss_ImageIcon_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レイドボスのセピアアイコンを読み込む
    /// </summary>
    public Coroutine LoadRaidbossSepiaIconAsync(int raidbossId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Raidboss/Icon/Raidboss_SepiaIcon_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レイドボスのセピアアイコンを読み込む
    /// </summary>
    public Coroutine LoadRaidbossSepiaMatIconAsync(int raidbossId, Action<Material> callback)
    {
        // Material form of the sepia icon path above.
        string assetPath = "UIParts/Raidboss/Icon/Raidboss_SepiaIcon_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レイドリストのレイド自身の画像を取得
    /// </summary>
    /// <returns></returns>
    public Coroutine LoadRaidListSelfAsync(int raidBossId, Action<Texture2D> callback)
    {
        // The Texture2D and Material forms use different stems: "Self/raidself_<id>" versus
        // "Self/raidlist_self_<id>".
        string assetPath = "UIParts/RaidList/Self/raidself" + "_" + raidBossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    public Coroutine LoadRaidListSelfMaterialAsync(int raidBossId, Action<Material> callback)
    {
        string assetPath = "UIParts/RaidList/Self/raidlist_self" + "_" + raidBossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// レイドリストのレイド支援中の画像を取得
    /// </summary>
    /// <returns></returns>
    public Coroutine LoadRaidListSupportAsync(int raidBossId, Action<Texture2D> callback)
    {
        // Support banners likewise differ between forms: "Normal/raidlist_<id>" and
        // "Normal/raidlist_Cheer_<id>".
        string assetPath = "UIParts/RaidList/Normal/raidlist" + "_" + raidBossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    public Coroutine LoadRaidListSupportMaterialAsync(int raidBossId, Action<Material> callback)
    {
        string assetPath = "UIParts/RaidList/Normal/raidlist_Cheer" + "_" + raidBossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// レイドリストのあなたの討伐を希望中の画像を取得
    /// </summary>
    /// <returns></returns>
    public Coroutine LoadRaidListGuyAsync(int raidBossId, Action<Texture2D> callback)
    {
        // Banner for raids awaiting the player, in the Guy folder.
        string assetPath = "UIParts/RaidList/Guy/raidGuy" + "_" + raidBossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// レイドバトルリザルトウィンドウに表示する画像を取得
    /// </summary>
    /// <returns></returns>
    public Coroutine LoadRaidResultAsync(int raidbossId, Action<Texture2D> callback, bool clearFlg = false)
    {
        // With clearFlg true the "_off" variant is requested: boss 6 gives "raidResult_6_off".
        string assetPath = "Images/Raidboss/RaidResult/raidResult" + "_" + raidbossId;
        if (clearFlg == true)
        {
            assetPath += "_off";
        }

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    /// <summary>
    /// レイドサムネイル画像取得
    /// </summary>
    /// <param name="raidbossId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadRaidbossResultThumbAsync(int raidbossId, Action<Texture2D> callback)
    {
        // Thumbnail ids are padded to three digits; the Material loader below shares this exact
        // path.
        string assetPath = "UIParts/Raid/RaidResultThumbnail/Raid_Result_Thumbnail" + "_" + string.Format("{0:D3}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    public Coroutine LoadRaidbossResultThumbMaterialAsync(int raidbossId, Action<Material> callback)
    {
        string assetPath = "UIParts/Raid/RaidResultThumbnail/Raid_Result_Thumbnail" + "_" + string.Format("{0:D3}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }
    /// <summary>
    /// レイド討伐完了画像取得
    /// </summary>
    /// <param name="raidbossId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadRaidbossDownAsync(int raidbossId, Action<Texture2D> callback)
    {
        // Killed-boss art keyed by the unpadded boss id; the Material form shares the path.
        string assetPath = "UIParts/Raid/RaidSubjugationFix/Raid_Result_Boss_Killed" +"_"+ raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    public Coroutine LoadRaidbossDownMaterialAsync(int raidbossId, Action<Material> callback)
    {
        string assetPath = "UIParts/Raid/RaidSubjugationFix/Raid_Result_Boss_Killed" + "_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }
    /// <summary>
    /// アバターガチャのバナー画像を取得
    /// </summary>
    public Coroutine LoadAvatarGachaListBannerAsync(int gachaThemeId, Action<Material> callback)
    {
        // Avatar gacha art is keyed by theme id with no padding, in three stems: list banner, main
        // title and main image.
        string assetPath = "UIParts/Gacha/Avatar/Gacha_Panel_AvatarList_" + gachaThemeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }
    /// <summary>
    /// アバターガチャの回すウィンドウ用のタイトル画像を取得
    /// </summary>
    public Coroutine LoadAvatarGachaMainTitleAsync(int gachaThemeId, Action<Material> callback)
    {
        string assetPath = "UIParts/Gacha/Avatar/Gacha_Avatar_MainTitle_" + gachaThemeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }
    /// <summary>
    /// アバターガチャの回すウィンドウ用のアバター画像を取得
    /// </summary>
    /// <returns></returns>
    public Coroutine LoadAvatarGachaMainImageAsync(int gachaThemeId, Action<Material> callback)
    {
        string assetPath = "UIParts/Gacha/Avatar/Gacha_Avatar_MainImage_" + gachaThemeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// ステップアップガチャの盤を取得
    /// </summary>
    public Coroutine LoadGachaStepUpMaterialAsync(string gachaTypeName, int imageId, Action<Material> callback)
    {
        // The image id is zero-based on the caller's side: id 0 with type "Normal" loads
        // "Gacha_StepUp_Board_Normal_01".
        string assetPath = "UIParts/Gacha/StepUp/Gacha_StepUp_Board_" + gachaTypeName + "_" + string.Format("{0:D2}", imageId + 1);
        LogHelper.Log("StepUpGacha : assetPath : " + assetPath);

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }
    /// <summary>
    /// ガチャ用ボールのTexture2Dを取得
    /// </summary>
    public Coroutine LoadGachaBallAsync(int rare, Action<Texture> callback)
    {
        // Maps rarity to the ball colour: STAR3 Bronze, STAR4 Silver, STAR5 Gold, STAR6 Niji.
        string ext = string.Empty;
        switch (rare)
        {
            case (int)CardData.eCardRare.STAR3:
                ext = "Bronze";
                break;
            case (int)CardData.eCardRare.STAR4:
                ext = "Silver";
                break;
            case (int)CardData.eCardRare.STAR5:
                ext = "Gold";
                break;
            case (int)CardData.eCardRare.STAR6:
                ext = "Niji";
                break;
        }
        // Any other rarity calls the callback with null synchronously and returns null; the
        // callback is invoked without a null check here.
        if (ext == string.Empty)
        {
            callback(null);
            return null;
        }

        string assetPath = "AnimatorTimeline/Sources/Images/Gacha/UIGachaRareBall_" + ext;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture>(
           assetPath, callback));
    }

    #region Quest

    /// <summary>
    /// フィールド
    /// </summary>
    /// <param name="field"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadQuestFieldBGAsync(int field, int stage, Action<Texture2D> callback)
    {
        // Field and stage are padded to three and two digits: field 7, stage 3 gives
        // "a007_03_2dbg".
        string fieldPadded = string.Format("{0:D3}", field);
        string stagePadded = string.Format("{0:D2}", stage);

        string fieldBGString = "a" + fieldPadded + "_" + stagePadded + "_2dbg";
        string assetPath = "UIParts/Quest/FieldBG/" + fieldBGString;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    /// <summary>
    /// フィールド
    /// </summary>
    /// <param name="field"></param>
    /// <param name="stage"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadQuestFieldPrefabAsync(int field, int stage, Action<UnityEngine.Object> callback)
    {
        // Same padding as the background, giving "Prefab/QuestField/Stage_a007_03".
        string fieldPadded = string.Format("{0:D3}", field);
        string stagePadded = string.Format("{0:D2}", stage);

        string fieldBGString = "Stage_a" + fieldPadded + "_" + stagePadded;
        string assetPath = "Prefab/QuestField/" + fieldBGString;
        // The Action<UnityEngine.Object> callback binds to the non-generic LoadAsync, so this
        // prefab only gets shader rebinding, not atlas or font replacement.
        return LoadAsync(assetPath, callback);
    }

    /// <summary>
    /// イベントクエストバナー
    /// </summary>
    /// <returns></returns>
    public Coroutine LoadEventBannerAsync(int bannerId, Action<Material> callback)
    {
        // Banner id padded to three digits, e.g. 9 gives "Quest_Banner_Event_009".
        string assetPath = "UIParts/Quest/EventBanner/Quest_Banner_Event" + "_" + string.Format("{0:D3}", bannerId);
        LogHelper.LogWarning("@@ assetPath = " + assetPath);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// エリアクエストバナー
    /// </summary>
    /// <param name="areaId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadAreaBannerAsync(int areaId, Action<Texture2D> callback)
    {
        // This Texture2D overload uses the short "areaBanner_<id>" name; the Material overload
        // below uses a different, padded name.
        string assetPath = "UIParts/Quest/AreaBanner/areaBanner_" + areaId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath(
            assetPath, callback));
    }

    public Coroutine LoadAreaBannerAsync(int areaId, bool isClear, Action<Material> callback)
    {
        // Area 5 cleared gives "Quest_AreaBanner_Area_005_Clear"; not cleared gives "_NotClear".
        string assetPath = "UIParts/Quest/AreaBanner/Quest_AreaBanner_Area" + "_" + string.Format("{0:D3}", areaId);
        assetPath += isClear ? "_Clear" : "_NotClear";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    public Coroutine LoadAreaRewardAsync(int areaId, bool isClear, Action<Material> callback)
    {
        // Reward banner follows the same padding and Clear or NotClear suffix as the area banner.
        string assetPath = "UIParts/Quest/AreaBanner/Quest_AreaBanner_Reward" + "_" + string.Format("{0:D3}", areaId);
        assetPath += isClear ? "_Clear" : "_NotClear";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// エリアイメージ
    /// </summary>
    /// <param name="areaId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadAreaImageAsync(int areaId, Action<Material> callback)
    {
        // Area background image with a three-digit id, e.g. "Quest_AreaImage_012".
        string assetPath = "UIParts/Quest/AreaBGImage/Quest_AreaImage" + "_" + string.Format("{0:D3}", areaId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// エリアヘッダー
    /// </summary>
    public Coroutine LoadAreaHeaderAsync(int areaId, Action<Texture2D> callback)
    {
        // Header and wanted-raid images take the unpadded id directly after the stem.
        string assetPath = "UIParts/Quest/AreaHeader/areaHeader_" + areaId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// 指名手配
    /// </summary>
    public Coroutine LoadQuestWantedRaidAsync(int raidId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Quest/WantedRaid/questWantedRaid_" + raidId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// フォーカス時に表示するポップアップバナー
    /// </summary>
    public Coroutine LoadPopupBannerAsync(string bannerPath, Action<Texture2D> callback)
    {
        // The caller supplies the suffix after "Quest_Popup_".
        string assetPath = "UIParts/Quest/PopupBanner/Quest_Popup_" + bannerPath;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ステージクリア報酬追加ウィンドウ表示マテリアルロード
    /// </summary>
    public Coroutine LoadQuestClearRewardWindowImageMatAsync(string imgName, Action<Material> callback)
    {
        // imgName is a path relative to "UIParts/Quest/"; both this Material loader and the
        // Texture2D one below load the same path.
        string assetPath = "UIParts/Quest/" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }
    /// <summary>
    /// ステージクリア報酬追加ウィンドウ表示イメージロード
    /// </summary>
    public Coroutine LoadQuestClearRewardWindowImageAsync(string imgName, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Quest/" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    public Coroutine LoadQuestEventBannerImageMatAsync(string imgName, Action<Material> callback)
    {
        // Event banners by name; the "Off" loader below adds "_Off" to the same stem, so both
        // variants must exist per name.
        string assetPath = "UIParts/Quest/EventBanner/Quest_Banner_Event_" + imgName;
        LogHelper.Log("LoadQuestEventBannerImageMatAsync - assetPath : " + assetPath);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    public Coroutine LoadQuestEventOffBannerImageMatAsync(string imgName, Action<Material> callback)
    {
        string assetPath = "UIParts/Quest/EventBanner/Quest_Banner_Event_" + imgName + "_Off";
        LogHelper.Log("LoadQuestEventOffBannerImageMatAsync - assetPath : " + assetPath);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    public Coroutine LoadQuestCampaignBannerImageMatAsync(string imgName, Action<Material> callback)
    {
        // Campaign banners by name in their own folder.
        string assetPath = "UIParts/Quest/CampaignBanner/Quest_Banner_Campaign_" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    #endregion
    #region League
    /// <summary>
    /// リーグランクのアイコン画像（小）を読み込む
    /// </summary>
    /// <param name="rankId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadLeagueRankIconAsync(int rankId, Action<Texture2D> callback)
    {
        // League rank art: small "thum/league_rank_i<id>" and large "org/league_rank_<id>".
        string assetPath = "Images/League/thum/league_rank_i" + rankId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    /// <summary>
    /// リーグランクのアイコン画像（大）を読み込む
    /// </summary>
    /// <param name="rankId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadLeagueRankOrgIconAsync(int rankId, Action<Texture2D> callback)
    {
        string assetPath = "Images/League/org/league_rank_" + rankId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    /// <summary>
    /// ギルドリーグランクのアイコン画像（小）を読み込む
    /// </summary>
    /// <param name="rankId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadGuildLeagueRankIconAsync(int rankId, Action<Texture2D> callback)
    {
        // Guild league art lives under "Images/Guildl" with "guildl_i" for the small icon and
        // "guildl_" for the decoration.
        string assetPath = "Images/Guildl/thum/guildl_i" + rankId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    /// <summary>
    /// ギルドリーグランクの装飾を読み込む
    /// </summary>
    /// <param name="rankId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadGuildLeagueRankOrgIconAsync(int rankId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Guildl/org/guildl_" + rankId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    #endregion

    #region Trophy
    /// <summary>
    /// トロフィーのアイコン画像（小）を読み込み
    /// </summary>
    /// <param name="trophyId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadTrophyIconAsync(int trophyId, Action<Texture2D> callback)
    {
        // Trophy art: "thum/trophy_i<id>" for the icon and "org/trophy_<id>" for the large image.
        string assetPath = "Images/Trophy/thum/trophy_i" + trophyId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// トロフィーのアイコン画像（大）を読み込み
    /// </summary>
    /// <param name="trophyId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadTrophyImageAsync(int trophyId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Trophy/org/trophy_" + trophyId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    #endregion

    #region Role

    /// <summary>
    /// ロールのアイコン画像（小）を読み込む
    /// </summary>
    public Coroutine LoadRoleIconAsync(int _id, Action<Texture2D> callback)
    {
        // Role art is stored under the Managerialp folder, icon "managerialp_i<id>" and image
        // "managerialp_<id>".
        string assetPath = "Images/Managerialp/thum/managerialp_i" + _id;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// ロールのアイコン画像（大）を読み込む
    /// </summary>
    public Coroutine LoadRoleImageAsync(int _id, Action<Texture2D> callback)
    {
        string assetPath = "Images/Managerialp/org/managerialp_" + _id;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// ロールメンバーのアイコン画像（小）を読み込む
    /// </summary>
    public Coroutine LoadRoleMemberIconAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RoleMemberAdd_i";

        // Fixed icon for the role-member item; the image loader below drops the "_i".
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// ロールメンバーのアイコン画像（大）を読み込む
    /// </summary>
    public Coroutine LoadRoleMemberImageAsync(Action<Texture2D> callback)
    {
        // デフォルト画像を設定
        string assetPath = "Images/icon/RoleMemberAdd";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    #endregion
    #region TeamEffect
    /// <summary>
    /// チーム効果のアイコン
    /// </summary>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadTeamEffectIconAsync(int id, Action<Texture2D> callback)
    {
        // Team effect art: "thum/teameffect_i<id>" and "org/teameffect_<id>".
        string assetPath = "Images/TeamEffect/thum/teameffect_i" + id;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// チーム効果の画像
    /// </summary>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadTeamEffectImageAsync(int id, Action<Texture2D> callback)
    {
        string assetPath = "Images/TeamEffect/org/teameffect_" + id;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }
    #endregion
    #region Palace

    /// <summary>
    /// パレスミッションメニューボタン画像
    /// </summary>
    public Coroutine LoadPalaceMissionBtnImage(int palaceMissionCategoryId, Action<Texture2D> callback)
    {
        // Palace mission button and banner are keyed by category id, unpadded.
        string assetPath = "Images/Palace/PalaceMission_Btn_" + palaceMissionCategoryId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// パレスミッションバナー画像
    /// </summary>
    public Coroutine LoadPalaceMissionBannerImage(int palaceMissionCategoryId, Action<Texture2D> callback)
    {
        string assetPath = "Images/Palace/PalaceMission_Banner_" + palaceMissionCategoryId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// ミッションのパネルイメージ
    /// </summary>
    public Coroutine LoadMissionPanelImage(int missionCategoryId, Action<Material> callback)
    {
        // Mission panel and title share the folder and differ only in stem.
        string assetPath = "UIParts/Mission/Mission_Panel_" + missionCategoryId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// ミッションのタイトルイメージ
    /// </summary>
    public Coroutine LoadMissionTitleImage(int missionCategoryId, Action<Material> callback)
    {
        string assetPath = "UIParts/Mission/Mission_Title_" + missionCategoryId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// ミッションのヘッダーイメージ
    /// </summary>
    public Coroutine LoadPalaceNormalMissionHeaderImage(Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Palace/Palace_Mission_Normal_Banner";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    /// <summary>
    /// ミッションのヘッダーイメージ
    /// </summary>
    public Coroutine LoadRookieMissionHeaderMaterial(int palaceMissionCategoryId, Action<Material> callback)
    {
        // The category id follows "Rookie" with no separator, so category 2 gives
        // "Mission_Header_Rookie2".
        string assetPath = "UIParts/MIssion/Mission_Header_Rookie" + palaceMissionCategoryId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }
    #endregion
    #region Social

    /// <summary>
    /// ソーシャルバナー
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadSocialBanner(Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Social/Social_Banner";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    #endregion
    #region BlackMarket
    /// <summary>
    /// 交換所の交換ボタン画像
    /// </summary>
    /// <param name="shopExchangeId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadExchangeBannerMaterial(int shopExchangeId, Action<Material> callback)
    {
        // Exchange button and detail banners keyed by the unpadded shop exchange id in separate
        // folders.
        string assetPath = "UIParts/ExchangeBanner/ExchangeBanner" + "_" + shopExchangeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    public Coroutine LoadExchangeBannerDetailMaterial(int shopExchangeId, Action<Material> callback)
    {
        string assetPath = "UIParts/ExchangeBannerDetail/ExchangeBannerDetail" + "_" + shopExchangeId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// 闇市装備交換ウィンドウのタイトル取得
    /// </summary>
    /// <param name="TargetRare"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadBlackMarketArmorExchangeTitle(CardData.eCardRare TargetRare, Action<Texture2D> callback)
    {
        string assetPath = string.Empty;
        // Only the SR and SSR target rarities have a header image, STAR4 and STAR5 respectively.
        switch (TargetRare)
        {
            // 闇市装備交換素材SR           
            case CardData.eCardRare.STAR4:
                assetPath = "UIParts/Blackmarket/Blackmarket_Header_SRChange";
                break;
            // 闇市装備交換素材SSR              
            case CardData.eCardRare.STAR5:
                assetPath = "UIParts/Blackmarket/Blackmarket_Header_SSRChange";
                break;
        }

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    #endregion
    #region LoginBonus

    public Coroutine LoadLoginBonusMap(Action<Texture2D> callback)
    {
        // Single fixed map texture.
        string assetPath = "UIParts/LoginBonus/LoginBonus_MAP_01";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    public Coroutine LoadLoginBonusBanner(int loginBonusId, int groupId, Action<Texture2D> callback)
    {
        // Banner, list and pick-up images all end in "_<loginBonusId>_<groupId>" unpadded, e.g.
        // bonus 3 group 1 gives "LoginBonus_Banner_3_1".
        string assetPath = "UIParts/LoginBonus/LoginBonus_Banner" + "_" + loginBonusId + "_" + groupId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    public Coroutine LoadLoginBonusList(int loginBonusId, int groupId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/LoginBonus/LoginBonus_List" + "_" + loginBonusId + "_" + groupId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    public Coroutine LoadLoginBonusPickUpImage(int loginBonusId, int groupId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/LoginBonus/PickUp/LoginBonus_PickUp" + "_" + loginBonusId + "_" + groupId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }

    public Coroutine LoadLoginBonusJobDetail(int jobId, Action<Texture2D> callback)
    {
        // Job detail keyed by job id in the JobDetail folder.
        string assetPath = "UIParts/LoginBonus/JobDetail/LoginBonus_JobDetail" + "_" + jobId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
           assetPath, callback));
    }


    #endregion
    #region Stamp

    /// <summary>
    /// トークスタンプ
    /// </summary>
    /// <param name="ChatStampId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadChatStampAsync(int ChatStampId, Action<Material> callback)
    {
        // Chat stamps are materials named "chat_stamp_<id>".
        string assetPath = "UIParts/Stamp/chat_stamp_" + ChatStampId;

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    #endregion

    #region Background

    /// <summary>
    /// メイン背景
    /// </summary>
    /// <param name="bgName"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMainBackgroundAsync(string bgName, Action<Texture2D> callback)
    {
        LogHelper.Log("[" + Time.frameCount + "] LoadMainBackgroundAsync( " + bgName + " )");
        // The background name is appended after "Background_" as given.
        string assetPath = "UIParts/Background/Background_" + bgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// メインイベントバナー
    /// </summary>
    /// <param name="imgId"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadMainEventBannerAsync(int imgId, Action<Texture2D> callback)
    {
        LogHelper.Log("[" + Time.frameCount + "] LoadMainEventBannerAsync( " + imgId + " )");
        // Event banners are keyed by an unpadded image id.
        string assetPath = "UIParts/Eventbanner/Eventbanner_" + imgId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    #endregion

    #region element 寄り

    /// <summary>
    /// モンスター討伐用背景の読み込み
    /// </summary>
    public Coroutine LoadSubjugationRainbowBgImageAsync(Action<Texture2D> callback)
    {
        // Fixed background for monster subjugation.
        string assetPath = "UIParts/BackGround/Background_MonsterSubjugation_Orbs";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// アイテムビューカテゴリー画像読み込み
    /// </summary>
    public Coroutine LoadItemViewCategoryIconImage(int itemViewCategory, Action<Texture2D> callback)
    {
        // Category icons are "itemViewCategory_<n>".
        string assetPath = "UIParts/Item/itemViewCategory/itemViewCategory" + "_" + itemViewCategory;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(assetPath, callback));
    }

    #endregion

    #region prefab 寄り

    /// <summary>
    /// Both prefab helpers load straight from Resources with no download, and return null when the
    /// asset is missing or is not a GameObject.
    /// </summary>
    public GameObject LoadPrefab(string Path)
    {
        return Resources.Load(Path) as GameObject;
    }

    public GameObject LoadEffect(string Name)
    {
        // Effect prefabs are looked up under "Effect/".
        string Path = "Effect/" + Name;
        return Resources.Load(Path) as GameObject;
    }
    #endregion

    #region Event : Towa Rare Raid

    public Coroutine LoadTowaRareRaidRankingOp(int raidbossId, Action<Material> callback)
    {
        // Boss id padded to two digits, e.g. "..._TowaRareRaidRanking_OP_04".
        string assetPath = "UIParts/MonsterSubjugationStation/MonsSubjugation_Window_TowaRareRaidRanking_OP" + "_" + string.Format("{0:D2}", raidbossId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    #endregion

    #region ログインボーナス用アセットの取得

    public Coroutine LoadLoginBonusJoin10Day(int day, Action<Material> callback)
    {
        // Day appended unpadded: day 10 gives "LoginBonus_Join10_10".
        string assetPath = "UIParts/LoginBonus/LoginBonus_Join10" + "_" + day;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    /// <summary>
    /// ログインボーナスオープン時に表示するガチャアイテムの画像取得
    /// </summary>
    public Coroutine LoadLoginBonusPickupItem(eAssetCategory assetCategoryId, int assetValue, int assetNum, Action<Material> callback)
    {
        // The category enum is written as its integer value: category 2, value 15, count 3 gives
        // "LoginBonusPickUpReward_2_15_3".
        string assetPath = "UIParts/LoginBonus/PickUp/LoginBonusPickUpReward" + "_" + (int)assetCategoryId + "_" + assetValue + "_" + assetNum;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
           assetPath, callback));
    }

    #endregion

    #region Story

    /// <summary>
    /// ストーリーウィンドウのバナー画像
    /// </summary>
    public Coroutine LoadStoryLatestMissionBannerAsync(int id, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        // Story banner keyed by the unpadded id.
        string assetPath = "UIParts/Story/Story_Banner" + "_" + id;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリーウィンドウのnpc別ヘッダー画像
    /// </summary>
    public Coroutine LoadStoryStoryImageAsync(string npcName, int stagePriority, int num, bool isQuest, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        //  assetName : UIParts/Story/Story_List_N002S01_001.asset
        //  assetPath : UIParts/Story/Story_List_N002S01_001.asset
        string assetPath = "UIParts/Story/Story_List" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority) + "_" + string.Format("{0:D2}", num);
        if (isQuest == true)
        {
            assetPath += "_Quest";
        }

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// コレクション画面で使用するフルムービーの画像取得
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadStoryMemoryMovieImageAsync(string bundleName, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        //  アセットナビゲーションの記法で使用している
        //  assetName : StoryMovie_N002S01_Thumbnail.unity3d
        //  assetPath : StoryMovie_N002S01_Thumbnail.unity3d
        string assetPath = "UIParts/Story/" + bundleName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// トップストーリーアイコンの画像取得
    /// </summary>
    public Coroutine LoadStoryTopIconImageAsync(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // 参考
        //  assetName : UIParts/Story/Story_Top_Btn_N002S01_002.material
        //  assetPath : UIParts/Story/Story_Top_Btn_N002S01_002.material
        string assetPath = "UIParts/Story/Story_Top_Btn" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリーチャプター画像
    /// </summary>
    public Coroutine LoadStoryChapterImageAsync(string npcName, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        // Chapter header keyed only by npc name.
        string assetPath = "UIParts/Story/Story_Chapter_HeaderImage" + "_" + npcName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー年代記画像
    /// </summary>
    /// <param name="name"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Coroutine LoadStoryChronologyImage(string name, Action<Material> callback)
    {
        // Chronology art uses the given name directly under "UIParts/Story/".
        string assetPath = "UIParts/Story/" + name;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    public Coroutine LoadStoryRewardBannerImageAsync(string npcName, int stagePriority, Action<Material> callback)
    {
        // Reward banner by npc and two-digit priority.
        string assetPath = "UIParts/Story/Story_RewardBanner" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー「近日開催」のテクスチャ
    /// </summary>
    public Coroutine LoadStoryCommingSoonImageAsync(Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Fixed coming-soon texture and button material.
        string assetPath = "UIParts/Story/Story_CommingSoon_OpenPlan";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー「近日開催」のボタン用テクスチャ
    /// </summary>
    public Coroutine LoadStoryCommingSoonButtonAsync(Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        string assetPath = "UIParts/Story/Story_Top_Btn_CommingSoon";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー「NEW!!」テクスチャ
    /// </summary>
    public Coroutine LoadStoryOpenImageAsync(string npcName, int stagePriority, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        // NEW label image by npc and two-digit priority.
        string assetPath = "UIParts/Story/Story_Open" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリーチャプター画像
    /// </summary>
    public Coroutine LoadStoryChapterPanelImageAsync(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Chapter panel by npc and two-digit priority.
        string assetPath = "UIParts/Story/Story_Chapter_Panel" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー、キャラクタパーツ
    /// </summary>
    public Coroutine LoadStoryPartsCharacterNpc(string npcName, Action<GameObject> callback, bool OnlyResourcesLoad = false)
    {
        // The npc name is appended without a separator, e.g. "UIParts...StoryCharacterN002S01";
        // this loads the prefab straight through the controller, without the fix-ups LoadAsync
        // applies.
        string assetPath = "Prefab/UI/Story/UIPartsStoryCharacter" + npcName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<GameObject>(
            assetPath, callback));
    }

    /// <summary>
    /// npc登場時インフォメーション
    /// </summary>
    public Coroutine LoadStoryNpcButton(string npcName, Action<Texture> callback, bool OnlyResourcesLoad = false)
    {
        // NPC button texture keyed by npc name.
        string assetPath = "UIParts/Story/Story01_Chara_Btn" + "_" + npcName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー魔王化選択
    /// </summary>
    public Coroutine LoadStorySelectHeader(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Header keyed by npc name only.
        string assetPath = "UIParts/Story/Story_BackNumber_Image" + "_" + npcName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリークリアリザルト
    /// </summary>
    public Coroutine LoadStoryClear(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
       // Clear image by npc and two-digit priority; the background below uses the npc name only.
       string assetPath = "UIParts/Story/Story_Clear_Image" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    public Coroutine LoadStoryClearBg(string npcName, Action<Texture2D> callback, bool OnlyResourcesLoad = false)
    {
        string assetPath = "UIParts/BackGround/Background_StoryClear" + "_" + npcName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// 魔王化選択リザルトの上部マテリアル部分
    /// </summary>
    public Coroutine LoadStoryNpcSelectTop(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Title material from the BackGround folder by npc and two-digit priority.
        string assetPath = "UIParts/BackGround/Background_StoryTitle" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリーNPCをタップした後のマテリアル
    /// </summary>
    public Coroutine LoadStoryNpcTop(string npcName, int stagePriority, bool isOpen, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // The stem ends with "_" so the suffix follows directly: open priority 3 gives
        // "Story_Btn_Top_N002S01_03", closed gives "Story_Btn_Top_N002S01_NotOpen_03".
        string assetPath = "UIParts/Story/Story_Btn_Top" + "_" + npcName + "_";
        if (isOpen == true)
        {
            assetPath += string.Format("{0:D2}", stagePriority);
        }
        else
        {
            assetPath += "NotOpen" + "_" + string.Format("{0:D2}", stagePriority);
        }

        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー実施前画像
    /// </summary>
    public Coroutine LoadStoryNextTimeTexture(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Before-start image by npc and two-digit priority.
        string assetPath = "UIParts/Story/Story_NextTime" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリー報酬上昇画像
    /// </summary>
    public Coroutine LoadStoryRewardImage(string npcName, Action<Material> callback)
    {
        // Reward image keyed by npc name.
        string assetPath = "UIParts/Story/Story_Reward_Image" + "_" + npcName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ノア記憶カテゴリ別テクスチャ
    /// </summary>
    public Coroutine LoadStoryNoahMemoryCategory(string bundleName, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Bundle name used directly under "UIParts/Story/".
        string assetPath = "UIParts/Story/" + bundleName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ストーリークエストアイアイコン
    /// </summary>
    public Coroutine LoadStoryQuestBossIcon(string npcName, int stagePriority, Action<Material> callback, bool OnlyResourcesLoad = false)
    {
        // Boss progress icon by npc and two-digit priority.
        string assetPath = "UIParts/Story/Story01_Quest_Progress_Icon" + "_" + npcName + "_" + string.Format("{0:D2}", stagePriority);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// ふるむーんアイランドイベント画像
    /// </summary>
    public Coroutine LoadFullmoonTopRaidBgAsync(int raidbossId, Action<Texture2D> callback)
    {
        // Fullmoon ranking and event-end images keyed by unpadded ids.
        string assetPath = "UIParts/Story/FullMoon_Ranking" + "_" + raidbossId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// ふるむーんアイランドイベント終了ウィンドウの画像取得
    /// </summary>
    public Coroutine LoadFullmoonEndImageAsync(int fullmoonId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Story/FullMoon_Image_EventEnd" + "_" + fullmoonId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }
    #endregion

    #region Subspecies
    /// <summary>
    /// P.サブスピのTexture2Dのテクスチャパスを指定して取得する SubspeciesImageMatAsync
    /// </summary>
    public Coroutine LoadSubspeciesImageMatAsync(string imgName, Action<Material> callback)
    {
        // This Material loader and the Texture2D one below share the "Event_Subsp_" path.
        string assetPath = "UIParts/Subspecies/Event_Subsp_" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// P.サブスピのイメージをMaterialを経由してと取得する
    /// </summary>
    public Coroutine LoadSubspeciesImageAsync(string imgName, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Subspecies/Event_Subsp_" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }
    #endregion

    #region FullmoonKiraraIsland
    /// <summary>
    /// ジョーカー祭り開催時の発生イベント、背景のカーテンの描画。
    /// 擬人化キャラクターのカーテンを開けるアニメーションを伴う。
    /// 尚、ストーリーや折りたたみボタン等に使用する画像アセットはMainSceneに置いているのでそちらを使用される様に
    /// </summary>
    public Coroutine LoadJokerHouseCurtain(Action<GameObject> callback, bool OnlyResourcesLoad = false)
    {
        // Goes through the generic LoadAsync<GameObject>, so the curtain prefab gets shader, atlas
        // and font fix-ups.
        string assetPath = "Prefab/UI/UIAnimationJokerHouseCurtain";
        return LoadAsync(assetPath, callback);
    }
    #endregion

    #region Smith
    /// <summary>
    /// スミス時のイメージアセットの取得, SmithImageMatAsync
    /// </summary>
    public Coroutine LoadSmithImageMatAsync(string imgName, Action<Material> callback)
    {
        // Smith images by name, in Material and Texture2D forms sharing one path.
        string assetPath = "UIParts/Smith/Smith_" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// スミス時のイメージアセットの取得（アセットを直で取得）, SmithImageAsync
    /// </summary>
    public Coroutine LoadSmithImageAsync(string imgName, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Smith/Smith_" + imgName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }
    #endregion

    #region RaidBanner
    /// <summary>
    /// レイドバナーのノーマル背景画像読み込み, RaidBannerNormalImageAsync
    /// </summary>
    public Coroutine LoadRaidBannerNormalImageAsync(int imgId, Action<Texture2D> callback)
    {
        // Raid banner panels pad the image id to three digits: normal 4 loads
        // "MonsSubjugation_Panel_Normal_004"; each Texture2D loader has a Material twin with the
        // same path.
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_Normal" + "_" + string.Format("{0:D3}", imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レイドバナーのノーマルマテリアル取得, RaidBannerNormalMatAsync
    /// </summary>
    public Coroutine LoadRaidBannerNormalMatAsync(int imgId, Action<Material> callback)
    {
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_Normal" + "_" + string.Format("{0:D3}", imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドバナーの背景画像読み込み, RaidBannerRareImageAsync
    /// </summary>
    public Coroutine LoadRaidBannerRareImageAsync(int imgId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_Rare" + "_" + string.Format("{0:D3}", imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドバナーのマテリアル読み込み, RaidBannerRareMatAsync
    /// </summary>
    public Coroutine LoadRaidBannerRareMatAsync(int imgId, Action<Material> callback)
    {
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_Rare" + "_" + string.Format("{0:D3}", imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドバナーのロック背景画像読み込み, RaidBannerRareLockImageAsync
    /// </summary>
    public Coroutine LoadRaidBannerRareLockImageAsync( Action<Texture2D> callback)
    {
        // Fixed locked-state banner, in Texture2D and Material forms.
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_Rare_NotOpen";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドバナーのロックマテリアル読み込み, RaidBannerRareLockAsync 
    /// </summary>
    public Coroutine LoadRaidBannerRareLockMatAsync( Action<Material> callback)
    {
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_Rare_NotOpen";
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイド履歴バナーの画像読み込み, RaidRareHistoryImageAsync 
    /// </summary>
    public Coroutine LoadRaidBannerRareHistoryImageAsync(int imgId, Action<Texture2D> callback)
    {
        // History banner with three-digit id, e.g. "MonsSubjugation_Panel_RareHistory_010".
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_RareHistory"+"_"+string.Format("{0:D3}",imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイド履歴バナーのマテリアル読み込み, RaidRareHistoryMatAsync
    /// </summary>
    public Coroutine LoadRaidBannerRareHistoryMatAsync(int imgId, Action<Material> callback)
    {
        string assetPath = "UIParts/MonsterSubjugationStation/RaidInfo/MonsSubjugation_Panel_RareHistory" + "_" + string.Format("{0:D3}", imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドバナーTOP左部分のマテリアル取得
    /// </summary>
    public Coroutine LoadRareRaidBannerImageMatAsync(int imgId, Action<Material> callback)
    {
        // Top-left banner material with three-digit id.
        string assetPath = "UIParts/MonsterSubjugationStation/MonsSubjugation_Banner_TopLeft"+"_"+string.Format ("{0:D3}",imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドＴＯＰのマテリアル取得, RareRaidTopImageMatAsync
    /// </summary>
    public Coroutine LoadRareRaidTopImageMatAsync(int imgId, Action<Material> callback)
    {
        // Appearance material with three-digit id.
        string assetPath = "UIParts/MonsterSubjugationStation/MonsSubjugation_RareRaid/MonsSubjugation_RareRaid_Appear" + "_" + string.Format("{0:D3}", imgId);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドランキング（ダメージ）タブの左側に移す背景をロード, RareRaidDamageRankImageAsync
    /// </summary>
    public Coroutine LoadRareRaidDamageRankImageAsync(int imgId, Action<Texture2D> callback)
    {
        // The three ranking backgrounds take the id unpadded, each with its own stem.
        string assetPath = "UIParts/Ranking/Ranking_BG_RaidPointRankingTop"+"_"+imgId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドランキング（Ｐｔ）タブの左側に移す背景をロード， RareRaidPtRankImageAsync 
    /// </summary>
    public Coroutine LoadRareRaidPtRankImageAsync(int imgId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Ranking/Ranking_BGTop_RareRaidPtRanking" + "_" + imgId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }

    /// <summary>
    /// レアレイドランキング（ギルド）タブの左側に移す背景をロード, RareRaidGuildRankImageAsync
    /// </summary>
    public Coroutine LoadRareRaidGuildRankImageAsync(int imgId, Action<Texture2D> callback)
    {
        string assetPath = "UIParts/Ranking/Ranking_BGTop_RareRaidGuildDamageRanking"+"_"+imgId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Texture2D>(
            assetPath, callback));
    }
    #endregion

    #region GuildVsRaid(GVR ギルド対抗レイド)
    /// <summary>
    /// レイドバトル画面のレイド画像 <param name="type"/> はGVRImageTypeのみ有効な引数
    /// </summary>
    public Coroutine LoadGVRRaidImageAsync(GVRImageType type, int raidId, Action<Material> callback)
    {
        // The folder segment comes from the enum alias: Icon with raid 5 loads
        // "GVR_Raid_Enemy_Parts_5".
        string assetPath = "UIParts/GVR/RaidImage/GVR_Raid_Enemy_" + RsEnumAliasExt.GetAlias(type) + "_" + raidId;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    /// <summary>
    /// レイドバトル画面のレイド画像（Euroをの3秒演出に使用するレイド画像Partsのみ使用可能） <param name="type"/> はGVRImageTypeのみ有効な引数
    /// </summary>
    public Coroutine LoadGVRRaidPartsImageAsync(GVRImageType type, int raidId, GVRPartsPos pos, Action<Material> callback)
    {
        // The position alias is appended last: Icon, raid 5, Left gives
        // "GVR_Raid_Enemy_Parts_5_L".
        string assetPath = "UIParts/GVR/RaidImage/GVR_Raid_Enemy_" + RsEnumAliasExt.GetAlias(type) + "_" + raidId + "_" + RsEnumAliasExt.GetAlias(pos);
        LogHelper.LogWarning(assetPath);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }
    #endregion

    /// <summary>
    /// Members take implicit values 0 to 4; only the RsEnumAlias strings reach asset paths, so
    /// renaming a member is harmless but changing an alias changes the file looked for.
    /// </summary>
    public enum GVRImageType
    {
        //---------------------------
        // ギルド対抗レイド　レイドバナー
        //---------------------------
        /// <summary>
        /// ビルの名称表示画像
        /// </summary>
        [RsEnumAlias("Header")]
        Header,
        /// <summary>
        /// レイド戦地点下の開催日時記入箇所・レイド種別表示画像
        /// </summary>
        [RsEnumAlias("KOs")]
        VsBanner,
        /// <summary>
        /// レイド戦地点のアイコン画像
        /// </summary>
        [RsEnumAlias("Parts")]
        Icon,
        /// <summary>
        /// 攻略済みのレイド戦地点画像
        /// </summary>
        [RsEnumAlias("PartsGray")]
        GrayIcon,
        /// <summary>
        /// レイド戦開催日時
        /// </summary>
        [RsEnumAlias("TimeOfFight")]
        Schedule,
    };

    /// <summary>
    /// Values start at 1; the one-letter aliases C, R and L form the last segment of GVR parts
    /// paths.
    /// </summary>
    public enum GVRPartsPos
    {
        [RsEnumAlias("C")]
        Center = 1,
        [RsEnumAlias("R")]
        Right = 2,
        [RsEnumAlias("L")]
        Left = 3
    };

    //--------------------------------------------------
    //■ シーンの読み込みと、終了
    //--------------------------------------------------

    //? レベル時の読み込み（加算）
    public static Coroutine LoadLevelAdditiveAsync(string levelPath, Action<bool> callback, bool _isOff = false, bool _showProgress=true)
    {
        // Static scene loader that runs on the singleton: prefixes "Scenes/", times the load with
        // DebugManager's stopwatch, optionally shows the loading dialog, and after the
        // controller's additive load applies shader and font fix-ups to every object tagged
        // AnimationSceneRoot.
        string assetPath = "Scenes/" + levelPath;
        LogHelper.LogWarning("LoadLevelAdditiveAsync(" + levelPath + ")");

        // Reset then Start so the logged elapsed time covers only this load.
        RsSingleton<DebugManager>.Instance.stopwatch.Reset();
        RsSingleton<DebugManager>.Instance.stopwatch.Start();
        UIDialogAssetBundleDownload dialog = null;
        if (_showProgress)
        {
            UIDialogLoadingConnect.ShowDialog();
        }

        return RsUtil.StartCoroutineSafe(RsSingleton<RsAssetManager>.Instance, RsSingleton<RsAssetManager>.Instance.abController.DownloadAndLoadLevelAdditive(
            assetPath,
            (bool x) =>
            {
                RsSingleton<DebugManager>.Instance.stopwatch.Stop();
                LogHelper.LogWarning("LoadLevelAdditiveAsync(" + levelPath + ") end time: " + RsSingleton<DebugManager>.Instance.stopwatch.ElapsedMilliseconds);

                // This tag lookup and the AnimatorData lookup below only feed log lines.
                GameObject[] sceneObj = GameObject.FindGameObjectsWithTag("AnimationSceneRoot");
                if (sceneObj == null)
                {
                    LogHelper.LogWarning("LoadLevelAdditiveAsync(" + levelPath + ") end sceneObj is null");
                }
                else
                {
                    LogHelper.LogWarning("LoadLevelAdditiveAsync(" + levelPath + ") end sceneObj.count=" + sceneObj.Length);
                }

                GameObject _animObj = GameObject.Find("AnimatorData");
                if (_animObj == null)
                {
                    LogHelper.LogWarning("LoadLevelAdditiveAsync(" + levelPath + ") end _animObj is null");
                }
                else
                {
                    Component _animData = _animObj.GetComponent("AnimatorData");
                    LogHelper.LogWarning("LoadLevelAdditiveAsync(" + levelPath + ") end _animData = " + _animData);
                }

                // Loading中を表示するダイアログを非表示にする
                UIDialogLoadingConnect.HideDialog();

                foreach (GameObject go in GameObject.FindGameObjectsWithTag("AnimationSceneRoot"))
                {
                    foreach (SkeletonAnimation anim in go.transform.GetComponentsInChildren<SkeletonAnimation>(true))
                    {
                        if (anim.skeletonDataAsset == null) continue;
                        // Spine atlas materials get their shaders rebound by name, skipping
                        // animations without skeleton data.
                        foreach (AtlasAsset asset in anim.skeletonDataAsset.atlasAssets)
                        {
                            if (asset.materials != null)
                            {
                                foreach (Material mat in asset.materials)
                                {
                                    mat.shader = Shader.Find(mat.shader.name);
                                }
                            }
                        }
                    }
                    foreach (Renderer renderer in go.transform.GetComponentsInChildren<Renderer>(true))
                    {
                        // Renderer.materials returns per-renderer material instances, so these
                        // rebinds act on the scene's instances rather than shared assets.
                        if (renderer.materials != null)
                        {
                            foreach (Material mat in renderer.materials)
                            {
                                mat.shader = Shader.Find(mat.shader.name);
                            }
                        }
                    }
                    foreach (UILabel label in go.transform.GetComponentsInChildren<UILabel>(true))
                    {
                        if (label.bitmapFont != null)
                        {
                            // Bitmap fonts in the scene are swapped through FontManager.Replace,
                            // as in Load<T>.
                            RsSingleton<FontManager>.Instance.Replace(label.bitmapFont);
                        }
                    }
                }

                if (_showProgress)
                {
                    if (dialog!=null)
                    {
                        dialog.EndProgress();
                    }
                    // The connecting indicator is hidden only when progress display was requested.
                    APIAgent.Instance.HideConnectingIndicator();
                }

                if (callback != null)
                {
                    // The controller's bool result is passed through unchanged, after all fix-ups
                    // are done.
                    callback(x);
                }
            },
            true)
        );
    }

    //? レベル時の破棄
    public void UnloadLevelAdditive()
    {
        // Hands scene unloading entirely to the controller.
        abController.UnloadSceneAll();
    }

    // 一時ロードしたアセットを破棄する, 
    public void UnloadTemporaryAll()
    {
        // Both release calls are delegated; CardIconCache and AtlasCaches are left as they are.
        abController.UnloadTemporaryAll();
    }

    // BGMを破棄する
    public void UnloadBgmAll()
    {
        abController.UnloadBgmAll();
    }

    /// <summary>
    /// アトラス
    /// </summary>
    private class AtlasCache
    {
        /// <summary>
        /// Pairs a real atlas loaded from a bundle with the reference atlas from Resources that UI
        /// prefabs point at.
        /// </summary>
        public UIAtlas atlas;
        UnityEngine.Object material;
        UnityEngine.Object texture;

        public UIAtlas refAtlas;
        UnityEngine.Object refMaterial;
        UnityEngine.Object refTexture;

        public AtlasCache(UIAtlas atlas, UIAtlas refAtlas)
        {
            this.atlas = atlas;
            this.refAtlas = refAtlas;
        }

        /// <summary>
        /// Drops every reference held by the entry; UnloadAtlas calls it before removing the entry
        /// and unloading the bundle.
        /// </summary>
        public void Remove()
        {
            material = null;
            texture = null;
            refMaterial = null;
            refTexture = null;
            atlas = null;
            refAtlas = null;
        }
    }

    /// <summary>
    /// Keyed by atlas name without "_ref"; entries are written only by a successful LoadAtlas and
    /// removed by UnloadAtlas.
    /// </summary>
    private Dictionary<string, AtlasCache> AtlasCaches = new Dictionary<string, AtlasCache>();

    /// <summary>
    /// Strips every "_ref" from the name before lookup, so "Menu_ref" and "Menu" find the same
    /// entry. _real selects the loaded atlas, otherwise the reference atlas is returned; a null
    /// name or a missing entry returns null.
    /// </summary>
    public UIAtlas GetAtlas(string atlasName, bool _real = false)
    {
        if (atlasName != null)
        {
            string _name = atlasName.Replace("_ref", String.Empty);
            if (AtlasCaches.ContainsKey(_name))
            {
                Debug.LogWarning("GetAtlas(" + atlasName + ") OK " + (AtlasCaches[_name].refAtlas), false);
                if (_real)
                {
                    return AtlasCaches[_name].atlas;
                }
                else
                {
                    return AtlasCaches[_name].refAtlas;
                }
            }
            else
            {
                Debug.LogWarning("GetAtlas(" + atlasName + ") NG", false);
            }
        }
        return null;
    }

    /// <summary>
    /// Per-atlas load counts kept by LoadAtlas and UnloadAtlas; a missing key counts as 0.
    /// </summary>
    private Dictionary<string, int> AtlasEntryCounts = new Dictionary<string, int>();

    private int GetAtlasCount(string atlasName)
    {
        int count = 0;
        if (AtlasEntryCounts.ContainsKey(atlasName) == true)
        {
            count = AtlasEntryCounts[atlasName];
        }

        return count;
    }

    /// <summary>
    /// Increments and returns the new count, creating the key at 1 on first use.
    /// </summary>
    private int AddAtlasCount(string atlasName)
    {
        return (AtlasEntryCounts[atlasName] = GetAtlasCount(atlasName) + 1);
    }

    /// <summary>
    /// Decrements but never below 0 and always writes the key back, so a surplus unload leaves 0,
    /// not -1.
    /// </summary>
    private int SubAtlasCount(string atlasName)
    {
        int count = GetAtlasCount(atlasName) - 1;
        if (count < 0)
        {
            count = 0;
        }
        AtlasEntryCounts[atlasName] = count;
        return count;
    }

    //? アトラスの読み込み
    public Coroutine DownLoadAtlasAsync(string atlasName, Action<bool> callback)
    {
        // Atlases live at "Atlas/<name>/<name>"; this only downloads and reports a bool, without
        // loading or counting.
        string assetPath = "Atlas/" + atlasName + "/" + atlasName;
        return RsUtil.StartCoroutineSafe(this,
            abController.DownloadFromResourcePath(assetPath, callback));
    }

    //? アトラスの読み込み
    public Coroutine LoadAtlasAsync(string atlasName, Action<UnityEngine.Object> callback)
    {
        // Loads the atlas prefab from the same path as the download; LoadAtlas turns the result
        // into a cache entry.
        string assetPath = "Atlas/" + atlasName + "/" + atlasName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<UnityEngine.Object>(
            assetPath, callback));
    }

    /// <summary>
    /// Persistent or already loaded bundles go through the counted LoadAtlas; anything else is only
    /// downloaded, with no count, cache entry or callback.
    /// </summary>
    public Coroutine LoadAtlas(RsAssetBundleManifestInfo info)
    {
        if (info.IsPersistent || abController.IsLoadedAssetBundleList(info))
        {
            return LoadAtlas(info.mainAssetName);
        }
        return DownLoadAtlasAsync(info.mainAssetName, null);
    }

    /// <summary>
    /// Reference-counted atlas load. The callback gets 0 when the name is not an atlas in the
    /// manifest or the bundle is already loaded, -1 when the atlas or its reference is missing, and
    /// 1 after a fresh load links the reference to the real atlas.
    /// </summary>
    public Coroutine LoadAtlas(string atlasName, Action<int> callback = null)
    {

        Debug.Log("Atlas Load Entry [" + atlasName + "]  " + Time.time);
        RsAssetBundleManifestInfoList manifestInfoList = abController.GetAssetBundleManifestInfoList();
        RsAssetBundleManifestInfo info = null;

        if (manifestInfoList != null)
        {
            info = manifestInfoList.GetInfoFromMainAssetName(atlasName);
        }

        // A name with no manifest entry, or one not marked as an atlas, is rejected before the
        // count changes.
        if (info == null || !info.IsAtlas)
        {
            LogHelper.Log("<color=red>ERROR not found atlas > " + atlasName + "</color>");
            if (callback != null)
            {
                callback(0);
            }
            return null;
        }

        Debug.Log("<color=cyan>Atlas Load Count [" + atlasName + "]  " + GetAtlasCount(atlasName) + "</color>");

        // Counted before the loaded check, so every accepted call, including ones that find the
        // bundle already loaded, needs a matching UnloadAtlas. Two loads give a count of 2.
        AddAtlasCount(atlasName);

        if (abController.IsLoadedAssetBundleList(info) == true)
        {
            if (callback != null)
            {
                callback(0);
            }
            return null;
        }

        Debug.Log("Atlas Load [" + atlasName + "]  " + Time.time);

        float load_time = Time.realtimeSinceStartup;
        return LoadAtlasAsync(atlasName, x =>
        {
            // The reference atlas comes from Resources at "Atlas_ref/<name>_ref" and must exist
            // next to the bundle atlas.
            string refAssetPath = "Atlas_ref/" + atlasName + "_ref";
            GameObject goRef = Resources.Load<UnityEngine.Object>(refAssetPath) as GameObject;
            UIAtlas refAtlas = goRef == null ? null : goRef.GetComponent<UIAtlas>();
            GameObject go = x as GameObject;

            UIAtlas atlas = go == null ? null : go.GetComponent<UIAtlas>();
            if (atlas == null || refAtlas == null)
            {
                Debug.LogWarning("Atlas Load Fail! [" + atlasName + "]  " + Time.time, false);
                // A failed load gives back the count taken above, so failed attempts leave no
                // unload owed.
                SubAtlasCount(atlasName);

                if (callback != null)
                {
                    callback(-1);
                }
                return;
            }

            Material mat = atlas.spriteMaterial;
            if (mat != null && mat.shader != null)
            {
                Debug.Log("Atlas Sheder [" + (mat.shader.name) + "]  " + Time.time);
                // Rebinds the sprite material's shader by name before the atlas is used.
                mat.shader = UnityEngine.Shader.Find(mat.shader.name);
            }

            // Overwrites any earlier entry for the same name.
            AtlasCaches[atlasName] = new AtlasCache(atlas, refAtlas);

            LogHelper.LogWarning("Atlas Load Time. [" + atlasName + "]  " + (Time.realtimeSinceStartup - load_time));
            float replace_time = Time.realtimeSinceStartup;
            LogHelper.Log("<color=cyan>Atlas Load End [" + atlasName + "]  " + Time.time + "</color>");

            // 置換する
            refAtlas.replacement = atlas;

            LogHelper.Log("Atlas Replace Time [" + (refAtlas.name) + "]  : " + (Time.realtimeSinceStartup - replace_time));

            if (callback != null)
            {
                callback(1);
            }
        });
    }

    /// <summary>
    /// Decrements the count and, unless deleteCountZero holds back a still-used atlas, drops the
    /// cache entry and unloads the bundle. With two loads, the first UnloadAtlas(name, true) leaves
    /// count 1 and returns; the second reaches 0 and unloads.
    /// </summary>
    public void UnloadAtlas(string atlasName, bool deleteCountZero = false)
    {
        Debug.Log("<color=yellow>Atlas UnLoad [" + atlasName + "]  " + GetAtlasCount(atlasName) + " Time " + Time.time + "</color>");
        RsAssetBundleManifestInfoList manifestInfoList = abController.GetAssetBundleManifestInfoList();
        RsAssetBundleManifestInfo info = null;

        if (manifestInfoList != null)
        {
            info = manifestInfoList.GetInfoFromMainAssetName(atlasName);
        }

        // Names that are not atlases in the manifest are ignored and the count is untouched.
        if (info == null || !info.IsAtlas)
        {
            return;
        }

        int count = SubAtlasCount(atlasName);

        // With deleteCountZero false, the unload goes ahead whatever the remaining count.
        if (deleteCountZero && count > 0)
        {
            return;
        }

        // Without a cache entry, for example when the bundle was already loaded on first request,
        // nothing is unloaded even after the count is lowered.
        if (AtlasCaches.ContainsKey(atlasName) == true)
        {
            AtlasCaches[atlasName].Remove();
            AtlasCaches.Remove(atlasName);
            Debug.Log("<color=#888800>Atlas UnLoad Finish [" + atlasName + "]  " + Time.time + "</color>");
            abController.UnloadAssetBundle(info, true);
        }
    }

    public Coroutine LoadShaderAsync(string shaderName, Action<Material> callback)
    {
        // Shaders are requested as Material assets from "Shaders/<name>".
        string assetPath = "Shaders/" + shaderName;
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }
    //? レイドバナー画像のロード
    public Coroutine LoadEventRaidBannerAsync(int raidNo, Action<Material> callback)
    {
        // （旧）Event_RareRaidBanner_001.asset
        string assetPath = "UIParts/Event_RareRaidBanner/Event_RareRaidBanner" + "_" + string.Format("{0:D3}", raidNo);
        LogHelper.LogWarning("======================= assetPath = " + assetPath);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    //? 不思議の国のロドリ レイド配布報酬バナー画像のロード
    public Coroutine LoadErrandRodoriRaidRewardBannerAsync(int raidNo, Action<Material> callback)
    {
        // Same three-digit padding for the reward banner, e.g.
        // "Event_Errand_RankingRewardBanner_002".
        string assetPath = "UIParts/Event_Errand/Event_Errand_RankingRewardBanner" + "_" + string.Format("{0:D3}", raidNo);
        LogHelper.LogWarning("======================= assetPath = " + assetPath);
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<Material>(
            assetPath, callback));
    }

    //? ユーザーカードアイコン全て読み込む
    public IEnumerator LoadUserCardIconAllAsync(Action callback = null)
    {
        // An iterator that must be run as a coroutine. It loads each user card icon in turn,
        // waiting for each load before the next. The callback runs once per card, so a list of 40
        // cards calls it 40 times.
        uUserCardList userCardList = ProfileManager.Instance.GetUserCardInfo();
        foreach (uUserCard userCard in userCardList.GetArray())
        {
            // On a cache hit LoadCardIconAsync returns null, and yielding null waits one frame
            // before the next card.
            yield return this.LoadCardIconAsync(userCard.cardId, null, delegate (Texture2D result) { if (callback != null) callback(); });
        }
    }

    /// <summary>
    /// TextMeshPro 用のフォント
    /// TextMeshProFont
    /// </summary>
    public Coroutine LoadTMProAsync(string assetPath, Action<TMPro.TextMeshProFont> callback)
    {
        // Loads a TextMeshPro font from the path as given, with no prefix.
        return RsUtil.StartCoroutineSafe(this, abController.DownloadAndLoadFromResourcePath<TMPro.TextMeshProFont>(
            assetPath, callback)
            );
    }

    /// <summary>
    /// The slots of LocalSaveData.alreadyAssetLoaded: which screens' asset labels were loaded once.
    /// </summary>
    public enum ASSET_TYPE
    {
        /// <summary>
        /// Explicitly starts at 1, so the ten members run from 1 (Avatar) to 10 (Parameter).
        /// </summary>
        Avatar = 1,
        Gacha,
        Quest,
        StoryQuest,
        Subjugation,
        Castle,
        Exchange,
        MedalPark,
        Social,
        Parameter,
    }

    /// <summary>
    /// NGUI font prefab by name; FontManager points the built-in fonts at the loaded ones.
    /// </summary>
    public Coroutine LoadFont(string fontName, Action<GameObject> callback)
    {
        // Goes through the generic LoadAsync<GameObject> with the "Font/" prefix, so the font
        // prefab also gets the shader, atlas and label fix-ups.
        return LoadAsync<GameObject>("Font/" + fontName, callback);
    }
}
