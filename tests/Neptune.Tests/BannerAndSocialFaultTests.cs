using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the banner part, the social drawer's message list and the table view's requested rows.</summary>
    public class BannerAndSocialFaultTests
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
        static void Call(object target, string method) { target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null); }

        /// <summary>A component on a child of its own, set on the part's serialized field, as the prefab holds it.</summary>
        static C Child<C>(Component part, string field) where C : Component
        {
            var child = new GameObject(field);
            child.transform.parent = part.transform;
            var c = child.AddComponent<C>();
            Set(part, field, c);
            return c;
        }

        // ---- banner: its image ----

        /// <summary>A banner shows the image of the banner data it is given.</summary>
        [Fact]
        public void ABannerLoadsTheImageOfItsOwnBanner()
        {
            TestScene.StartMain();
            var banner = new GameObject("UIPartsBanner").AddComponent<UIPartsBanner>();
            var texture = Child<UITexture>(banner, "textureBanner");

            banner.SetBannerData(new APIResponseSystemBannerListData { bannerId = 7 });
            TestScene.RunUntil(() => texture.material != null);
            Assert.Equal("MonsSubjugation_Banner_TopLeft_007", texture.material.name);
        }

        // ---- table view: a requested row that the list no longer has ----

        /// <summary>A list's rows, each a widget 100 high, as many as Count; an index past them has no row.</summary>
        class Rows : UITableViewListener
        {
            public int Count;
            public int NumberOfCell() { return Count; }
            public GameObject CellForRowAtIndexPath(int index)
            {
                if (index >= Count) return null;
                var row = new GameObject("row" + index);
                row.AddComponent<UIWidget>().height = 100;
                return row;
            }
            public void CellRemove(int index, GameObject obj) { UnityEngine.Object.Destroy(obj); }
        }

        /// <summary>A request for a row that the list no longer has is dropped, and the table goes on with its frames.</summary>
        [Fact]
        public void ATableDropsARequestForARowThatHasNoCell()
        {
            Engine.Reset();
            var panel = new GameObject("panel");
            panel.AddComponent<UIPanel>();
            panel.AddComponent<UIScrollView>();
            var table = new GameObject("table");
            table.transform.parent = panel.transform;
            var view = table.AddComponent<UITableViewWrapper>();
            var rows = new Rows { Count = 3 };
            view.Listener = rows;
            view.RebuildFixed(0);
            Engine.Run(2);

            rows.Count = 2;
            view.RequestCellSetting(2);
            Engine.Run(2);
            Assert.Empty(Get<List<int>>(view, "requestCellSet"));
        }

        // ---- social drawer: the message tabs ----

        /// <summary>The social drawer with its list parts, and its tabs' message types as SetListParts gives them.</summary>
        static UIPartsSocialDrawerFootContents Drawer()
        {
            TestScene.StartMain();
            masterDataManager.Instance.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 1 } };
            var drawer = new GameObject("UIPartsSocialDrawerFootContents").AddComponent<UIPartsSocialDrawerFootContents>();
            Child<UITable>(drawer, "Table_MessageList");
            Child<UILabel>(drawer, "Label_EmptyMessage");
            Child<UIScrollView>(drawer, "scrollView");
            Child<UICompositeToggle>(drawer, "toggleTab");
            Set(drawer, "leftMessageType", uSocialMessageItem.MessageType.USER_BBS);
            Set(drawer, "centerMessageType", uSocialMessageItem.MessageType.BIT_YELL);
            Set(drawer, "rightMessageType", uSocialMessageItem.MessageType.BIT_RAIDBOSS_DEFEAT);
            return drawer;
        }

        /// <summary>The board tab with no messages shows its empty message.</summary>
        [Fact]
        public void TheSocialDrawersEmptyBoardShowsItsEmptyMessage()
        {
            var drawer = Drawer();
            Set(drawer, "_messageListUserBbs", new uSocialMessageList { messageList = new List<uSocialMessageItem>() });

            Call(drawer, "Onclick_MsgTab");
            Engine.Run(5);
            Assert.True(Get<UILabel>(drawer, "Label_EmptyMessage").gameObject.activeSelf);
        }

        /// <summary>The yell and raid tabs show their messages, not the empty message: another player's yell as a row with its data.</summary>
        [Fact]
        public void TheSocialDrawersYellAndRaidTabsShowTheirMessages()
        {
            var drawer = Drawer();
            var yell = new uSocialMessageItem { userId = 2, nickname = "Kai", type = uSocialMessageItem.MessageType.YELL, message = "1" };
            Set(drawer, "_messageListYell", new uSocialMessageList { messageList = new List<uSocialMessageItem> { yell } });
            Set(drawer, "_messageListRaidbossDefeat", new uSocialMessageList { messageList = new List<uSocialMessageItem> { new uSocialMessageItem { userId = 2 } } });
            var empty = Get<UILabel>(drawer, "Label_EmptyMessage");

            Call(drawer, "Onclick_YellTab");
            Engine.Run(5);
            Assert.False(empty.gameObject.activeSelf);
            Assert.Same(yell, Get<UITable>(drawer, "Table_MessageList").GetComponentInChildren<UIViewSocialItemSummary>().SocialItemData);

            Call(drawer, "Onclick_RaidTab");
            Engine.Run(5);
            Assert.False(empty.gameObject.activeSelf);
        }
    }
}
