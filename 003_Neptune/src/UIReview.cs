/*
 * Shows a review prompt dialog after an event unless a server constant for that type is set to
 * anything but "0". The coroutine waits for the dialog to close, stores a flag for GACHA_SSR, and
 * invokes the callback whether or not the dialog was shown. GetRequestUnityConst builds the
 * request that fetches the constant.
 */
using System;
using System.Collections;

public class UIReview
{
	public enum DIALOG_TYPE
	{
		EXCALIBUR,
		GACHA_SSR
	}

	public static IEnumerator ReqDialog(DIALOG_TYPE type, Action callback = null, UIScreen currentScreen = null)
	{
		bool barrier = false;
		// If the constants or this type's entry are missing, the dialog is shown.
		if (masterDataManager.Instance.DataBaseUnityConst != null)
		{
			uDataBaseUnityConstData data = GetUnityConstData(type);
			if (data != null)
			{
				string unityValue = data.unityValue;
				if (!unityValue.Equals("0"))
				{
					barrier = true;
				}
			}
		}
		if (!barrier)
		{
			string messageKey = string.Empty;
			switch (type)
			{
			case DIALOG_TYPE.EXCALIBUR:
				messageKey = "DIALOG_REVIEW_EXCALIBUR_MESSAGE";
				break;
			default:
				messageKey = "DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE";
				break;
			}
			bool wait = true;
			// The dialog's close callback clears wait; the loop below yields one frame at a time
			// until then.
			Action<int> action = delegate
			{
				wait = false;
			};
			UIDialogReview dialog = RsGUIManager.ReqDialog<UIDialogReview>("Gacha/UIDialogReview", true, action, currentScreen);
			dialog.msg.text = masterDataManager.Instance.MessageForKey(messageKey);
			while (wait)
			{
				yield return null;
			}
			SaveLoval(type);
		}
		// Runs on both paths, including when the constant blocks the dialog.
		callback?.Invoke();
	}

	public static APIRequestDatabaseUnityConst GetRequestUnityConst(DIALOG_TYPE type)
	{
		APIRequestDatabaseUnityConst request = new APIRequestDatabaseUnityConst();
		switch (type)
		{
		case DIALOG_TYPE.EXCALIBUR:
			request.unityKey = "excaliburReviewBarrierAndroid";
			break;
		case DIALOG_TYPE.GACHA_SSR:
			request.unityKey = "gachaSsrReviewBarrierAndroid";
			break;
		}
		return request;
	}

	private static uDataBaseUnityConstData GetUnityConstData(DIALOG_TYPE type)
	{
		switch (type)
		{
		case DIALOG_TYPE.EXCALIBUR:
			return masterDataManager.Instance.DataBaseUnityConst.excaliburReviewBarrierAndroid;
		case DIALOG_TYPE.GACHA_SSR:
			return masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
		default:
			return null;
		}
	}

	private static void SaveLoval(DIALOG_TYPE type)
	{
		switch (type)
		{
		case DIALOG_TYPE.GACHA_SSR:
			// Only GACHA_SSR stores a flag; EXCALIBUR saves nothing.
			RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
			RsSingleton<SaveDataManager>.Instance.Save();
			break;
		case DIALOG_TYPE.EXCALIBUR:
			break;
		}
	}
}
