using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>Faults mended in the talk's thumbnail, the tween cleaner and the ability scene's check: each test drives the part as its prefab or the editor would.</summary>
    public class TalkAndAnimationFaultTests
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members);
                if (f != null) return f;
            }
            throw new ArgumentException(name);
        }
        static void Set(object target, string name, object value) { Field(target.GetType(), name).SetValue(target, value); }
        static T Get<T>(object target, string name) { return (T)Field(target.GetType(), name).GetValue(target); }

        /// <summary>The method of a script that the editor's context menu runs by the item's name.</summary>
        static MethodInfo MenuItem(Type type, string item)
        {
            foreach (var m in type.GetMethods(Members))
                foreach (var a in m.GetCustomAttributesData())
                    if (a.AttributeType == typeof(ContextMenu) && (string)a.ConstructorArguments[0].Value == item) return m;
            return null;
        }

        /// <summary>A scene object with the tween cleaner keeps the tweens of its children when it loads; the editor's menu item removes them.</summary>
        [Fact]
        public void TheTweenCleanerRemovesTweensOnlyFromItsMenu()
        {
            Engine.Reset();
            var root = new GameObject("root");
            var child = new GameObject("child");
            child.transform.parent = root.transform;
            child.SetActive(false);
            child.AddComponent<AMTween>();
            var cleaner = root.AddComponent<AMTweenCleaner>();
            Engine.Run(2);
            Assert.Single(root.GetComponentsInChildren<AMTween>(true));

            MenuItem(typeof(AMTweenCleaner), "Delete All AMTween In Children").Invoke(cleaner, null);
            Assert.Empty(root.GetComponentsInChildren<AMTween>(true));
        }

        /// <summary>A talk thumbnail whose texture the inspector does not bind takes the texture on its object when it wakes, as the talk texture does.</summary>
        [Fact]
        public void ATalkThumbnailWithoutABoundTextureTakesItsOwn()
        {
            Engine.Reset();
            var part = new GameObject("UIPartsTalkThumbnail");
            part.SetActive(false);
            var thumbnail = part.AddComponent<UIPartsTalkThumbnail>();
            Set(thumbnail, "m_Canvas", part.AddComponent<UICanvasWidgetBase>());
            part.SetActive(true);

            var texture = Get<UITexture>(thumbnail, "m_Texture");
            Assert.NotNull(texture);
            Assert.Same(part.GetComponent<UITexture>(), texture);
        }

        /// <summary>The ability scene's camera check is a context menu item of its method, where Unity's attribute is valid.</summary>
        [Fact]
        public void TheAbilitySceneCameraCheckIsAMenuItemOfItsMethod()
        {
            var usage = (AttributeUsageAttribute)Attribute.GetCustomAttribute(typeof(ContextMenu), typeof(AttributeUsageAttribute));
            Assert.Equal(AttributeTargets.Method, usage.ValidOn);
            Assert.Equal("CheckAbilityCamera", MenuItem(typeof(CheckAbilityScene), "Check Ability Camera")?.Name);
        }
    }
}
