// Part of the Unity player stand-in: so that a run can be followed, it prints each screen and dialog as it
// opens, read from RsGUIManager (the latest screen, and the dialogs and alerts in each screen's chain), and the
// active dialogs under the UI camera that are in none.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    sealed class GuiLog : MonoBehaviour
    {
        readonly HashSet<UIBase> printed = new HashSet<UIBase>();

        void LateUpdate()
        {
            var screen = RsGUIManager.LatestScreen;
            if (screen != null && printed.Add(screen)) Console.WriteLine("[Player] screen " + screen.name);
            foreach (var shown in RsGUIManager.ScreenList)
                if (shown != null)
                    foreach (var dialog in shown.nodes<UIDialog>(true))
                        if (printed.Add(dialog)) Console.WriteLine("[Player] dialog " + dialog.name);
            // An independent dialog (the mole game while art downloads) is in no screen's chain, nor a dialog of its own: they sit
            // under the UI camera.
            var camera = RsGUIManager.uiCamera;
            for (int i = 0; camera != null && i < camera.transform.childCount; i++)
            {
                var dialog = camera.transform.GetChild(i).GetComponent<UIDialog>();
                if (dialog != null && dialog.gameObject.activeInHierarchy && printed.Add(dialog)) Console.WriteLine("[Player] dialog " + dialog.name);
            }
            foreach (var shown in RsGUIManager.ScreenList)
                if (shown != null)
                    foreach (var alert in shown.nodes<UIAlert>(true))
                        if (printed.Add(alert)) Console.WriteLine("[Player] alert " + alert.name);
            printed.RemoveWhere(ui => ui == null);
        }
    }
}
