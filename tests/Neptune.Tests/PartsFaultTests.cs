using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the UI parts (UIParts*): each test drives the part as its prefab and callers would.</summary>
    public class PartsFaultTests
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

        // ---- item icon block: use and owned counts ----

        /// <summary>"Use N / Owned M": with isUseLabel the use count goes to its own label and the owned count stays.</summary>
        [Fact]
        public void ItemIconBlockShowsTheUseCountBesideTheOwnedCount()
        {
            Engine.Reset();
            var block = new GameObject("UIPartsItemIconBlockSummary").AddComponent<UIPartsItemIconBlockSummary>();
            var owned = Child<UILabel>(block, "labelOwnedNumView");
            var use = Child<UILabel>(block, "labelUseNumView");
            block.isUseLabel = true;
            block.OwnedNum = 5;
            block.UseItemNum = 2;
            Assert.Equal("所持 5", owned.text);
            Assert.Equal("使用 2", use.text);
            block.UseItemNum = 7;
            Assert.Equal("所持 [ffff00]5", owned.text);
            Assert.Equal("使用 [ffff00]7", use.text);
        }
        // ---- material deck bulk edit: equipped marks ----

        /// <summary>A bulk-edit row shows the "already in a deck" mark its row context carries, as the single edit rows do.</summary>
        [Fact]
        public void MaterialBulkEditRowShowsTheEquippedMark()
        {
            Engine.Reset();
            var bulk = new GameObject("UIPartsMaterialDeckEditBulk").AddComponent<UIPartsMaterialDeckEditBulk>();
            var table = Child<UITableViewWrapper>(bulk, "TableView");
            var item = new GameObject("UIPartsMaterialListItem").AddComponent<UIPartsMaterialListItem>();
            var equip = Child<UICompositeToggle>(item, "toggleEquip");
            equip.mToggleList.Add(new UICompositeToggle.ToggleData());
            equip.mToggleList.Add(new UICompositeToggle.ToggleData());
            Child<UICompositeToggle>(item, "toggleSelectedStatus");
            Child<UILabel>(item, "labelSelectedCnt");
            Child<UIViewMaterialSummary>(item, "viewMaterialSummary");
            item.itemButton = new GameObject("itemButton").AddComponent<UIButtonTween>();
            table.AddObjToPool(item.gameObject);

            var cntxType = typeof(UIPartsMaterialDeckEditBulk).GetNestedType("ItemBootCntx", BindingFlags.NonPublic);
            var cntx = Activator.CreateInstance(cntxType, true);
            cntxType.GetField("iconEquippedOnly").SetValue(cntx, true);
            var rows = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(cntxType));
            rows.Add(cntx);
            Set(bulk, "ListForTableView", rows);

            Assert.Same(item.gameObject, bulk.CellForRowAtIndexPath(0));
            Assert.True(equip.booleanValue);
        }
    }
}
