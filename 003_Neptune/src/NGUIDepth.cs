using UnityEngine;

/// <summary>
/// A widget for something NGUI does not draw itself (a Spine mesh, particles, TextMeshPro): before
/// the object renders, its renderers are put on the sorting order and render queue of the NGUI draw
/// call that holds the widget's depth, so it shows between the widgets around it.
/// </summary>
public class NGUIDepth : UIWidget
{
	/// <summary>
	/// シェーダーのアルファ値
	/// </summary>
	public static readonly int AlphaId = Shader.PropertyToID("_Alpha");

	/// <summary>
	/// The renderer on this object.
	/// </summary>
	public Renderer MainRenderer
	{
		get { return GetComponent<Renderer>(); }
	}

	/// <summary>
	/// The renderers on this object and its children.
	/// </summary>
	public Renderer[] Renderers
	{
		get { return GetComponentsInChildren<Renderer>(true); }
	}

	/// <summary>
	/// Unity:起動処理; starts the widget's own initialisation.
	/// </summary>
	protected virtual void Awake()
	{
		OnInit();
	}

	/// <summary>
	/// ウィジットの初期化
	/// </summary>
	protected virtual void OnInit()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	protected virtual void OnWillRenderObject()
	{
		if (!drawCall)
		{
			return;
		}
		foreach (Renderer r in Renderers)
		{
			r.sortingOrder = drawCall.sortingOrder;
			foreach (Material mat in r.materials)
			{
				mat.renderQueue = drawCall.renderQueue;
			}
		}
	}
}
