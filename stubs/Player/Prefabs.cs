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
            { "UIPartsGachaPanel_001", "UIPartsGachaPanel" }, { "UIPartsGachaPanel_002", "UIPartsGachaPanel" },
            { "UIPartsGachaPanel_003", "UIPartsGachaPanel" },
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
            // The gacha top fades its banners in as the canvas's first group.
            { "UIScreenGachaTop", script => Group(script, "canvas") },
            // Parts that are panels of their own, set over the screen's (their callers set the panel's depth).
            { "UIPartsPocoSystem", script => script.gameObject.AddComponent<UIPanel>() },
            { "UIPartsCommonBack", script => script.gameObject.AddComponent<UIPanel>() },
            { "UIPartsCardDetailStatus10", script => script.gameObject.AddComponent<UIPanel>() },
            // The confirmation shows or hides the note and each currency's button by its frame, the parent of the label and button.
            { "UIDialogGachaCommonConfirm", script => Framed(script, "LabelNoteText", "MultiCrystalBlueBtn", "MultiCrystalRedBtn") },
            // The ten-draw result copies its template row, a result part whose card picture opens the card's detail.
            { "UIDialogGachaRareResult", script =>
                {
                    Group(script, "Canvas");
                    var row = Part(script, "ListOriginal", "UIPartsGachaRareResultList");
                    row.transform.Find("Texture_Card").gameObject.AddComponent(game.GetType("UIAnimationCardDetailButton"));
                } },
            // The message dialog's toggle shows one of its parts (with a title, without, a server error) by its index.
            // Its yes and close buttons give OK to the callback, no gives NG; each closes the dialog through its handler.
            { "UIDialogMsg", script =>
                {
                    Switch(script, "toggle", "partsTitleExist", "partsTitleNone", "partsServerError");
                    foreach (var part in new[] { "partsTitleExist", "partsTitleNone", "partsServerError" })
                    {
                        Button(script, part + "/yesButton", RsCommandValue.OK, "OnClick_OKButton");
                        Button(script, part + "/closeButton", RsCommandValue.OK, "OnClick_OKButton");
                        Button(script, part + "/noButton", RsCommandValue.NG, "OnClick_BackButton");
                    }
                } },
            // The draw's bonus list is a table copied into a scrolled panel, between its top and bottom markers.
            { "UIDialogGachaAttributeBackToTop", script =>
                {
                    script.transform.Find("ListBoxOriginal").gameObject.AddComponent<UITable>();
                    var list = script.transform.Find("ListBoxParent").gameObject;
                    list.AddComponent<UIPanel>();
                    list.AddComponent<UIScrollView>();
                } },
            // The deck top's icons call the screen's handlers with the icon: a tap edits that slot, a long press shows the card.
            { "UIScreenDeckTop", script =>
                {
                    var trigger = script.transform.Find("partsDeckTop/trigger").GetComponent<UIPageTrigger>();
                    trigger.onIconClick.Add(new EventDelegate((MonoBehaviour)script, "OnClick_Icon"));
                    trigger.onIconLongPress.Add(new EventDelegate((MonoBehaviour)script, "OnLongPress_Icon"));
                } },
            // The deck change fades its deck rows in as its change canvas's first group; a row is a widget.
            { "UIDialogDeckChange", script => Group(script, "CanvasChange") },
            { "UIPartsDeckListItem", script => script.gameObject.AddComponent<UIWidget>() },
            // The material top fades its ability rows in as its deck part's second canvas's first group.
            { "UIScreenMaterialTop", script => Group(script.transform.Find("DeckTop"), "canvas2") },
            { "UIPartsMaterialDeckListItem", script => script.gameObject.AddComponent<UIWidget>() },
            // A banner is itself the widget the top fades in and the collider tapped, whose OnClick its script takes.
            // A card icon is itself the button tapped, and held (its long press shows the card).
            { "UIPartsCardIcon", script =>
                {
                    Own(script, "_button");
                    script.GetComponent<UIButtonTween>().callbackMask |= UIButtonTween.CallbackMask.LongPress;
                } },
            { "UIPartsGachaPanel_001", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_002", script => Own(script, "widget", "boxCollider") },
            { "UIPartsGachaPanel_003", script => Own(script, "widget", "boxCollider") },
        };

        /// <summary>One widget group, empty, in the canvas child that the prefab's script names: the group its code fills.</summary>
        static void Group(Component script, string canvas)
        {
            script.transform.Find(canvas).GetComponent<UICanvasWidgetBase>().AddCntx(new List<UIWidget>(), UICanvasWidgetBase.FADE_TYPE.FADE,
                UIMotionSupport.SPEED_TYPE.NORMAL, UIMotionSupport.WAIT_TYPE.NORMAL, UIMotionSupport.DELAY_TYPE.NORMAL);
        }

        /// <summary>The serialized component fields that refer to the prefab's own object: each takes a component there in
        /// place of its blank child.</summary>
        static void Own(Component script, params string[] fields)
        {
            foreach (var name in fields)
            {
                var f = script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var child = ((Component)f.GetValue(script)).gameObject;
                f.SetValue(script, script.gameObject.AddComponent(f.FieldType));
                UnityEngine.Object.DestroyImmediate(child);
            }
        }

        /// <summary>The button child at path gives that command value and calls the script's handler when clicked.</summary>
        static void Button(Component script, string path, int value, string handler)
        {
            var button = script.transform.Find(path).GetComponent<UIButtonTween>();
            button.commandValue = value;
            button.CallbackOnClick.Add(new EventDelegate((MonoBehaviour)script, handler));
        }

        /// <summary>The toggle child switches the children named by the fields on and off, one for each index.</summary>
        static void Switch(Component script, string toggle, params string[] fields)
        {
            var switcher = script.transform.Find(toggle).GetComponent<UICompositeToggle>();
            typeof(UICompositeToggle).GetField("mToggleType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(switcher, UICompositeToggle.ToggleType.ActiveSwitch);
            foreach (var name in fields)
                switcher.mToggleList.Add(new UICompositeToggle.ToggleData { gameObject = script.transform.Find(name).gameObject });
        }

        /// <summary>The GameObject field's blank child made the part (a widget with that script) that the code takes from it.</summary>
        static Component Part(Component script, string field, string part)
        {
            var child = script.transform.Find(field).gameObject;
            child.AddComponent<UIWidget>();
            var made = child.AddComponent(game.GetType(part));
            Fill(made, 1);
            return made;
        }

        /// <summary>The serialized fields whose parent the code shows or hides: each blank child goes into a frame of its own.</summary>
        static void Framed(Component script, params string[] fields)
        {
            foreach (var name in fields)
            {
                var part = script.transform.Find(name);
                var frame = new GameObject(name + "Frame");
                frame.transform.parent = script.transform;
                part.parent = frame.transform;
            }
        }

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
                    // A part's screen or dialog is the one it is in (none if it is in another), not one of its own.
                    if (typeof(UIBase).IsAssignableFrom(type))
                    {
                        Component owner = null;
                        for (var up = script.transform; owner == null && up != null; up = up.parent) owner = up.GetComponent(type);
                        f.SetValue(script, owner);
                        continue;
                    }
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
