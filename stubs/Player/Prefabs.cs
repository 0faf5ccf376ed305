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
            { "UIPartsStoryStoryWithoutGlow", "UIPartsStoryStory" }, { "Stage_a001_01", "FieldObject ScrollableObject" },
            { "Effect_ManaDrop_Full", "EffectManaDrop ParticleActivation" }, { "Effect_Damage_Sword01", "QuestAttackEffect" }, { "Effect_Damage_Sword02", "QuestAttackEffect" }, { "Effect_Damage_Sword03", "QuestAttackEffect" },
        };

        /// <summary>The serialized values that the code implies for a prefab's script.</summary>
        static readonly Dictionary<string, Action<Component>> values = new Dictionary<string, Action<Component>>
        {
            { "UIFaceHeader", script => ((UIFace)script).FaceType = UIFace.FACE_TYPE.Header },
            { "UIFaceFooter", script => ((UIFace)script).FaceType = UIFace.FACE_TYPE.Footer },
            { "UIPartsPocoSystem", script => script.gameObject.AddComponent<UIPanel>() },
            { "UIPartsCommonBack", script => script.gameObject.AddComponent<UIPanel>() },
            { "UIScreenQuestBattle", script =>
                {
                    Part(script, "questInfo").gameObject.AddComponent<UIWidget>();
                    Part(script, "buttonAutoActive").gameObject.AddComponent<UISprite>();
                    Part(script, "buttonAutoInActive").gameObject.AddComponent<UISprite>();
                    Slots(script, 5, "floatManaList");
                    foreach (Component mana in (System.Collections.IList)Field(script, "floatManaList")) mana.gameObject.AddComponent<UILabel>();
                    // The boss battle's five buttons, sprites to tap.
                    var boss = Part(script, "partsBossBattle");
                    Slots(boss, 5, "buttonQBB");
                    foreach (Component button in (System.Collections.IList)Field(boss, "buttonQBB"))
                    {
                        button.gameObject.AddComponent<UISprite>();
                        button.gameObject.AddComponent<BoxCollider>();
                    }
                } },
            { "UIDialogStatusRecovery", script => Part(script, "toggleElixirIcon").gameObject.AddComponent<UISprite>() },
            { "UIAnimationQuestShutter", script => { Shows(script, "shutterToggle", "animClose", "ObjQuestClose", "animOpen", "ObjQuestOpen"); } },
            { "UIPartsWorldStageListItem", script => Slots(script, 5, "questListParent", "questClearToggle", "questFocusEffect", "particlePlusList") },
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
                Fill(script, 0, script);
                Action<Component> set;
                if (values.TryGetValue(prefab.name, out set)) set(script);
            }
        }

        /// <summary>A scene object's script with its parts: a blank child for each serialized one, as for a prefab.</summary>
        public static void Parts(Component script)
        {
            if (script != null) Fill(script, 0, script);
        }

        /// <summary>A toggle that shows one object of each pair at its index (an active switch); each object holds an
        /// animation that plays as it shows and calls back once done (half a second: the art's steps are not here).</summary>
        static void Shows(Component script, string toggle, params string[] animationsAndObjects)
        {
            var switched = (UICompositeToggle)Part(script, toggle);
            typeof(UICompositeToggle).GetField("mToggleType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(switched, UICompositeToggle.ToggleType.ActiveSwitch);
            for (int i = 0; i < animationsAndObjects.Length; i += 2)
            {
                var animation = (AnimationTransformController)Part(script, animationsAndObjects[i]);
                var shown = (GameObject)Field(script, animationsAndObjects[i + 1]);
                animation.transform.parent = shown.transform;
                animation.CallBackTime = 0.5f;
                shown.SetActive(false);
                switched.AddToggleList(shown);
            }
        }

        /// <summary>The script's serialized part of that name.</summary>
        static Component Part(Component script, string field)
        {
            return (Component)Field(script, field);
        }

        static object Field(Component script, string field)
        {
            return script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
        }

        /// <summary>Fills each serialized list of the script with count slots, blank children (a component of a slot sits
        /// in a holder of its own, as a row's parts do).</summary>
        static void Slots(Component script, int count, params string[] fields)
        {
            foreach (var name in fields)
            {
                var list = (System.Collections.IList)Field(script, name);
                var type = list.GetType().GetGenericArguments()[0];
                for (int i = 0; i < count; i++)
                {
                    var slot = new GameObject(name + i);
                    slot.transform.parent = script.transform;
                    if (type == typeof(GameObject)) { list.Add(slot); continue; }
                    var part = new GameObject(type.Name);
                    part.transform.parent = slot.transform;
                    var component = part.AddComponent(type);
                    if (type.Assembly == game) Fill(component, 1, script);
                    list.Add(component);
                }
            }
        }

        /// <summary>A blank child for each serialized component or GameObject field of the game's script, and so on for
        /// the game's scripts on those children (two levels down); a field of the prefab's own script type is that
        /// script (a part's link back to its screen), and another screen or dialog is a prefab of its own, which no
        /// field holds as a child (the code links it); empty serialized arrays and lists. UIBase's own references are
        /// set while it runs.</summary>
        static void Fill(Component script, int depth, Component root)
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
                    if (depth > 0 && type == root.GetType()) { f.SetValue(script, root); continue; }
                    if (typeof(UIScreen).IsAssignableFrom(type) || typeof(UIDialog).IsAssignableFrom(type)) continue;
                    var child = new GameObject(f.Name);
                    child.transform.parent = script.transform;
                    if (type == typeof(GameObject)) { f.SetValue(script, child); continue; }
                    var part = child.AddComponent(type);
                    f.SetValue(script, part);
                    if (depth < 2 && type.Assembly == game) Fill(part, depth + 1, root);
                }
        }
    }
}
