// The game's prefabs in the Unity player stand-in. Prefab files are art and are not here: a prefab that
// Resources loads is a blank placeholder that carries the script its name names (the game's class of that
// name), with a blank child for each serialized field of a component or GameObject type, named after the
// field, so that the script's own code runs on it. A prefab id that is no class name takes the script that
// its callers take from it, from the table below, with the serialized values the code implies.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    static class Prefabs
    {
        static readonly Assembly game = typeof(StartupScene).Assembly;

        /// <summary>The scripts of the prefab ids whose callers take another class from them than the one the id names.</summary>
        static readonly Dictionary<string, string> scripts = new Dictionary<string, string>
        {
            { "UIDialogQuestAreaClear1", "UIDialogQuestAreaClear" }, { "UIDialogQuestAreaClear2", "UIDialogQuestAreaClear" },
            { "UIScreenMaterial2", "UIScreenMaterialTop" }, { "UIScreenMetalRashQuest", "UIScreenMetalRushQuest" },
            { "UIDialogOpningOptuion", "UIDialogOpningOption" }, { "UIdialogShop", "UIDialogShop" }, { "UIdialogSummonDetails", "UIDialogSummonDetails" },
            { "UIDialogSmithExtend", "UIDialogSmithExtendArms" }, { "UIDialogPVPNextLeague", "UIDialogPVPRankListDialog" },
            { "UIDialogAssetBundleDownload_UpdateTAIOU", "UIDialogAssetBundleDownload" },
            { "UIDialogEventJokerHouseGetSpecialItem_BU0303", "UIDialogJokerHouseGetSpecialItem" },
            { "UIDialogLoginBonusFirst", "UIDialogLoginBonus" }, { "UIDialogLoginBonus2Day", "UIDialogLoginBonus" },
            { "UIDialogLoginBonusWith15Days", "UIDialogLoginBonus" }, { "UIDialogLoginBonusNormal", "UIDialogLoginBonus" },
            { "UIAnimationGetItemRecipe", "UIAnimationGetItem" }, { "UIAnimationCommonJobGet_02", "UIAnimationCommonJobGet" },
            { "UIAnimationSubjugationEmergencyOP_CBT", "UIAnimationSubjugationEmergencyOP" },
            { "UIMonsterSubjugationMissonShort", "UIMonsterSubjugationMisson" },
            { "UIPartsCardSummary", "UIViewCardEnhanceSummary" }, { "UIPartsLimitBreakSelectUseCard", "UIViewCardEnhanceSummary" },
            { "UIPartsChatItemJoinGuild", "UIPartsChatItem" }, { "UIPartsChatItemOther", "UIPartsChatItem" },
            { "UIPartsChatItemOtherStamp", "UIPartsChatItem" }, { "UIPartsChatItemSelf", "UIPartsChatItem" },
            { "UIPartsChatItemSelfStamp", "UIPartsChatItem" }, { "UIPartsDoorQuest", "UIPartsEventDoorQuest" },
            { "UIPartsErrandRodoriQuest", "UIPartsEventErrandRodoriQuest" }, { "UIPartsEvoItemIconBlockSummary", "UIPartsEnhanceSelectLimitItem" },
            { "UIPartsFriendListShort", "UIPartsFriendList" }, { "UIPartsGVGAttackResultAbilityEffect2", "UIPartsGVGAttackResultAbilityEffect" },
            { "UIPartsGVGAttackResultCardSkill2", "UIPartsGVGAttackResultCardSkill" }, { "UIPartsGVGCutinItemMax", "UIPartsGVGCutinItem" },
            { "UIPartsGVGCutinItemSupport", "UIPartsGVGCutinItem" }, { "UIPartsGVGTeamResultMemberRear", "UIPartsGVGTeamResultMember" },
            { "UIPartsGVGTimeOver_GPX", "UIPartsGVGTimeOver" }, { "UIPartsGachaLimitDetailItem2", "UIPartsGachaLimitDetailItem" },
            { "UIPartsGuildScoutCommon", "UIPartsGuildScoutCommon UIPartsGuildMemberSolicitation" },
            { "UIPartsItemIconBlockDecompoSummary", "UIPartsItemIconBlockSummary" }, { "UIPartsJobLvUpBonusListOff", "UIPartsJobLvUpBonusList" },
            { "UIPartsJokerHouseCardSelect_BU0203", "UIPartsJokerHouseCardSelect" }, { "UIPartsMissionDaily", "UIPartsMission" },
            { "UIPartsMissionLimited", "UIPartsMission" }, { "UIPartsPVPHistoryItem", "__UIPartsPVPHistoryItem" },
            { "UIPartsQuestRewardItem", "UIViewQuestAreaRewardSummary" }, { "UIPartsQuestStageRewardItem", "UIViewQuestStageRewardSummary" },
            { "UIPartsSocialStampOtherItem", "UIViewSocialItemSummary" }, { "UIPartsSocialStampSelfItem", "UIViewSocialItemSummary" },
            { "UIPartsStoryStoryWithoutGlow", "UIPartsStoryStory" },
        };

        /// <summary>The serialized values that the code implies for a prefab's script.</summary>
        static readonly Dictionary<string, Action<Component>> values = new Dictionary<string, Action<Component>>
        {
            { "UIFaceHeader", script => ((UIFace)script).FaceType = UIFace.FACE_TYPE.Header },
            { "UIFaceFooter", script => ((UIFace)script).FaceType = UIFace.FACE_TYPE.Footer },
            // An alert's buttons: yes and close answer OK, no answers Cancel; each with its collider, and each closes the alert.
            { "UIAlertMsg", AlertButtons },
        };

        /// <summary>Dresses a prefab as it loads: its scripts, their blank children and their values.</summary>
        public static void Make(GameObject prefab)
        {
            string names;
            if (!scripts.TryGetValue(prefab.name, out names)) names = prefab.name;
            foreach (var name in names.Split(' '))
            {
                var type = game.GetType(name);
                if (type == null || type.IsAbstract || !typeof(MonoBehaviour).IsAssignableFrom(type)) continue;
                var script = prefab.AddComponent(type);
                Fill(script, 0);
                Action<Component> set;
                if (values.TryGetValue(prefab.name, out set)) set(script);
            }
        }

        static void AlertButtons(Component script)
        {
            foreach (var button in script.GetComponentsInChildren<UIButtonTween>(true))
            {
                if (button.name != "yesButton" && button.name != "noButton" && button.name != "closeButton") continue;
                if (button.name == "noButton") button.preset = UIButtonTween.Preset.Cancel;
                button.gameObject.AddComponent<BoxCollider>();
                var message = button.gameObject.AddComponent<UIButtonMessage>();
                message.target = script.gameObject;
                message.functionName = "OnClick_OKButton";
            }
        }

        /// <summary>A blank child for each serialized component or GameObject field of the game's script, and so on for
        /// the game's scripts on those children (two levels down); empty serialized arrays and lists. UIBase's own
        /// references are set while it runs.</summary>
        internal static void Fill(Component script, int depth)
        {
            for (var t = script.GetType(); t.Assembly == game && t != typeof(UIBase); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    var type = f.FieldType;
                    // As Unity's serializer gives them, a serialized array or list is never null.
                    if ((type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) && f.GetValue(script) == null)
                        f.SetValue(script, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                    if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)) continue;
                    var child = new GameObject(f.Name);
                    child.transform.parent = script.transform;
                    if (type == typeof(GameObject)) { f.SetValue(script, child); continue; }
                    var part = child.AddComponent(type);
                    f.SetValue(script, part);
                    if (depth < 2 && type.Assembly == game) Fill(part, depth + 1);
                }
        }
    }
}
