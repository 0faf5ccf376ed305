using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the marquee, the table views, the user summaries and the particle asset: each test drives the part as its prefab and callers would.</summary>
    public class ListAndViewFaultTests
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

        /// <summary>A component on a child of its own, set on the part's serialized field, as the prefab holds it.</summary>
        static C Child<C>(Component part, string field) where C : Component
        {
            var child = new GameObject(field);
            child.transform.parent = part.transform;
            var c = child.AddComponent<C>();
            Set(part, field, c);
            return c;
        }

        // ---- marquee: a pass without looping ----

        /// <summary>A marquee without looping that has run its one pass plays again when asked.</summary>
        [Fact]
        public void AMarqueeWithoutLoopingPlaysAgainAfterItsPass()
        {
            Engine.Reset();
            var marquee = new GameObject("UIPartsMarquee").AddComponent<UIPartsMarquee>();
            var label = Child<UILabel>(marquee, "textLabel");
            marquee.Param = new MarqueeParameter();
            marquee.Param.TextList.Add("news");
            marquee.PlayMaquee();
            Engine.Run(120);
            Assert.False(marquee.IsScroll);

            marquee.Param.TextList[0] = "more news";
            marquee.PlayMaquee();
            Engine.Run(2);
            Assert.Equal("more news", label.text);
        }

        /// <summary>A looping marquee given no texts yet ends its play, where it spun without yielding a frame.</summary>
        [Fact]
        public void ALoopingMarqueeWithNoTextsEndsItsPlay()
        {
            Engine.Reset();
            var marquee = new GameObject("UIPartsMarquee").AddComponent<UIPartsMarquee>();
            Child<UILabel>(marquee, "textLabel");
            marquee.Param = new MarqueeParameter();
            marquee.IsLoop = true;
            // On a thread of its own, so a play that never yields fails the test instead of hanging it.
            var played = System.Threading.Tasks.Task.Run(() => { marquee.PlayMaquee(); Engine.Run(2); });
            Assert.True(played.Wait(10000));
            Assert.False(marquee.IsScroll);
        }

        // ---- table views: terminators and the reaction widget ----

        /// <summary>A list's rows, each a widget 100 high, as many as Count; a removed row is destroyed.</summary>
        class Rows : UITableViewListener
        {
            public int Count;
            public int NumberOfCell() { return Count; }
            public GameObject CellForRowAtIndexPath(int index)
            {
                var row = new GameObject("row" + index);
                row.AddComponent<UIWidget>().height = 100;
                return row;
            }
            public void CellRemove(int index, GameObject obj) { UnityEngine.Object.Destroy(obj); }
        }

        /// <summary>A table in its scroll panel, as a list's prefab holds it, built with its rows.</summary>
        static UITableViewWrapper Table(Rows rows)
        {
            var panel = new GameObject("panel");
            panel.AddComponent<UIPanel>();
            panel.AddComponent<UIScrollView>();
            var table = new GameObject("table");
            table.transform.parent = panel.transform;
            var view = table.AddComponent<UITableViewWrapper>();
            view.Listener = rows;
            return view;
        }

        /// <summary>Rows added at the bottom of a shown list with a header and a footer: one header above the first row, one footer below the last.</summary>
        [Fact]
        public void ATableThatGrowsKeepsOneHeaderAndItsFooterBelowTheLastRow()
        {
            Engine.Reset();
            var rows = new Rows { Count = 3 };
            var table = Table(rows);
            table.HeaderTerminator = new GameObject("header");
            table.HeaderTerminator.AddComponent<UIWidget>().height = 20;
            table.BottomTerminator = new GameObject("footer");
            table.BottomTerminator.AddComponent<UIWidget>().height = 20;
            table.RebuildFixed(0);
            Engine.Run(2);

            rows.Count = 5;
            Engine.Run(3);
            var names = new List<string>();
            foreach (Transform child in table.GetChildList()) names.Add(child.name);
            Assert.Equal(new[] { "header(Clone)", "row0", "row1", "row2", "row3", "row4", "footer(Clone)" }, names);
        }

        /// <summary>A list that has rows, built again in place: its reaction widget stays shown.</summary>
        [Fact]
        public void ATableBuiltAgainKeepsItsReactionWidgetShown()
        {
            Engine.Reset();
            var table = Table(new Rows { Count = 3 });
            var reaction = new GameObject("ReactionWidget").AddComponent<UIWidget>();
            Set(table, "ReactionWidget", reaction);
            table.RebuildFixed(0);
            Assert.True(reaction.gameObject.activeSelf);
            table.RebuildFixed(0);
            Assert.True(reaction.gameObject.activeSelf);
        }

        // ---- user summary: medals ----

        /// <summary>A player who owns black medals (item 72) sees their count beside the gold and platinum medals.</summary>
        [Fact]
        public void TheUserSummaryShowsTheBlackMedalsOwned()
        {
            TestScene.StartMain();
            var m = masterDataManager.Instance;
            m.UserStatus = new uUserStatus { playerInfo = new uUserStatusData { userId = 1 } };
            m.UserItemList = new uUserItemList { userItemList = new List<uUserItemListData> {
                new uUserItemListData { userItemId = 1, itemId = 67, itemLife = 30 },
                new uUserItemListData { userItemId = 2, itemId = 69, itemLife = 5 },
                new uUserItemListData { userItemId = 3, itemId = 72, itemLife = 7 } } };
            var summary = new GameObject("UIViewUserSummary").AddComponent<UIViewUserSummary>();
            var gold = Child<UILabel>(summary, "labelGoldMedalNum");
            var black = Child<UILabel>(summary, "labelBlackMedalNum");
            Engine.Run(2);
            Assert.Equal("30", gold.text);
            Assert.Equal("7", black.text);
        }

        // ---- particle asset: the renderer hidden until loaded ----

        /// <summary>A particle whose prefab names no material to load is shown once its load is over, as its enable flag says.</summary>
        [Fact]
        public void AParticleWithNoMaterialToLoadIsShownOnceLoaded()
        {
            Engine.Reset();
            var go = new GameObject("particle");
            go.AddComponent<ParticleSystem>();
            var asset = go.AddComponent<RsParticleAsset>();
            Engine.Run(2);
            Assert.True(asset.IsLoaded);
            Assert.True(go.GetComponent<Renderer>().enabled);
        }
    }
}
