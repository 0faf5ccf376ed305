/*
 * Sets this object's scale to the reciprocal of another transform's scale, so children keep their
 * size when that transform scales. Any axis at or below 0.01 in size collapses the whole scale to
 * zero. For example, (2, 0.5, 1) gives (0.5, 2, 1).
 */
using UnityEngine;

[DisallowMultipleComponent]
[ExecuteInEditMode]
public class UIUniformScale : MonoBehaviour {

	[Tooltip("スケーリング元のTransform.設定されたTransform.localScaleの逆数が、Transform.localScaleとして設定されます.")]
	public Transform trans;

	void Update () {
		if (trans && trans.hasChanged) {
			float x = (0.01f < Mathf.Abs(trans.localScale.x)) ? ( 1f / trans.localScale.x ) : 0f;
			float y = (0.01f < Mathf.Abs(trans.localScale.y)) ? ( 1f / trans.localScale.y )  : 0f;
			float z = (0.01f < Mathf.Abs(trans.localScale.z)) ? ( 1f / trans.localScale.z )  : 0f;

            if ( x == 0f || y == 0f || z == 0f)
            {
                transform.localScale = Vector3.zero;
            }
            else
            {
                transform.localScale = new Vector3(x, y, z);
            }
        }
        }
}
