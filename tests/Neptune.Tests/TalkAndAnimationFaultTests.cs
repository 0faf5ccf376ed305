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
