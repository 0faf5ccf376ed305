/*
 * Computes where a box of a configured size lands on screen. The box is centred on this object's
 * world position and scaled by its parent's world scale, or by the camera's when there is no
 * parent. rect maps the box corners into world space and caches the result until the position, the
 * scale or the camera aspect changes. rectScreen projects those corners to pixels through the
 * camera, and rectScreenForNeptune flips the vertical axis so the origin is at the top. With
 * stretching enabled, VerticalSpace adds extra height when the screen is narrower than 2:3.
 */
using UnityEngine;

#region define
[System.Serializable]
public class ScreenRect : MonoBehaviour
{	
    const float IPHONE4_WIDTH =	    640;   //iPhoneの解像度
	const float IPHONE4_HEIGHT =	960;   //iPhoneの解像度
	
    [SerializeField]
    private Camera cam;

	[SerializeField]
    private Vector2 _size;

	[SerializeField]
    private bool _enableStretch;
	
	private Rect _rectScreenForNeptune;
	
	private float verticalSpace;
	
	/// <summary>
	/// Last seen camera width/height ratio; it starts at 2/3, so VerticalSpace keeps its default 0
	/// until a different aspect is seen.
	/// </summary>
	private float ratio		= 2f / 3f;
	private Vector3 _oldPosition = new Vector3();
	private Vector3 _oldScale = new Vector3();
	private Rect _rect = new Rect();

	public Rect rectScreenForNeptune
	{
		get
		{
			Rect rectScreen = this.rectScreen;
			
			// Example: with pixelHeight 960 and a screen rect from y 100 to 300, the result has y
			// 660 and height 200, measured down from the top edge.
			_rectScreenForNeptune.x = rectScreen.xMin;
			_rectScreenForNeptune.width = rectScreen.xMax - rectScreen.xMin;
			
			// 2度左下から原点の無い座標に変更
			_rectScreenForNeptune.y = Cam.pixelHeight - rectScreen.yMax;
			_rectScreenForNeptune.height = rectScreen.yMax - rectScreen.yMin;
			
			return (_rectScreenForNeptune);
		}
	}
	
	public float VerticalSpace
	{
		get
		{
		
			if (ratio != (float)Cam.pixelWidth / (float)Cam.pixelHeight)
			{
				ratio = (float)Cam.pixelWidth / (float)Cam.pixelHeight;
				float baseRatio = 2f / 3f;
				float heightRate = baseRatio / ratio;
				// heightRate above 1 means the screen is narrower than 2:3, and the extra height
				// is measured in units where the width is 640. Example: a 640x1136 camera gives
				// ratio 0.563, height 1136 and a space of 176, while a 768x1024 camera gives
				// heightRate 0.89 and a space of 0.
				if (1f < heightRate)
				{
					float height = Cam.pixelHeight * (IPHONE4_WIDTH / Cam.pixelWidth);
					verticalSpace = height - IPHONE4_HEIGHT;
				}
				else
				{
					verticalSpace = 0f;
				}
			}

			return verticalSpace;
		}
	}

    private Camera Cam
    {
        get
        {
            if (cam == null)
            {
                // Falls back to any camera in the scene when none is found on this object or its
                // parents; the found camera is kept in the serialized field for later calls.
                cam = GetComponentInParent<Camera>();
            }
            
            if (cam == null)
            {
                cam = FindObjectOfType<Camera>();
            }
            return cam;
        }
    }

	/// <summary>
	/// 実空間でのサイズ
	/// </summary>
	private Vector3 lossyScale
	{
		get
		{
			if (transform.parent != null)
			{
				return transform.parent.transform.lossyScale;
			}
			else
			{
				// @att parentが存在しなくても、lossyScaleで取得する
				return Cam.transform.lossyScale;
			}
		}
	}
	
	protected Rect rect
	{
		get
		{

			if(Vector3.Distance(_oldPosition, transform.position) > 0
                || Vector3.Distance(_oldScale, lossyScale) > 0
                || ratio != (float)Cam.pixelWidth / (float)Cam.pixelHeight
			) {
				
				_oldPosition = transform.position;
				_oldScale = lossyScale;
				
				Matrix4x4 localToWorldMatrix = new Matrix4x4();
				// No rotation is applied, so the box stays axis-aligned. Example: position (0,0),
				// scale 0.01 and size 640x960 give x from -3.2 to 3.2 and y from -4.8 to 4.8; a
				// vertical space of 176 widens y to ±5.68.
				localToWorldMatrix.SetTRS(_oldPosition, Quaternion.identity, _oldScale);
				Vector2 sizeStretch;
				
				if (_enableStretch)
				{
					sizeStretch = new Vector2(0, VerticalSpace) + _size;
				}
				else
				{
					sizeStretch = _size;
				}
				
				Vector3 posDownRight = localToWorldMatrix.MultiplyPoint3x4(sizeStretch / 2f);
				Vector3 posUpLeft = localToWorldMatrix.MultiplyPoint3x4(-sizeStretch / 2f);
				
				_rect.xMin = posUpLeft.x;
				_rect.xMax = posDownRight.x;
				
				_rect.yMin = posUpLeft.y;
				_rect.yMax = posDownRight.y;
	
			}
			
			return _rect;
		}
	} // rect
	
	protected Rect rectScreen
	{
		get
		{
			return new Rect()
			{
				min = WorldToScreenPoint(Cam, rect.min),
	    	    max = WorldToScreenPoint(Cam, rect.max)
			};
		}
	} // rectScreen

    /// <summary>
    /// ScreenRectで使用
    /// </summary>
    /// <param name="_cam">ワールド位置をスクリーン位置に変換するのに使用するカメラ</param>
    /// <param name="_posVec2">場所</param>
    /// <returns>スクリーン位置</returns>
    private Vector2 WorldToScreenPoint(Camera _cam, Vector2 _posVec2)
    {
        Vector3 _tpnpvec3 = new Vector3(_posVec2.x, _posVec2.y, 0f);
        // z is set to 0, so the corners are projected from the z=0 plane and the screen depth is
        // discarded.
        _tpnpvec3 = _cam.WorldToScreenPoint(_tpnpvec3);
        _posVec2.Set(_tpnpvec3.x, _tpnpvec3.y);
        return _posVec2;
    }

}
#endregion
