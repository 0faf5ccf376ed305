/*
 * Debug dialog for the shared opening animator. Init activates it. OnClickParts closes the dialog,
 * unloads the opening and reloads the named scene in debug mode, starts it, destroys this object
 * and hides UIScreenTop if it exists. OnClickAgain reloads the current scene and closes.
 */
using System.Collections;
using UnityEngine;

public class UIDialogOpeningTest : UIDialog
{
  private AnimatorTakeOpening m_takeOpening;

  protected override IEnumerator Init()
  {
    this.m_takeOpening = RsSingleton<AnimatorManager>.Instance.m_takeOpening;
    this.m_takeOpening.gameObject.SetActive(true);
    yield break;
  }

  private void OnClickParts(string name)
  {
    LogHelper.Log((object) name);
    this.OnClick_BackButton();
    this.m_takeOpening.UnloadScene();
    this.m_takeOpening._IsSceneDebug = true;
    this.m_takeOpening._DBGSceneName = name;
    // On low-performance devices the "_Low" scene is used, so a name like "A" loads "A_Low".
    if (PerformanceManager.isLowPerformance)
      this.m_takeOpening._DBGSceneName += "_Low";
    this.m_takeOpening.LoadScene();
    this.m_takeOpening.StartScene();
    Object.Destroy((Object) this.gameObject);
    GameObject gameObject = GameObject.Find("UIScreenTop");
    if (!((Object) gameObject != (Object) null))
      return;
    gameObject.SetActive(false);
  }

  private void OnClickAgain()
  {
    this.m_takeOpening.UnloadScene();
    this.m_takeOpening.LoadScene();
    this.OnClick_BackButton();
  }
}
