/*
 * A serializable settings holder: an int, a flag, an InstantiateType choice, a path prefix and two
 * object lists.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEditor;

[Serializable]
public class PropertyDrawerTest
{
	[SerializeField]
	private int test;
	
	[SerializeField]
	private bool on;
	
	[SerializeField]
	private InstantiateType instantiateType;

	[SerializeField]
	private string prefix;
	
	[SerializeField]
	private List<UnityEngine.Object> prefabList = new List<UnityEngine.Object>();
	[SerializeField]
	private List<GameObject> instanceList = new List<GameObject>();

	public enum InstantiateType
	{
		NoCachedInstantiate,	//	0x00 : キャッシュせず、毎回生成して返す
		DontInstantiate,		//	0x01 : 読み込みのみでインスタンシングしない
		KeepInstance,			//	0x02 : 読み込み、インスタンスを維持する
		InstantiateOnSpawn,		//	0x03 : スポーンごとにインスタンス生成する
		NoCached,				//	0x04 : キャッシュしない
	}	

	private string Prefix
	{
		get
		{
			// The first time the stored prefix lacks a trailing slash, this getter adds one and
			// writes the result back. For example, "Effects" becomes "Effects/", later reads
			// return it unchanged, and an empty prefix becomes "/".
			if( !prefix.EndsWith( "/" ) )
			{
				prefix = prefix + "/";
			}

			return prefix;
		}
	}
}
