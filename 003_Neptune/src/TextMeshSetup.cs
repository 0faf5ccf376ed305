/*
 * Holds a material and a font set in the inspector; its context-menu Execute command has an empty
 * body.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// テキストメッシュの設定を行う.
/// </summary>
public class TextMeshSetup : MonoBehaviour 
{
	[SerializeField]
	Material material;
	[SerializeField]
	TextMeshProFont sdf;

	[ContextMenu("Execute")]
	public void Execute()
	{
	}
}
