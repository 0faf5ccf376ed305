/*
 * Loading-screen image row: an id, a maximum image count and a name prefix.
 */
using UnityEngine;
using System;

[Serializable]
//	ローディング画面用画像
public class LoadingImageData : response_BASE
{
	public int				loadingImageId;
	public int				imageCntMax;
	public string			prefixName;
}
