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
            { "UIPartsStoryStoryWithoutGlow", "UIPartsStoryStory" },
            { "UIPartsCardDetailStatus", "UIPartsCardDetailStatus UIAnimationCardDetailStatus" },
        };

        /// <summary>The widgets that a script's object carries beside it, which its code takes with GetComponent.</summary>
        static readonly Dictionary<string, Type[]> widgets = new Dictionary<string, Type[]>
        {
            { "UIPartsPocoSystem", new[] { typeof(UIPanel) } }, { "UIPartsCommonBack", new[] { typeof(UIPanel) } },
            { "UIBadge", new[] { typeof(UILabel) } }, { "UIDragDrawer", new[] { typeof(UIPanel), typeof(BoxCollider) } },
            { "UICompositeToggle", new[] { typeof(BoxCollider) } }, { "UICompactToggle", new[] { typeof(BoxCollider) } },
            { "UITableViewWrapper", new[] { typeof(UIPanel), typeof(UIScrollView) } },
            { "UIPartsSmithCommonResult", new[] { typeof(UIPanel) } },
        };

        /// <summary>The serialized values that the code implies for a prefab's script.</summary>
        static readonly Dictionary<string, Action<Component>> values = new Dictionary<string, Action<Component>>
        {
            { "UIFaceHeader", script => ((UIFace)script).FaceType = UIFace.FACE_TYPE.Header },
            { "UIFaceFooter", script => ((UIFace)script).FaceType = UIFace.FACE_TYPE.Footer },
            // A message's buttons: yes and close confirm (OK), no cancels; each with its collider.
            { "UIDialogMsg", script =>
                {
                    foreach (var button in script.GetComponentsInChildren<UIButtonTween>(true))
                    {
                        if (button.name != "yesButton" && button.name != "noButton" && button.name != "closeButton") continue;
                        button.gameObject.AddComponent<BoxCollider>();
                        if (button.name == "noButton") button.preset = UIButtonTween.Preset.Cancel;
                        EventDelegate.Add(button.CallbackOnClick, new EventDelegate((MonoBehaviour)script, button.name == "noButton" ? "OnClick_BackButton" : "OnClick_OKButton"));
                    }
                }
            },
            // The inventory's row: a widget whose icons call the inventory's OnClick_Icon, in no deck editor; a card
            // icon is its own button.
            { "UIDialogCommonCardInventory", script =>
                {
                    var row = script.transform.Find("PartsPrefab").gameObject;
                    UnityEngine.Object.DestroyImmediate(row.transform.Find("ParentInventory2").gameObject);
                    row.AddComponent<UIWidget>();
                    row.AddComponent<UIPageTrigger>().onIconClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Icon"));
                }
            },
            // The smith's level-up and skill buttons, and the confirm buttons of their dialogs.
            { "UIDialogEnhanceBaseCard", script => { Button(script, "toggleButtonLvup", "OnClick_LeftButton"); Button(script, "toggleButtonSkill", "OnClick_RightButton"); } },
            { "UIDialogSmithEnhanceSelect", script => ExecButton(script) },
            { "UIDialogSmithEnhanceSelectSkill", script => ExecButton(script) },
            // The limit break's material cards are buttons on their icons; its stars are sprites that tween in.
            { "UIPartsLimitBreakSelectUseCard", script => ((UIViewCardEnhanceSummary)script).textureIcon.gameObject.AddComponent<UIButtonTween>() },
            { "UIDialogLimitBreakSelectUseCard", script => Stars(script) },
            { "UIPartsSmithEnhanceSelectLimitArms", script => { ExecButton(script); Stars(script); } },
            // The job canvas's avatar select and job change buttons, whose handlers its parts wire.
            { "UIScreenMyStatus", script =>
                {
                    foreach (var name in new[] { "toggleAvatarSelect", "toggleJobChange" })
                    {
                        var toggle = script.transform.Find("canvasJobTop/" + name).GetComponent<UICompactToggle>();
                        toggle.gameObject.AddComponent<UIButtonTween>();
                        toggle.SetCollisionCheckboxMode();
                    }
                }
            },
            { "UIPartsJobAvatarSelect", script => Button(script, "buttonSelectList", "OnClick_SelectList") },
            // The level-up's rows in its ability grid: one for each ability a level unlocks (levels 2 to 10), the
            // master bonus and the extra bonus.
            { "UIDialogJobLvUp", script =>
                {
                    const BindingFlags member = BindingFlags.Instance | BindingFlags.NonPublic;
                    var grid = (UIGrid)typeof(UIDialogJobLvUp).GetField("gridAbilityList", member).GetValue(script);
                    var rows = new List<UIPartsJobLvUp>();
                    for (int i = 0; i < 11; i++)
                    {
                        var row = new GameObject("UIPartsJobLvUp" + i);
                        row.transform.parent = grid.transform;
                        rows.Add(row.AddComponent<UIPartsJobLvUp>());
                        Fill(rows[i], 1, script);
                    }
                    typeof(UIDialogJobLvUp).GetField("m_PartsJobLvUpList", member).SetValue(script, rows);
                }
            },
            // The job get's standing avatar is a Spine skeleton.
            { "UIAnimationCommonJobGet_02", script => ((GameObject)typeof(UIAnimationCommonJobGet).GetField("_SpineAvatar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script)).AddComponent<SkeletonAnimation>() },
            // A job list's row is its own button (its SelectCollider).
            { "UIPartsJobList", script =>
                {
                    var button = script.gameObject.AddComponent<UIButtonTween>();
                    button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Select"));
                    typeof(UIPartsJobList).GetField("SelectCollider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, script.GetComponent<BoxCollider>());
                }
            },
            { "UIPartsCardIcon", script =>
                {
                    script.gameObject.AddComponent<BoxCollider>();
                    typeof(UIPartsCardIcon).GetField("_button", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, script.gameObject.AddComponent<UIButtonTween>());
                }
            },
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
                AddWidget(script);
                Fill(script, 0, script);
                Action<Component> set;
                if (values.TryGetValue(prefab.name, out set)) set(script);
            }
        }

        /// <summary>The button that the script's field holds, wired to the script's handler; a handler that takes the pressed
        /// button's component (as NGUI passes it) gets the one of that type on the button's object.</summary>
        static void Button(Component script, string field, string handler)
        {
            const BindingFlags member = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var go = ((Component)script.GetType().GetField(field, member).GetValue(script)).gameObject;
            var button = go.GetComponent<UIButtonTween>() ?? go.AddComponent<UIButtonTween>();
            if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
            var parameters = new List<object>();
            foreach (var parameter in script.GetType().GetMethod(handler, member).GetParameters())
                parameters.Add(go.GetComponent(parameter.ParameterType) ?? go.AddComponent(parameter.ParameterType));
            button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, handler, parameters.ToArray()));
            // A button that is a toggle too stays pressable in both states.
            var toggle = go.GetComponent<UICompactToggle>();
            if (toggle != null) toggle.SetCollisionCheckboxMode();
        }

        /// <summary>The smith's confirm button (buttonExecEnhance), which is its toggle too (toggleExecbutton: the handler reads
        /// the pressed button's toggle).</summary>
        static void ExecButton(Component script)
        {
            var button = (Component)script.GetType().GetField("buttonExecEnhance").GetValue(script);
            var toggle = button.gameObject.AddComponent<UICompositeToggle>();
            AddWidget(toggle);
            script.GetType().GetField("toggleExecbutton").SetValue(script, toggle);
            Button(script, "buttonExecEnhance", "OnClick_ExecEnhance");
        }

        /// <summary>The limit break's five star sprites (LimitEffectSpriteList), each with its tween.</summary>
        static void Stars(Component script)
        {
            var stars = new List<GameObject>();
            for (int i = 0; i < 5; i++)
            {
                var star = new GameObject("LimitEffectSprite" + i);
                star.transform.parent = script.transform;
                star.AddComponent<TweenUI>();
                stars.Add(star);
            }
            script.GetType().GetField("LimitEffectSpriteList", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, stars);
        }

        static void AddWidget(Component script)
        {
            // A toggle carries its states: off and on.
            var toggle = script as UICompositeToggle;
            if (toggle != null && toggle.toggleList.Count == 0) toggle.toggleList.AddRange(new[] { new UICompositeToggle.ToggleData(), new UICompositeToggle.ToggleData() });
            Type[] types;
            if (widgets.TryGetValue(script.GetType().Name, out types))
                foreach (var type in types)
                    if (script.GetComponent(type) == null) script.gameObject.AddComponent(type);
        }

        /// <summary>A blank child for each serialized component or GameObject field of the game's script, and so on for
        /// the game's scripts on those children (two levels down); a field of the prefab's own script type is that
        /// script (a part's link back to its screen); empty serialized arrays and lists. UIBase's own references are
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
                    var child = new GameObject(f.Name);
                    child.transform.parent = script.transform;
                    if (type == typeof(GameObject)) { f.SetValue(script, child); continue; }
                    var part = child.AddComponent(type);
                    AddWidget(part);
                    f.SetValue(script, part);
                    if (depth < 2 && type.Assembly == game) Fill(part, depth + 1, root);
                }
        }
    }
}
