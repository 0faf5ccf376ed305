/*
 * Row naming an egg and linking it by JobAvatarId to an avatar row.
 */
using UnityEngine;
using System;

[Serializable]
public class MetalRushEggData : response_BASE
{
	public int				EggId;				//! 卵固有ID
	public string			Eggname;			//! 卵名称
	public int				JobAvatarId;		//! 卵ID:アバターテーブルのID。
}
