/*
 * Every frame, including in the editor, snaps this object's local position to the next multiple of
 * scrollSize at or above the origin's local position, scaled by the ratio of the origin's world
 * x-scale to this object's. Example: origin x 2.3, scrollSize.x 1 and equal scales give x 3.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScrollableObject : MonoBehaviour {
    public Transform origin; //この位置に合わせて並びます
    public Vector3 scrollSize = new Vector3();

    void Update()
    {
        UpdatePos();
    }

    public void UpdatePos()
    {
        if (origin == null)
        {
            return;
        }

        float oldScale = origin.transform.lossyScale.x / this.transform.lossyScale.x;
        float targetX = Mathf.CeilToInt(origin.localPosition.x / scrollSize.x) * scrollSize.x * oldScale;
        float targetY = Mathf.CeilToInt(origin.localPosition.y / scrollSize.y) * scrollSize.y * oldScale;
        float targetZ = Mathf.CeilToInt(origin.localPosition.z / scrollSize.z) * scrollSize.z * oldScale;

        this.transform.localPosition = new Vector3(targetX, targetY, targetZ);
    }
}
