/*
 * Keeps renderer sorting order in sync with the serialized orderInLayer. Setting OrderInLayer, in
 * Awake and on editor validation, writes the value to this object's renderers or, with
 * includeChildren, to every renderer beneath it, inactive ones included. The test context-menu
 * entry logs the current orders using the same selection.
 */
using UnityEngine;

internal class SortingLayerAttribute : PropertyAttribute {}

public class SortingLayer : MonoBehaviour {
	[SerializeField]
	private bool includeChildren;
	[SerializeField]
	private int orderInLayer = 0;

    private Renderer _renderer;
	void OnValidate(){
		OrderInLayer = orderInLayer;
	}

	public int OrderInLayer {
		get {
			return orderInLayer;
		}
		set {
			orderInLayer = value;
			if(includeChildren)
			{
				var renderers = GetComponentsInChildren<Renderer>(true);
				foreach(var renderer in renderers)
				{
					renderer.sortingOrder = orderInLayer;
				}
			}
			else
			{
				var renderers = GetComponents<Renderer>();
				foreach(var renderer in renderers)
				{
					renderer.sortingOrder = orderInLayer;
				}
			}

		}
	}

	void Awake()
	{
		OrderInLayer = orderInLayer;
	}

	[ContextMenu("test")]
	void test()
	{
		if(includeChildren)
		{
			var renderers = GetComponentsInChildren<Renderer>(true);
			foreach(var renderer in renderers)
			{
				LogHelper.Log(renderer.sortingOrder);
			}
		}
		else
		{
			var renderers = GetComponents<Renderer>();
			foreach(var renderer in renderers)
			{
				LogHelper.Log(renderer.sortingOrder);
			}
		}
	}

}
