/*
 * Turns an asset category and id from master data into display text and art for the UI. The name
 * and description methods switch on the category and either read the matching record through
 * masterDataManager.Instance or return fixed text or message-table entries for categories that
 * have no record. The loading methods switch the same way and hand callbacks to the loaders on
 * RsSingleton<RsAssetManager>.Instance. LoadAsync passes the caller's callbacks straight through,
 * while LoadIconAsync and LoadImageAsync go through LoadTextureAsync, which wires the result into
 * the given UITexture and returns the loader's Coroutine. Team assets have their own smaller set
 * of methods that handle only trophies, and no state is kept between calls.
 */
using UnityEngine;

/// <summary>
/// Holds only static methods and no fields, so it is used without an instance and every call reads
/// master data anew.
/// </summary>
public class AssetSupport
{
    /// <summary>
    /// アセットの名称を取得します
    /// <para>また、第3引数に<c>0</c>以上を指定すると個数込みの名称を返却します</para>
    /// </summary>
    /// <param name="assetCategoryId">実体のカテゴリ</param>
    /// <param name="assetValue">実体のID</param>
    /// <param name="assetNum">個数用引数</param>
    /// <returns>アセットの名称</returns>
    public static string GetAssetNameAndNum(masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
    {
        // 名称
        string assetName = string.Empty;

        // Separator between the name and the count. Countable rewards keep "×", and the cases
        // below that raise a limit switch it to "+", so a deck cost reward of 5 reads as "装備コスト+5"
        // instead of "装備コスト×5".
        string joining = "×";

        // Any category without a case here, and FRIEND_POINT, leaves assetName empty. The count
        // check at the end still runs, so such a call returns either an empty string or only the
        // suffix, for example "×5".
        switch (assetCategoryId)
        {
            case masterDataManager.eAssetCategory.CARD:
                {
                    CardData cardData = masterDataManager.Instance.GetCardData( assetValue );
                    assetName = cardData.Name;
                }
                break;
            case masterDataManager.eAssetCategory.MONEY:
                {
                    // Money puts the amount into the name itself. The N0 format groups thousands
                    // and drops decimals, so 12345 becomes "12,345マナ" under a culture that groups
                    // with commas.
                    assetName = string.Format("{0:N0}マナ", assetNum);
                    // Zeroing assetNum stops the count check at the end from appending "×12345" a
                    // second time. MONEY is also listed in IsShowOneNum, so without this an amount
                    // of 1 would be shown twice as well.
                    assetNum = 0;       // 個数表示は不要
                }
                break;
            case masterDataManager.eAssetCategory.ITEM:
                {
                    ItemData itemData = masterDataManager.Instance.GetItemData( assetValue );
                    // An item id with no record leaves the name empty instead of throwing, and the
                    // count suffix may still be appended to that empty name.
                    if (itemData != null)
                    {
                        uUserItemListData userItemData = masterDataManager.Instance.GetUserItem(assetValue);
                        assetName = itemData.ItemTitle;
                        // 表示するのはアイテム名のみ
                    }
                }
                break;
            // FRIEND_POINT produces no name here, unlike GetRewardName, which returns a fixed
            // label for it.
            case masterDataManager.eAssetCategory.FRIEND_POINT:
                break;
            case masterDataManager.eAssetCategory.JOB:
                {
                    JobData jobData = masterDataManager.Instance.GetJobData( assetValue );
                    assetName = jobData.JobName;
                }
                break;
            case masterDataManager.eAssetCategory.AVATAR:
                {
                    JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData( assetValue );
                    assetName = jobAvatarData.JobAvatarTitle;
                }
                break;
            case masterDataManager.eAssetCategory.STAR_PIECE:
                {
                    // Fallback label for any assetValue other than 1 or 2. Values 1 and 2 replace
                    // it with message-table text looked up by key.
                    assetName = "クリスタル";
                    if (assetValue == 1)
                    {// 赤
                        assetName = masterDataManager.Instance.MessageForKey( "KURISUTARU_MEISYO1" );
                    }
                    else if (assetValue == 2)
                    {// 青
                        assetName = masterDataManager.Instance.MessageForKey( "KURISUTARU_MEISYO2" );
                    }
                }
                break;
            case masterDataManager.eAssetCategory.EQUIP_LIMIT:
                {
                    // Limit-raising categories join with "+", so the suffix reads as an increase
                    // to a cap rather than a quantity of items.
                    joining = "+";
                    assetName = "武具装備可能数";
                }
                break;
            case masterDataManager.eAssetCategory.ABILITY_LIMIT:
                {
                    joining = "+";
                    // Only values 1 and 2 get a name. Any other value leaves assetName empty while
                    // joining is already "+", so a count of 2 returns just "+2".
                    if (assetValue == 1)
                    {
                        assetName = "アクションスロット";
                    }
                    else if (assetValue == 2)
                    {
                        assetName = "サポートスロット";
                    }
                }
                break;
            case masterDataManager.eAssetCategory.CARD_LIMIT:
                {
                    joining = "+";
                    assetName = "武具所持数";
                }
                break;
            case masterDataManager.eAssetCategory.DECK_COST:
                {
                    joining = "+";
                    assetName = "装備コスト";
                }
                break;
            case masterDataManager.eAssetCategory.FRIEND_LIMIT:
                {
                    joining = "+";
                    assetName = "フレンド上限";
                }
                break;
            case masterDataManager.eAssetCategory.ABILITY:
                {
                    AbilityData abilityData = masterDataManager.Instance.GetAbilityData(assetValue);
                    if (abilityData != null)
                    {
                        assetName = abilityData.AbilityTitle;
                    }
                }
                break;
        }


        // 個数が 1 より多ければ個数を表示
        if (1 < assetNum)
        {
            // A count above 1 is always shown, whatever the category. For example, a card named
            // Sword with assetNum 3 yields "Sword×3", and an EQUIP_LIMIT reward of 2 yields
            // "武具装備可能数+2".
            return assetName + joining + assetNum.ToString();
        }
        // (おそらく) 1個のみのとき、個数を表示させる必要があるもの
        else if (assetNum == 1 && IsShowOneNum(assetCategoryId))
        {
            // A count of exactly 1 is shown only for categories that IsShowOneNum lists. ITEM with
            // 1 gives "name×1", while CARD with 1 gives just the card name. MONEY never reaches
            // this branch, because its count was set to 0 above.
            return assetName + joining + assetNum.ToString();
        }
        // Reached for counts of 0 or below, for a count of 1 in unlisted categories, and for every
        // MONEY call.
        return assetName;
    }

    /// <summary>
    /// Lists the categories whose single unit still gets a "×1" or "+1" suffix. Every other
    /// category returns false, including CARD, JOB, AVATAR, ABILITY, FRIEND_LIMIT and FRIEND_POINT.
    /// </summary>
    private static bool IsShowOneNum(masterDataManager.eAssetCategory category)
    {
        switch (category)
        {
            case masterDataManager.eAssetCategory.MONEY:
            case masterDataManager.eAssetCategory.ITEM:
            case masterDataManager.eAssetCategory.EQUIP_LIMIT:
            case masterDataManager.eAssetCategory.ABILITY_LIMIT:
            case masterDataManager.eAssetCategory.STAR_PIECE:
			case masterDataManager.eAssetCategory.CARD_LIMIT:
			case masterDataManager.eAssetCategory.DECK_COST:
                return true;
        }
        return false;
    }

    /// <summary>
    /// アセットの説明文を取得します
    /// </summary>
    public static string GetAssetDescription(masterDataManager.eAssetCategory assetCategoryId, int assetValue)
    {
        // Categories with no case, and cases whose lookup finds nothing, end at the null return
        // below, so callers must handle a null description.
        switch (assetCategoryId)
        {
            case masterDataManager.eAssetCategory.CARD:
                {
                    CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
                    return cardData.Description;
                }

            // A missing ability record skips the return, breaks out, and the method returns null.
            case masterDataManager.eAssetCategory.ABILITY:
                {
                    AbilityData abilityData = masterDataManager.Instance.GetAbilityData(assetValue);
                    if (abilityData != null)
                        return abilityData.AbilityDetail;
                }
                break;
            case masterDataManager.eAssetCategory.MONEY:
                {
                    // Money has no record of its own, so its description comes from a fixed
                    // message-table entry. If that entry is missing, the method returns null.
                    SimpleMessageData data = masterDataManager.Instance.GetSimpleMessageForKey("MANA_SETUMEI");
                    if (data != null)
                    {
                        return data.Message;
                    }
                }
                break;
            // Same pattern as abilities: an item id with no record breaks out to the null return.
            case masterDataManager.eAssetCategory.ITEM:
                {
                    ItemData itemData = masterDataManager.Instance.GetItemData( assetValue );
                    if (itemData != null)
                    {
                        uUserItemListData userItemData = masterDataManager.Instance.GetUserItem(assetValue);
                        return itemData.ItemDescription;
                    }
                }
                break;
            // FRIEND_POINT has no description and returns null.
            case masterDataManager.eAssetCategory.FRIEND_POINT:
                break;
            case masterDataManager.eAssetCategory.JOB:
                {
                    JobData jobData = masterDataManager.Instance.GetJobData( assetValue );
                    return jobData.JobDescription;
                }
            case masterDataManager.eAssetCategory.AVATAR:
                {
                    JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData( assetValue );
                    return jobAvatarData.JobAvatarText;
                }
            // Only value 1 gets its own message. Every other value, including 2 and any value
            // outside 1 and 2, gets the general crystal text.
            case masterDataManager.eAssetCategory.STAR_PIECE:
                {
                    // 1 = 赤
                    // 2 = 青
                    return assetValue == 1 ? 
                        masterDataManager.Instance.MessageForKey( "RED_KURISUTARU_SETUMEI" ) : 
                        masterDataManager.Instance.MessageForKey( "KURISUTARU_SETUMEI" );
                }
            case masterDataManager.eAssetCategory.EQUIP_LIMIT:
                {
                    return masterDataManager.Instance.MessageForKey("ASSET_DESCRIPTION_EQUIP_LIMIT");
                }
            case masterDataManager.eAssetCategory.ABILITY_LIMIT:
                {
                    // Values other than 1 and 2 break out, and the method returns null.
                    if (assetValue == 1)
                    {
                        return masterDataManager.Instance.MessageForKey("ASSET_DESCRIPTION_ACTION_MATERIAL_LIMIT");
                    }
                    else if (assetValue == 2)
                    {
                        return masterDataManager.Instance.MessageForKey("ASSET_DESCRIPTION_SUPPORT_MATERIAL_LIMIT");
                    }
                }
                break;
            // CARD_LIMIT and DECK_COST, like EQUIP_LIMIT, have fixed message keys and ignore
            // assetValue.
            case masterDataManager.eAssetCategory.CARD_LIMIT:
                {
                    return masterDataManager.Instance.MessageForKey("ASSET_DESCRIPTION_CARD_LIMIT");
                }
			case masterDataManager.eAssetCategory.DECK_COST:
				{
					return masterDataManager.Instance.MessageForKey("ASSET_DESCRIPTION_DECK_COST");
				}
        }
        // Reached by FRIEND_POINT, by categories with no case such as FRIEND_LIMIT or RUSH_STOCK,
        // and by every failed lookup above.
        return null;
    }

    /// <summary>
    /// アセットの画像やマテリアルを取得します
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="assetCategoryId">アセットカテゴリ</param>
	/// <param name="assetValue">アセットID</param>
    /// <param name="callbackIcon">アイコン取得コールバック</param>
    /// <param name="callbackImage">画像取得コールバック</param>
    /// <param name="callbackMaterial">マテリアル取得コールバック</param>
    public static void LoadAsync(
                UITexture texture,
                masterDataManager.eAssetCategory assetCategoryId,
                int assetValue,
                System.Action<Texture2D> callbackIcon,
                System.Action<Texture2D> callbackImage,
                System.Action<Material> callbackMaterial = null,
                int assetNum = 0,
                bool isEffect = true)
    {
        // Each case requests only the outputs whose callback is non-null. A callback that a
        // category cannot serve is either invoked at once with null, logged, or never called, so
        // callers should not wait for every callback they pass. Categories with no case, such as
        // NONE, TEAM_POINT and EXP, do nothing.
        switch (assetCategoryId)
        {
            case masterDataManager.eAssetCategory.CARD:
                {
                    CardData _cardData = masterDataManager.Instance.GetCardData(assetValue);
                    // The UITexture and isEffect reach only the card loaders, and assetNum reaches
                    // only the MIRAGE_COMP loaders. All other categories ignore these arguments.
                    if (callbackIcon != null)
                    {
                        // アイコンは別途エフェクトを合成して描画するので、単体画像リソースも一緒に返却
                        RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(_cardData.CardId, texture, callbackIcon, isEffect); 
                    }
                    if (callbackMaterial != null)
                    {
                        // For cards the material callback is served by the card image loader,
                        // which also receives the UITexture.
                        RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(_cardData.CardId ,texture, callbackMaterial, isEffect);
                    }
                    if (callbackImage != null)
                    {
                        // Cards have no separate Texture2D image here, so the image callback is
                        // answered at once with null instead of being left uncalled.
                        callbackImage(null);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.MONEY:
                {
                    // Money needs no id. The image callback is never invoked for this category.
                    if (callbackIcon != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadMoneyIconAsync(callbackIcon);
                    }
                    if (callbackMaterial != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadMoneyImageAsync(callbackMaterial);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.ABILITY:
                {
                    AbilityData abilityData = masterDataManager.Instance.GetAbilityData(assetValue);
                    if (abilityData == null)
                    {
                        // A missing ability record is logged with the id, and the case is left
                        // without invoking any of the callbacks.
                        LogHelper.LogError("illigal no ability data!! abilityId = " + assetValue);
                        break;
                    }
                    if (callbackIcon != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(abilityData.AbilityId, callbackIcon);
                    }
                    if (callbackMaterial != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync(abilityData.AbilityId, callbackMaterial);
                    }
                    if (callbackImage != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAbilityImageAsync(abilityData.AbilityId, callbackImage);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.ITEM:
                {
                    ItemData itemData = masterDataManager.Instance.GetItemData( assetValue );
                    if (itemData != null)
                    {
                        // An item's large art arrives as a Material through callbackMaterial.
                        // callbackImage gets null immediately because items have no Texture2D
                        // image here.
                        if (callbackIcon != null)
                        {
                            RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(itemData.ItemId, callbackIcon);
                        }
                        if (callbackMaterial != null)
                        {
                            RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(itemData.ItemId, callbackMaterial);
                        }
                        if (callbackImage != null)
                        {
                            callbackImage(null);
                        }
                    }
                    else
                    {
                        // For an unknown item id, only the icon callback is told, with null. The
                        // material and image callbacks are not called.
                        if(callbackIcon != null)
                            callbackIcon(null);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.FRIEND_POINT:
                break;
            case masterDataManager.eAssetCategory.JOB:
                {
                    JobData jobData = masterDataManager.Instance.GetJobData( assetValue );
                    // A job's art is the art of its default avatar, looked up by JobId. JOB and
                    // AVATAR therefore end at the same avatar loaders, and callbackMaterial is
                    // never invoked for either.
                    JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarDefaultData( jobData.JobId );
                    if (callbackIcon != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(jobAvatarData.JobAvatarId, callbackIcon);
                    }
                    if (callbackImage != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(jobAvatarData.JobAvatarId, callbackImage);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.AVATAR:
                {
                    JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData( assetValue );
                    if (callbackIcon != null)
                    {
                        // AVATAR passes assetValue straight to the loaders as the avatar id.
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(assetValue, callbackIcon);
                    }
                    if (callbackImage != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(assetValue, callbackImage);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.STAR_PIECE:
                {
                    // 1 = 赤
                    // 2 = 青
                    if (callbackIcon != null) {
                        // assetValue goes to the crystal loaders unchanged, so the same 1 and 2
                        // values that pick the name also pick the art.
                        RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync(assetValue, callbackIcon);
                    }
                    if (callbackImage != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadCristalImageAsync(assetValue, callbackImage);
                    }
                    if (callbackMaterial != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadCristalImageMatAsync(assetValue, callbackMaterial);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.EQUIP_LIMIT:
                {
                    if (callbackIcon != null) {
                        // EQUIP_LIMIT has only an icon loader. An image request is logged as
                        // missing, and the material callback receives null.
                        RsSingleton<RsAssetManager>.Instance.LoadArmEquipAddIconAsync(callbackIcon);
                    }
                    if (callbackImage != null) {
                        LogHelper.LogWarning("no exist arm add image !!");
                    }
                    if (callbackMaterial != null) {
                        callbackMaterial(null);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.ABILITY_LIMIT:
                {
                    // Values 1 and 2 pick the MatCmd or MatSup icon loader. Any other value loads
                    // no icon, and the image branch below loads nothing for it either.
                    if (assetValue == 1) {
                        if (callbackIcon != null) {
                            RsSingleton<RsAssetManager>.Instance.LoadMatCmdAddIconAsync(callbackIcon);
                        }
                    }
                    else if (assetValue == 2) {
                        if (callbackIcon != null) {
                            RsSingleton<RsAssetManager>.Instance.LoadMatSupAddIconAsync(callbackIcon);
                        }
                    }
                    if (callbackImage != null) {
                        LogHelper.LogWarning("no exist arm add image !!");

                        // After the warning, the image is still loaded for values 1 and 2 through
                        // the matching MatCmd or MatSup image loader.
                        if (assetValue == 1) {
                            RsSingleton<RsAssetManager>.Instance.LoadMatCmdAddImageAsync(callbackImage);
                        }
                        else if (assetValue == 2) {
                            RsSingleton<RsAssetManager>.Instance.LoadMatSupAddImageAsync(callbackImage);
                        }
                    }
                }
                break;
            case masterDataManager.eAssetCategory.CARD_LIMIT:
                {
                    // CARD_LIMIT, and DECK_COST below, both load an image and an icon and answer
                    // the material callback with null.
                    if (callbackImage != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadCardNumAddImageAsync(callbackImage);
                    }
                    if (callbackIcon != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadCardNumAddIconAsync(callbackIcon);
                    }
                    if (callbackMaterial != null) {
                        callbackMaterial(null);
                    }
                }
                break;
			case masterDataManager.eAssetCategory.DECK_COST:
				{
					if (callbackImage != null) {
						RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddImageAsync(callbackImage);
					}
					if (callbackIcon != null) {
						RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddIconAsync(callbackIcon);
					}
					if (callbackMaterial != null) {
						callbackMaterial(null);
					}
				}
				break;
			case masterDataManager.eAssetCategory.RUSH_STOCK:
                {
                    // RUSH_STOCK uses the same icon loader for both the image and the icon
                    // callback. Value 1 selects the 100 loader and value 2 the 20 loader, and
                    // other values load nothing.
                    if (assetValue == 1) {
                        if (callbackImage != null) {
                            RsSingleton<RsAssetManager>.Instance.LoadRushStock100IconAsync(callbackImage);
                        }
                        if (callbackIcon != null) {
                            RsSingleton<RsAssetManager>.Instance.LoadRushStock100IconAsync(callbackIcon);
                        }
                    }
                    else if (assetValue == 2) {
                        if (callbackImage != null) {
                            RsSingleton<RsAssetManager>.Instance.LoadRushStock20IconAsync(callbackImage);
                        }
                        if (callbackIcon != null) {
                            RsSingleton<RsAssetManager>.Instance.LoadRushStock20IconAsync(callbackIcon);
                        }
                    }
                }
				break;
            case masterDataManager.eAssetCategory.MIRAGE_COMP:
                {
                    if (callbackImage != null) {
                        // MIRAGE_COMP is the only category here that passes assetNum on, together
                        // with true as the last argument. LoadTextureAsync passes false to the
                        // same loaders.
                        RsSingleton<RsAssetManager>.Instance.LoadMirageCompItemBigAsync(assetValue, assetNum, callbackImage, true);
                    }
                    if (callbackIcon != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadMirageCompItemSmallAsync(assetValue, assetNum, callbackIcon, true);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.FULLMOON_FEVER:
                {
                    // FULLMOON_FEVER needs no id. Only the icon and image are loaded, and the
                    // material callback is never invoked.
                    if (callbackIcon != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadFullmoonFeverGaugeIconAsync(callbackIcon);
                    }
                    if (callbackImage != null) {
                        RsSingleton<RsAssetManager>.Instance.LoadFullmoonFeverGaugeImageAsync(callbackImage);
                    }
                }
                break;
            case masterDataManager.eAssetCategory.STAMINA:
                {
                    // STAMINA maps values 1 and 2 to fixed item ids and reuses the item loaders.
                    // Any other value leaves itemid at 0, and nothing is loaded.
                    int itemid = 0;
                    if(assetValue == 1)
                    {
                        itemid = 18;
                    }
                    else if(assetValue == 2)
                    {
                        itemid = 20;
                    }
                    if(itemid != 0)
                    {
                        ItemData itemData = masterDataManager.Instance.GetItemData( itemid );
                        if (callbackIcon != null)
                        {
                            RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(itemData.ItemId, callbackIcon);
                        }
                        if (callbackMaterial != null)
                        {
                            RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(itemData.ItemId, callbackMaterial);
                        }
                    }
                }
                break;
            case masterDataManager.eAssetCategory.FRIEND_LIMIT:
                {
                    // FRIEND_LIMIT loads an image and an icon only. The material callback is not
                    // called.
                    if (callbackImage != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadRewardFriendAddImageAsync(callbackImage);
                    }
                    if (callbackIcon != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadRewardFriendAddIconAsync(callbackIcon);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// アセットのノンフレーム用の画像や説明文を取得します（注：アイテムやノンフレ用アイテムのみ強制ノンフレ取得し他は通常通り取得）
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="assetCategoryId">アセットカテゴリ</param>
    /// <param name="assetValue">アセットID</param>
    /// <param name="callbackNoflameIcon">ノンフレームテクスチャ取得アイコンコールバック</param>
    /// <param name="callbackNoflameImage">ノンフレームテクスチャ取得画像コールバック</param>
    /// <param name="callbackMaterial">マテリアル取得コールバック</param>
    public static void LoadAsyncNoFlame(
                UITexture texture,
                masterDataManager.eAssetCategory assetCategoryId,
                int assetValue,
                System.Action<Texture2D> callbackNoflameIcon = null,
                System.Action<Texture2D> callbackNoflameImage = null,
                System.Action<Material> callbackMaterial = null,
                int assetNum = 0)
    {
        // Only ITEM uses the no-frame loaders. Every other category is forwarded to LoadAsync,
        // with isEffect left at its default of true.
        switch (assetCategoryId)
        {
            case masterDataManager.eAssetCategory.ITEM:
                {
                    ItemData itemData = masterDataManager.Instance.GetItemData(assetValue);

                    if (callbackMaterial != null) {
                        // The material and the image callback both go to
                        // LoadItemImageNoFlameAsync. The two calls resolve to different overloads
                        // by delegate type, Action<Material> versus Action<Texture2D>.
                        RsSingleton<RsAssetManager>.Instance.LoadItemImageNoFlameAsync(itemData.ItemId, callbackMaterial);
                    }

                    if(callbackNoflameIcon != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadItemIconNoFlameAsync(itemData.ItemId, callbackNoflameIcon);   // ノンフレーム用画像を取得
                    }

                    if(callbackNoflameImage != null)
                    {
                        RsSingleton<RsAssetManager>.Instance.LoadItemImageNoFlameAsync(itemData.ItemId, callbackNoflameImage);   // ノンフレーム用画像を取得
                    }
                }
                break;
            default:
                {
                    // ノンフレ非対応のため強制通常取得
                    AssetSupport.LoadAsync(texture, assetCategoryId, assetValue, callbackNoflameIcon, callbackNoflameImage, callbackMaterial, assetNum);
                }
                break;
        }
    }

  /// <summary>
  /// 報酬のみの使用データです
  /// </summary>
  public static string GetRewardName( masterDataManager.eAssetCategory AssetCategoryId, int AssetValue ) {
    // Unlike GetAssetNameAndNum, this never adds a count. Every record lookup is checked for null,
    // and a missing record yields an empty string.
    switch ( AssetCategoryId ) {
      // NONE and any category without a case return the same fixed text, the latter through the
      // return after the switch.
      case masterDataManager.eAssetCategory.NONE:
        return "なし";
      case masterDataManager.eAssetCategory.CARD:
        CardData CardData = masterDataManager.Instance.GetCardData( AssetValue );
        return ( CardData == null ) ? string.Empty : CardData.Name;
      case masterDataManager.eAssetCategory.MONEY:
        return "マナ";
      case masterDataManager.eAssetCategory.ITEM:
        ItemData ItemData = masterDataManager.Instance.GetItemData( AssetValue );
        return ( ItemData == null ) ? string.Empty : ItemData.ItemTitle;
      case masterDataManager.eAssetCategory.FRIEND_POINT:
        return "フレンドポイント";
      case masterDataManager.eAssetCategory.JOB:
        JobData JobData = masterDataManager.Instance.GetJobData( AssetValue );
        return ( JobData == null ) ? string.Empty : JobData.JobName;
      // TEAM_POINT and EXP are named only here. GetAssetNameAndNum has no case for them and would
      // return an empty name.
      case masterDataManager.eAssetCategory.TEAM_POINT:
        return "チームマネー";
      case masterDataManager.eAssetCategory.EQUIP_LIMIT:
        return "武具装備可能数";
      case masterDataManager.eAssetCategory.ABILITY_LIMIT:
        // Values other than 1 and 2 give an empty string rather than the NONE text.
        if ( AssetValue == 1 ) return "アクションスロット";
        if ( AssetValue == 2 ) return "サポートスロット";
        return string.Empty;
      case masterDataManager.eAssetCategory.AVATAR:
        JobAvatarData JobAvatarData = masterDataManager.Instance.GetJobAvatarData( AssetValue );
        return ( JobAvatarData == null ) ? string.Empty : JobAvatarData.JobAvatarTitle;
      case masterDataManager.eAssetCategory.EXP:
        return "経験値";
      // Crystal names here are fixed text, while GetAssetNameAndNum reads them from the message
      // table, so the two methods can show different names for the same crystal.
      case masterDataManager.eAssetCategory.STAR_PIECE:
        if ( AssetValue == 1 ) return "レッドクリスタル";
        if ( AssetValue == 2 ) return "ブルークリスタル";
        return string.Empty;
      // This label differs from the one GetAssetNameAndNum uses for CARD_LIMIT.
      case masterDataManager.eAssetCategory.CARD_LIMIT:
        return "カード所持上限";
      case masterDataManager.eAssetCategory.ABILITY:
        AbilityData AbilityData = masterDataManager.Instance.GetAbilityData( AssetValue );
        return ( AbilityData == null ) ? string.Empty : AbilityData.AbilityTitle;
    }
    return "なし";
  }

  /// <summary>
  /// マナかどうかを調べます
  /// </summary>
  /// <param name="assetCategoryId">実体のカテゴリ</param>
  /// <param name="assetValue">実体のID</param>
  /// <returns>マナならtrue、マナでないならfalse</returns>
  public static bool IsMana( masterDataManager.eAssetCategory assetCategoryId, int assetValue ) {
    // assetValue is not consulted. Any MONEY asset counts, whatever its id.
    return ( assetCategoryId == masterDataManager.eAssetCategory.MONEY ) ? true : false;
  }

  /// <summary>
  /// 金メダルかどうかを調べます
  /// </summary>
  /// <param name="assetCategoryId">実体のカテゴリ</param>
  /// <param name="assetValue">実体のID</param>
  /// <returns>金メダルならtrue、金メダルでないならfalse</returns>
  public static bool IsGoldMedal( masterDataManager.eAssetCategory assetCategoryId, int assetValue ) {
    // True only for an ITEM whose id equals the fixed value 67. Any other category with that id
    // returns false.
    return ( assetCategoryId == masterDataManager.eAssetCategory.ITEM && assetValue == 67 ) ? true : false;
  }

  /// <summary>
    /// アセットの画像を取得します
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="assetCategoryId">アセットカテゴリ</param>
    public static Coroutine LoadImageAsync( 
                UITexture texture,
                masterDataManager.eAssetCategory assetCategoryId,
                int assetValue,
                int assetNum = 0,
                bool isEffect = true) {
    // Fixes icon to false. Depending on the category, the loaded art lands in the texture's
    // material or its mainTexture.
    return LoadTextureAsync( texture, assetCategoryId, assetValue, assetNum, false, isEffect);
  }

    /// <summary>
    /// アセットのアイコンを取得します
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="assetCategoryId">アセットカテゴリ</param>
    public static Coroutine LoadIconAsync( 
                UITexture texture, 
                masterDataManager.eAssetCategory assetCategoryId,
                int assetValue,
                int assetNum = 0,
                bool isEffect = true) {
    // Same as LoadImageAsync, with icon set to true.
    return LoadTextureAsync( texture, assetCategoryId, assetValue, assetNum, true, isEffect);
  }

    /// <summary>
    /// アセットの画像を非同期で読み込む
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="assetCategoryId">アセットカテゴリ</param>
    /// <param name="icon">アイコンの場合はtrue、画像の場合はfalse</param>
    public static Coroutine LoadTextureAsync( 
                UITexture texture,
                masterDataManager.eAssetCategory assetCategoryId,
                int assetValue,
                int assetNum = 0,
                bool icon = true,
                bool isEffect = true) {
    // A null UITexture returns null before any master-data lookup or loader call.
    if (!texture) {
      return null;
    }
    // Each case returns the loader's Coroutine directly. A break, whether from a failed lookup,
    // FRIEND_POINT or a category without a case, ends at the null return at the bottom.
    switch (assetCategoryId) {
      case masterDataManager.eAssetCategory.CARD: {
        CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
        if (cardData == null) { break; }
        if (icon) {
          // The lambdas capture texture, so the assignment happens whenever the loader invokes
          // them, which may be after this method has returned.
          return RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(
              cardData.CardId,
              texture,
              (Texture2D x) => { texture.mainTexture = x; },
              isEffect);
        } else {
          // Loaders that hand back a Material assign texture.material, and the rest assign
          // texture.mainTexture. The non-icon paths of CARD, ABILITY, MONEY, ITEM and STAMINA are
          // the ones that set the material.
          return RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(
              cardData.CardId,
              texture,
              (Material x) => { texture.material = x; },
              isEffect);
        }
      }
      case masterDataManager.eAssetCategory.ABILITY: {
        AbilityData _abilityData = masterDataManager.Instance.GetAbilityData(assetValue);
        if (_abilityData == null) { break; }
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(
              _abilityData.AbilityId,
              (Texture2D x) => { texture.mainTexture = x; });
        } 
        else {
          return RsSingleton<RsAssetManager>.Instance.LoadAbilityMatAsync(
              _abilityData.AbilityId,
              (Material x) => {
                  // A null material is logged with the ability id but is still assigned, replacing
                  // any material the texture held.
                  if (x == null) {
                      Debug.LogWarning("illigal : " + _abilityData.AbilityId);
                  }
                  texture.material = x;
              });
        }
      }
      case masterDataManager.eAssetCategory.MONEY: {
          if (icon) {
              return RsSingleton<RsAssetManager>.Instance.LoadMoneyIconAsync((Texture2D x) => { texture.mainTexture = x; });
          } else {
              return RsSingleton<RsAssetManager>.Instance.LoadMoneyImageAsync((Material x) => { texture.material = x; });
          }
      }
      case masterDataManager.eAssetCategory.ITEM: {
        ItemData itemData = masterDataManager.Instance.GetItemData(assetValue);
        if (itemData == null) { break; }
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(
              itemData.ItemId,
              (Texture2D x) => { texture.mainTexture = x; });
        } else {
          return RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(
              itemData.ItemId,
              (Material x) => { texture.material = x; });
        }
      }
      case masterDataManager.eAssetCategory.FRIEND_POINT: {
        break;
      }
      // JOB resolves to its default avatar, so it shows the same art as the matching AVATAR. Both
      // lookups are null-checked before loading.
      case masterDataManager.eAssetCategory.JOB: {
        JobData jobData = masterDataManager.Instance.GetJobData(assetValue);
        if (jobData == null) { break; }
        JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarDefaultData(jobData.JobId);
        if (jobAvatarData == null) { break; }
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(
              jobAvatarData.JobAvatarId,
              (Texture2D x) => { texture.mainTexture = x; });
        } else {
          return RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(
              jobAvatarData.JobAvatarId,
              (Texture2D x) => { texture.mainTexture = x; });
        }
      }
      case masterDataManager.eAssetCategory.AVATAR: {
        // Here AVATAR loads by the record's JobAvatarId and stops when the record is missing,
        // while LoadAsync passes assetValue without a lookup.
        JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(assetValue);
        if (jobAvatarData == null) { break; }
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(
              jobAvatarData.JobAvatarId,
              (Texture2D x) => { texture.mainTexture = x; });
        } else {
          return RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(
              jobAvatarData.JobAvatarId,
              (Texture2D x) => { texture.mainTexture = x; });
        }
      }
      case masterDataManager.eAssetCategory.STAR_PIECE: {
        // 1 = 赤
        // 2 = 青
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync(
              assetValue,
              (Texture2D x) => { texture.mainTexture = x; });
        } else {
          return RsSingleton<RsAssetManager>.Instance.LoadCristalImageAsync(
              assetValue,
              (Texture2D x) => { texture.mainTexture = x; });
        }
      }
      case masterDataManager.eAssetCategory.EQUIP_LIMIT: {
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadArmEquipAddIconAsync(
              (Texture2D x) => { texture.mainTexture = x; });
        } else {
          // Both branches call the same icon loader, so an image request for EQUIP_LIMIT also
          // receives the icon.
          return RsSingleton<RsAssetManager>.Instance.LoadArmEquipAddIconAsync(
              (Texture2D x) => { texture.mainTexture = x; }); // ない
        }
      }
      case masterDataManager.eAssetCategory.ABILITY_LIMIT: {
        if (icon) {
          // Any value other than 1 goes to the MatSup loaders. LoadAsync, by contrast, loads
          // nothing for values outside 1 and 2.
          if (assetValue == 1) {
            return RsSingleton<RsAssetManager>.Instance.LoadMatCmdAddIconAsync(
                (Texture2D x) => { texture.mainTexture = x; });
          }
          else {
            return RsSingleton<RsAssetManager>.Instance.LoadMatSupAddIconAsync(
                (Texture2D x) => { texture.mainTexture = x; });
          }
        } else {
          if (assetValue == 1) {
            return RsSingleton<RsAssetManager>.Instance.LoadMatCmdAddImageAsync(
                (Texture2D x) => { texture.mainTexture = x; });
          }
          else {
            return RsSingleton<RsAssetManager>.Instance.LoadMatSupAddImageAsync(
                (Texture2D x) => { texture.mainTexture = x; });
          }
        }
      }
      case masterDataManager.eAssetCategory.CARD_LIMIT: {
        if (icon) {
          return RsSingleton<RsAssetManager>.Instance.LoadCardNumAddIconAsync(
              (Texture2D x) => { texture.mainTexture = x; });
        } else {
          return RsSingleton<RsAssetManager>.Instance.LoadCardNumAddImageAsync(
              (Texture2D x) => { texture.mainTexture = x; });
        }
      }
		case masterDataManager.eAssetCategory.DECK_COST: {
				if (icon) {
					return RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddIconAsync(
						(Texture2D x) => { texture.mainTexture = x; });
				}
				else {
					return RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddImageAsync(
						(Texture2D x) => { texture.mainTexture = x; });
				}
			}
			case masterDataManager.eAssetCategory.RUSH_STOCK: {
        if (icon) {
          // Value 1 selects the 100 loader and any other value the 20 loader. Both the icon and
          // the image paths use the icon loaders.
          if (assetValue == 1) {
            return RsSingleton<RsAssetManager>.Instance.LoadRushStock100IconAsync((Texture2D x) => { texture.mainTexture = x; });
          }
          else {
              return RsSingleton<RsAssetManager>.Instance.LoadRushStock20IconAsync((Texture2D x) => { texture.mainTexture = x; });
          }
        }
        else {
          // 持ってない
          if (assetValue == 1) {
            return RsSingleton<RsAssetManager>.Instance.LoadRushStock100IconAsync((Texture2D x) => { texture.mainTexture = x; });
          }
          else {
            return RsSingleton<RsAssetManager>.Instance.LoadRushStock20IconAsync((Texture2D x) => { texture.mainTexture = x; });
          }
        }
      }
        // This is the only category whose loaders receive assetNum, here with false as the last
        // argument.
        case masterDataManager.eAssetCategory.MIRAGE_COMP:
            {
                if (icon)
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadMirageCompItemSmallAsync(assetValue, assetNum, (Texture2D x) => { texture.mainTexture = x; }, false);
                }
                else
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadMirageCompItemBigAsync(assetValue, assetNum, (Texture2D x) => { texture.mainTexture = x; }, false);
                }
            }
        case masterDataManager.eAssetCategory.FULLMOON_FEVER:
            {
                if (icon)
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadFullmoonFeverGaugeIconAsync((Texture2D x) => { texture.mainTexture = x; });
                }
                else
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadFullmoonFeverGaugeImageAsync((Texture2D x) => { texture.mainTexture = x; });
                }
            }
        case masterDataManager.eAssetCategory.STAMINA:
            {
                // Values other than 1 and 2 leave itemid at 0. The item lookup for that id is
                // null-checked, and if no record is found the case breaks to the null return.
                int itemid = 0;
                if (assetValue == 1)
                {
                    itemid = 18;
                }
                else if (assetValue == 2)
                {
                    itemid = 20;
                }
                ItemData itemData = masterDataManager.Instance.GetItemData(itemid);
                if (itemData == null) { break; }
                if (icon)
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(
                        itemData.ItemId,
                        (Texture2D x) => { texture.mainTexture = x; });
                }
                else
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadItemImageAsync(
                        itemData.ItemId,
                        (Material x) => { texture.material = x; });
                }
            }
        case masterDataManager.eAssetCategory.FRIEND_LIMIT: {
                if (icon)
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadRewardFriendAddIconAsync((Texture2D x) => { texture.mainTexture = x; });
                }
                else
                {
                    return RsSingleton<RsAssetManager>.Instance.LoadRewardFriendAddImageAsync((Texture2D x) => { texture.mainTexture = x; });
                }
            }
    }
    return null;
    }

    /// <summary>
    /// チームアセットの名称を取得します
    /// </summary>
    /// <param name="TeamAssetCategoryId">チームアセットのカテゴリ</param>
    /// <param name="AssetValue">チームアセットのID</param>
    /// <param name="AssetNum">個数用引数</param>
    /// <returns>チームアセットの名称</returns>
    public static string GetTeamAssetNameWithNum(masterDataManager.eTeamAssetCategory TeamAssetCategoryId, int AssetValue, int AssetNum ) {
        // Always appends "×" and the count, even for 0 or 1. A trophy named T with 1 gives "T×1",
        // and an unknown trophy gives just "×1".
        return GetTeamAssetName(TeamAssetCategoryId, AssetValue, AssetNum) + "×" + AssetNum.ToString();
    }

    /// <summary>
    /// チームアセットの名称を取得します
    /// </summary>
    /// <param name="TeamAssetCategoryId">チームアセットのカテゴリ</param>
    /// <param name="AssetValue">チームアセットのID</param>
    /// <param name="AssetNum">個数用引数</param>
    /// <returns>チームアセットの名称</returns>
    public static string GetTeamAssetName( masterDataManager.eTeamAssetCategory TeamAssetCategoryId, int AssetValue , int AssetNum = 0 ) {
        // Only TROPHY is handled. Every other team category, and a trophy id with no record,
        // return an empty string.
        switch ( TeamAssetCategoryId ) { 
            case masterDataManager.eTeamAssetCategory.TROPHY:
                TrophyData TrophyData = masterDataManager.Instance.GetTrophyData( AssetValue );
                if ( TrophyData == null ) {
                    return string.Empty;
                }
                return TrophyData.TrophyName;
        }
        return string.Empty;
    }

    /// <summary>
    /// チームアセットの説明文を取得します
    /// </summary>
    public static string GetTeamAssetDescription( masterDataManager.eTeamAssetCategory TeamAssetCategoryId, int AssetValue ) {
        // Same shape as GetTeamAssetName, but reads TrophyDetail. Other categories and missing
        // trophies yield an empty string.
        switch ( TeamAssetCategoryId ) {
            case masterDataManager.eTeamAssetCategory.TROPHY:
                TrophyData TrophyData = masterDataManager.Instance.GetTrophyData( AssetValue );
                if ( TrophyData == null ) {
                    return string.Empty;
                }
                return TrophyData.TrophyDetail;
        }
        return string.Empty;
    }

    /// <summary>
    /// アセットの画像を非同期で読み込む
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="TeamAssetCategoryId">アセットカテゴリ</param>
    public static Coroutine LoadTeamAssetImageAsync( UITexture texture, masterDataManager.eTeamAssetCategory TeamAssetCategoryId, int AssetValue, int AssetNum=0 ) {
        // Fixes icon to false, so the trophy image loader is used.
        return LoadTeamAssetTextureAsync( texture, TeamAssetCategoryId, AssetValue, AssetNum, false );
    }

    /// <summary>
    /// アセットのアイコンを取得します
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="TeamAssetCategoryId">チームアセットカテゴリ</param>
    public static Coroutine LoadTeamAssetIconAsync( UITexture texture, masterDataManager.eTeamAssetCategory TeamAssetCategoryId , int AssetValue, int AssetNum = 0 ) {
        // Fixes icon to true, so the trophy icon loader is used.
        return LoadTeamAssetTextureAsync( texture, TeamAssetCategoryId, AssetValue, AssetNum, true );
    }
    
    /// <summary>
    /// アセットの画像を非同期で読み込む
    /// </summary>
    /// <param name="texture">フレームテクスチャ</param>
    /// <param name="TeamAssetCategoryId">チームアセットカテゴリ</param>
    /// <param name="icon">アイコンの場合はtrue、画像の場合はfalse</param>
    public static Coroutine LoadTeamAssetTextureAsync( UITexture texture, masterDataManager.eTeamAssetCategory TeamAssetCategoryId, int AssetValue, int AssetNum = 0, bool icon = true ) {
        // Loads by the trophy record's ImgId rather than by the trophy id itself. Both paths
        // assign texture.mainTexture, and a missing trophy or any other category returns null.
        switch ( TeamAssetCategoryId ) {
            case masterDataManager.eTeamAssetCategory.TROPHY:
                TrophyData TrophyData = masterDataManager.Instance.GetTrophyData(AssetValue);
                if ( TrophyData == null )
                    return null;
                if (icon) {
                    return RsSingleton<RsAssetManager>.Instance.LoadTrophyIconAsync(TrophyData.ImgId,
                        (Texture2D x) => { texture.mainTexture = x; });
                }
                else {
                    return RsSingleton<RsAssetManager>.Instance.LoadTrophyImageAsync(TrophyData.ImgId,
                        (Texture2D x) => { texture.mainTexture = x; });
                }
        }
        return null;

    }
}
