/*
 * Turns on the battle animator's debug flags. A part click closes and destroys this dialog, then
 * reloads and starts the battle scene named by the click, adding "_Low" on low-performance
 * devices. It also hides the UIScreenTop object if one exists.
 */
using UnityEngine;
using System.Collections;
using System.Runtime;

public class UIDialogHissatuTest : UIDialog
{
	private AnimatorTakeBattle battle;
		
	protected override IEnumerator Init()
	{
        battle = RsSingleton<AnimatorManager>.Instance.m_takeBattle;

		battle._IsDebug = true;
		battle._IsAvatarDebug =true;
		battle._IsAbilityDebug =true;
		battle.gameObject.SetActive(true);

		yield break;
	}
	
	void OnClickParts(string name)
	{
		LogHelper.Log (name);

		OnClick_BackButton();
		
		battle.InitKillerSkillTest();
		
		battle.UnloadScene();
		
		battle._DBGAbilitySceneName = name;
		if (PerformanceManager.isLowPerformance)
			battle._DBGAbilitySceneName += "_Low";
		
		battle.LoadScene();
		battle.StartScene();
		
		battle.SkipOffForSendMessage();
		
		Destroy(this.gameObject);

		GameObject obj = GameObject.Find ("UIScreenTop");
		if (obj != null) {
			obj.SetActive(false);
		}
	}
	
	void OnClickAgain()
	{
		// Reloads under whatever scene name is already set, then closes.
		battle.UnloadScene();
		battle.LoadScene();
		OnClick_BackButton();
	}
	
	void OnClickMain()
	{
		Application.LoadLevel("main");
	}
}
