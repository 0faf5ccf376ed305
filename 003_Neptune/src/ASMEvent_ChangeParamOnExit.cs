/*
 * On leaving an Animator state, finds the controller parameter named by TargetParamName and sets
 * it from the ToValue string, parsed according to that parameter's type.
 */
using UnityEngine;

/// <summary>
/// Animatorの状態変更で、指定されたパラメータを対象の値に変更する
/// </summary>
public class ASMEvent_ChangeParamOnExit : StateMachineBehaviour
{
	[SerializeField]
	string TargetParamName;

	[SerializeField]
	string ToValue;

	/// <summary>
	/// 状態を抜けた時に呼ばれる.
	/// </summary>
	/// <param name="animator">アニメーター.</param>
	/// <param name="stateInfo">状態情報.</param>
	/// <param name="layerIndex">レイヤーインデックス.</param>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// A null name skips everything; a name that matches no parameter also leaves the Animator
		// untouched.
		if(TargetParamName != null)
		{
			AnimatorControllerParameter specifyParam = null;

			// 指定されているパラメータが何なのかチェックする
			foreach(var param in animator.parameters)
			{
				// Names are compared exactly, and the first match wins.
				if (param.name == TargetParamName)
				{
					specifyParam = param;
					break;
				}
			}

			// 指定パラメータが見つからなかった
			if (specifyParam == null)
			{
				return;
			}

			// 見つかったパラメータに応じて値を変更させる
			switch (specifyParam.type)
			{
				case AnimatorControllerParameterType.Bool:		// ブール
					{
						bool newValue	= false;

						// If ToValue is null or fails to parse, the parameter keeps its value;
						// bool.TryParse accepts "true" or "false" in any letter case.
						if ((ToValue != null) && bool.TryParse(ToValue, out newValue))
						{
							animator.SetBool(TargetParamName, newValue);
						}
					}
					break;

				case AnimatorControllerParameterType.Float:		// 浮動小数点型
					{
						float newValue	= 0.0f;

						// float.TryParse uses the current culture, so "1.5" can fail to parse
						// where the decimal separator is a comma.
						if ((ToValue != null) && float.TryParse(ToValue, out newValue))
						{
							animator.SetFloat(TargetParamName, newValue);
						}
					}
					break;

				case AnimatorControllerParameterType.Int:		// int
					{
						int newValue	= 0;

						if ((ToValue != null) && int.TryParse(ToValue, out newValue))
						{
							animator.SetInteger(TargetParamName, newValue);
						}
					}
					break;

				// Triggers ignore ToValue entirely and are always fired.
				case AnimatorControllerParameterType.Trigger:	// トリガー
					{
						animator.SetTrigger(TargetParamName);
					}
					break;
			}
		}
	}
}
