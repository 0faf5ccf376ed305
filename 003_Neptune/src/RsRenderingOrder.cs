/*
 * Applies the serialized sorting order and render queue to this object's renderers whenever it is
 * enabled. The childrenRenderer property picks the renderers once and caches them, and OnEnable
 * then writes the values to them. Zero in either field leaves that setting as it is.
 */
using UnityEngine;

/// <summary>
/// RenderQueue 与 SortingOrder设置
/// </summary>
public class RsRenderingOrder : MonoBehaviour
{
    /// <summary>
    /// 渲染队列
    /// </summary>
    [SerializeField] private int renderQueue;
    /// <summary>
    /// 粒子效果SortingOrder
    /// </summary>
    [SerializeField] private int sortingOrder;

    private Renderer[] mChildrenRenderer;
    public Renderer[] childrenRenderer
    {
        get
        {
            if (mChildrenRenderer == null)
            {
                var anyParticle = false;
                // Only direct children are checked. A ParticleSystem on one of them selects every
                // renderer below, inactive ones included; otherwise only the first renderer found
                // is used.
                foreach (Transform trn in transform)
                {
                    if (trn.GetComponent<ParticleSystem>())
                    {
                        anyParticle = true;
                        break;
                    }
                }

                mChildrenRenderer = anyParticle ? gameObject.GetComponentsInChildren<Renderer>(true) :
                    new[] { gameObject.GetComponentInChildren<Renderer>() };
            }

            return mChildrenRenderer;
        }
    }

    private void OnEnable()
    {
        foreach (var r in childrenRenderer)
        {
            if (sortingOrder != 0)
            {
                r.sortingOrder = sortingOrder;
            }

            // Renderer.materials returns per-renderer material copies, so shared materials are
            // left unchanged.
            foreach (var m in r.materials)
            {
                if (renderQueue != 0)
                {
                    m.renderQueue = renderQueue;
                }
            }
        }
    }
}
