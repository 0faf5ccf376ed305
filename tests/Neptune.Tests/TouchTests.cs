using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Neptune.Tests
{
    /// <summary>The Player's touch commands (Player.Touches) on screens and a dialog that RsGUIManager shows.</summary>
    public class TouchTests
    {
        static T Child<T>(Component parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child.AddComponent<T>();
        }

        [Fact]
        public void CommandsTypeTapTheWidgetInFrontAndClickAHandler()
        {
            // A fresh program: no button pressed yet, and an earlier test's click does not block this one's buttons.
            UIButtonTween.lastButtonClicked = 0;
            typeof(UIButtonTween).GetField("GlobalLastClickedTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
            TestScene.StartMain(() =>
            {
                Resources.Load<GameObject>("UI/Screen/UIScreenA").AddComponent<UIScreen>();
                Child<UIButtonTween>(Resources.Load<GameObject>("UI/Screen/UIScreenB").AddComponent<UIScreen>(), "OkButton");
                var dialog = Resources.Load<GameObject>("UI/Dialog/UIDialogX").AddComponent<UIDialog>();
                Child<UIButtonTween>(dialog, "OkButton");
                Child<UIInput>(dialog, "Name");
            });
            RsGUIManager.ReqScreen("UIScreenA");
            TestScene.RunUntil(() => RsGUIManager.currentScreen2 != null && RsGUIManager.currentScreen2.name == "UIScreenA" && RsGUIManager.currentScreen2.isOnShowned);
            RsGUIManager.ReqScreen("UIScreenB");
            TestScene.RunUntil(() => RsGUIManager.currentScreen2.name == "UIScreenB" && RsGUIManager.currentScreen2.isOnShowned);
            var screen = RsGUIManager.currentScreen2;
            int result = -1;
            var dialog = RsGUIManager.ReqDialog("UIDialogX", true, r => result = r);
            TestScene.RunUntil(() => dialog.isShown);
            // What the prefabs wire: the buttons' click delegates, the input's submit.
            bool screenTapped = false;
            string submitted = null;
            EventDelegate.Add(screen.GetComponentInChildren<UIButtonTween>().CallbackOnClick, () => screenTapped = true);
            EventDelegate.Add(dialog.GetComponentInChildren<UIButtonTween>().CallbackOnClick, new EventDelegate(dialog, "OnClick_BackButton"));
            var input = dialog.GetComponentInChildren<UIInput>();
            EventDelegate.Add(input.onSubmit, () => submitted = input.value);

            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try { Player.Touches.Run(new StringReader("wait 20\ntap Nothing\ntype Name Ann Lee\ntap OkButton\nwait 20\n")); }
            finally { Console.SetOut(console); }
            Assert.Contains("[Player] > tap Nothing\n[Player]   nothing to press", printed.ToString().Replace("\r", ""));
            Assert.Equal("Ann Lee", submitted);
            // The dialog's button, in front of the screen's: pressed (its command value handed back) and clicked (closed).
            Assert.Equal((int)RsCommandValue.Values.OK, result);
            Assert.False(screenTapped);

            Player.Touches.Run(new StringReader("click UIScreen.OnClick_BackButton\nwait 60\n"));
            Assert.Equal("UIScreenA", RsGUIManager.currentScreen2.name);
        }
    }
}
