using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the gacha parts, screens and result dialogs and the common reward dialog.</summary>
    public class GachaAndRewardFaultTests
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) return f;
            }
            throw new ArgumentException(name);
        }
        static void Set(object target, string name, object value) { Field(target.GetType(), name).SetValue(target, value); }
        static T Get<T>(object target, string name) { return (T)Field(target.GetType(), name).GetValue(target); }
        static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>A component on a child of its own, set on the part's serialized field, as the prefab holds it.</summary>
        static C Child<C>(Component part, string field) where C : Component
        {
            var child = new GameObject(field);
            child.transform.parent = part.transform;
            var c = child.AddComponent<C>();
            Set(part, field, c);
            return c;
        }

        // ---- SR10 gacha card row: a location with no master entry ----

        /// <summary>A row whose location has no SR10 master entry loads no card and still hides its effect set.</summary>
        [Fact]
        public void Sr10RowWithoutAMasterEntryLoadsNoCard()
        {
            TestScene.StartMain();
            masterDataManager.Instance.LocalGachaSR10List = new List<LocalGachaSR10Data> { new LocalGachaSR10Data { GachaSr10LocalId = 1, CardId = 7001 } };
            var row = new GameObject("UIPartsGachaSR10List").AddComponent<UIPartsGachaSR10List>();
            Child<UITexture>(row, "textureCard");
            var fx = new GameObject("cardFxSet");
            Set(row, "cardFxSet", fx);

            row.SetView(4);

            Assert.Equal(0, row.imageId);
            Assert.False(fx.activeSelf);
        }

        // ---- raid gacha result: the repeat multi-draw ----

        /// <summary>A raid gold multi-draw result counts the repeat draws that the stones cover (35 stones at 10: three),
        /// shows them with their cost, and the repeat button asks its confirm for as many.</summary>
        [Fact]
        public void RaidResultRepeatsAsManyDrawsAsTheStonesCover()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.MasterGachaThemeList = new List<GachaThemeData> { new GachaThemeData { GachaThemeId = 6, Price = 5 }, new GachaThemeData { GachaThemeId = 7, Price = 10 } };
            m.UserItemList = new uUserItemList { userItemList = new List<uUserItemListData> { new uUserItemListData { itemId = 33, itemLife = 35 } } };
            var result = new GameObject("UIDialogGachaResult").AddComponent<UIDialogGachaResult>();
            var have = Child<UILabel>(result, "labelDStoneHaveNum");
            var count = Child<UILabel>(result, "labelSerialNum");
            var cost = Child<UILabel>(result, "labelDStoneUseNumSerial");
            result.GachaType = UIDialogMonsterSubjugationGachaSelect.eGachaType.Gold;

            Call(result, "GachaRaidMultiCalc");
            Call(result, "OnClick_DoRaidTen");

            Assert.Equal("35", have.text);
            Assert.Equal("3回", count.text);
            Assert.Equal("30消費", cost.text);
            Assert.Equal(3, UnityEngine.Object.FindObjectOfType<UIDialogMonsterSubjugationGachaConfirm>().multiCount);
        }

        // ---- common reward dialog: the dream gacha's prize ----

        /// <summary>A reward dialog opened for a dream gacha prize shows the dream gacha's detail area (the fourth of the
        /// detail layouts, after default, cost and card) with the prize's name beside its notice.</summary>
        [Fact]
        public void DreamGachaRewardShowsThePrizeInItsOwnDetailArea()
        {
            TestScene.StartMain();
            masterDataManager.Instance.MasterItemList = new List<ItemData> { new ItemData { ItemId = 20, ItemTitle = "BP potion" } };
            var dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");
            dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.DreamGacha;
            dialog.SetAssetValues(masterDataManager.eAssetCategory.ITEM, 20, 3);
            TestScene.RunUntil(() => dialog.isOnShowned);

            var dream = Get<object>(dialog, "detailAreaDreamGacha");
            Assert.Equal(3, Get<UICompositeToggle>(dialog, "Toggle_Details").indexValue);
            Assert.Contains("BP potion", Get<UILabel>(dream, "Label_ItemName").text);
            Assert.Equal("※プレゼントボックスへ送られました", Get<UILabel>(dream, "Label_Notice").text);
        }

        // ---- attribute gacha screen: the Light and Dark gachas ----

        /// <summary>The attribute gacha screen opened for the Light armour gacha (sub id 8) takes the Light attribute and
        /// its scene (25) and asks for its own marquee before its first request.</summary>
        [Fact]
        public void AttributeGachaScreenStartsForTheLightArmourGacha()
        {
            TestScene.StartMain();
            using (var server = new Server.LoopbackServer(form => new Dictionary<string, object> { { "venus_status", 1 }, { "resData", new Dictionary<string, object>() } }))
            {
                var screen = new GameObject("UIScreenGachaAttribute").AddComponent<UIScreenGachaAttribute>();
                screen.categorySubId = 8;
                Child<UIPartsPocoSystem>(screen, "pocoBtn");
                Child<UIPartsCommonBack>(screen, "backBtn");
                var init = (System.Collections.IEnumerator)typeof(UIScreenGachaAttribute).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);

                init.MoveNext();

                var info = Get<object>(screen, "info");
                Assert.Equal(UIScreenGachaAttribute.Attribute.Light, Get<UIScreenGachaAttribute.Attribute>(info, "attribute"));
                Assert.Equal(25, Get<int>(info, "sceneId"));
                TestScene.RunUntil(() => { lock (server.Forms) return server.Forms.Count > 0; }, 300);
                lock (server.Forms) Assert.Contains("gachaAttributeLightArmor", server.Forms[0]["activityList"]);
            }
        }
    }
}
