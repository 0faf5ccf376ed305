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
    }
}
