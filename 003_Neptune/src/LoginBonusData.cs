/*
 * Login bonus row: an id, a name, a NONE, NORMAL or SPECIAL type, and an open and close window
 * held as strings.
 */
using UnityEngine;
using System;

[Serializable]
public class LoginBonusData : response_BASE
{
	// リワードのタイプ
	public enum TYPE
	{
		NONE	= 0,
		NORMAL	= 1,
		SPECIAL	= 2
	};
	public int				LoginBonusId;
	public string			Name;
	public TYPE				Type;
	public string			OpenTime;
	public string			CloseTime;
}
