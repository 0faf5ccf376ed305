/*
 * Places a camera on an orbit around a pivot transform each LateUpdate: it sits dist units back
 * from the pivot along the direction given by the Euler angle, looks at it, and takes orthographic
 * size and field of view from size and view. Each setting has an immediate setter and a tweened
 * overload that runs an iTween ValueTo and receives every step through the immediate setter, named
 * by string. SetPreset writes fixed values at once, while the GetInit methods return per-preset
 * values from their own tables. ExecuteInEditMode makes the placement run in the editor too.
 */
using UnityEngine; 
 
[ExecuteInEditMode] 
public class RsOrbitCamera : MonoBehaviour
{
	private	Camera		cam;
	public	Camera		Cam
	{
			get 
			{
				// Fetched lazily and cached; a destroyed Camera compares equal to null and is
				// looked up again.
				if(this.cam == null)
				{
					this.cam = GetComponent<Camera>();
				}
				return cam;
			}
	}
   
    public enum Preset
    {
        None = 0,
        QuestOP,
        Quest,
        QuestBG,
        QuestDouble,
        Clear,
        BossEnd,
        ClearApperDoor,
    }
    
    /// <summary>
    /// Pivot the camera circles; when null LateUpdate does nothing, and the origin setters and
    /// SetPreset need it assigned.
    /// </summary>
    public Transform    origin;
    /// <summary>
    /// Euler angles in degrees applied around the pivot; a positive X raises the camera above it.
    /// </summary>
    public Vector3      angle = Vector3.zero;
    /// <summary>
    /// Distance from pivot to camera in world units.
    /// </summary>
    public float        dist = 20;
    /// <summary>
    /// Written to Camera.orthographicSize every frame, even for perspective cameras.
    /// </summary>
    public float        size = 1;
    /// <summary>
    /// Field of view in degrees, applied only when the camera is perspective.
    /// </summary>
    public float        view = 1;
    
    public void SetOriginPos(Vector3 _val)
    {
        origin.localPosition = _val;
    }
    public void SetOriginWorldPos(Vector3 _val)
    {
        origin.position = _val;
    }
    /// <summary>
    /// Tweens the origin from its current local or world position to _val over time seconds after
    /// delay; delay defaults to 0 and easeType to easeInQuad when omitted, and islocal chooses the
    /// coordinate space and callback.
    /// </summary>
    public void SetOriginPos(Vector3 _val, float time, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0f)] float delay, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iTween.EaseType.easeInQuad)] iTween.EaseType easeType, bool islocal = true)
    {
        string name = "OrbitCamera_SetOriginPos";
        // Stopping the tween of the same name first lets a new call replace a running one instead
        // of two tweens writing the same value.
        iTween.StopByName(gameObject, name);
        if (islocal == true)
            iTween.ValueTo(gameObject, iTween.Hash("name", name, "from", origin.localPosition, "to", _val, "time", time, "delay", delay, "easetype", easeType, "onupdate", "SetOriginPos"));
        else
            iTween.ValueTo(gameObject, iTween.Hash("name", name, "from", origin.position, "to", _val, "time", time, "delay", delay, "easetype", easeType, "onupdate", "SetOriginWorldPos"));

    }
    
    public void SetAngle(Vector3 _val)
    {
        angle = _val;
    }
    public void SetAngle(Vector3 _val, float time, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0f)] float delay, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iTween.EaseType.easeInQuad)] iTween.EaseType easeType)
    {
        string name = "OrbitCamera_SetAngle";
        iTween.StopByName(gameObject, name);
        // The onupdate name must match the immediate setter, since iTween calls it by name with
        // each interpolated value; renaming SetAngle breaks the tween.
        iTween.ValueTo(gameObject, iTween.Hash("name", name, "from", angle, "to", _val, "time", time, "delay", delay, "easetype", easeType, "onupdate", "SetAngle"));

    }
    
    public void SetDist(float _val)
    {
        dist = _val;
    }
    public void SetDist(float _val, float time, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0f)] float delay, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iTween.EaseType.easeInQuad)] iTween.EaseType easeType)
    {
        string name = "OrbitCamera_SetDist";
        iTween.StopByName(gameObject, name);
        iTween.ValueTo(gameObject, iTween.Hash("name", name, "from", dist, "to", _val, "time", time, "delay", delay, "easetype", easeType, "onupdate", "SetDist"));

    }
    
    public void SetSize(float _val)
    {
        size = _val;
    }
    public void SetSize(float _val, float time, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0f)] float delay, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iTween.EaseType.easeInQuad)] iTween.EaseType easeType)
    {
        string name = "OrbitCamera_SetSize";
        iTween.StopByName(gameObject, name);
        iTween.ValueTo(gameObject, iTween.Hash("name", name, "from", size, "to", _val, "time", time, "delay", delay, "easetype", easeType, "onupdate", "SetSize"));

    }
    
    public void SetView(float _val)
    {
        view = _val;
    }
    public void SetView(float _val, float time, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(0.0f)] float delay, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue(iTween.EaseType.easeInQuad)] iTween.EaseType easeType)
    {
        string name = "OrbitCamera_SetView";
        iTween.StopByName(gameObject, name);
        iTween.ValueTo(gameObject, iTween.Hash("name", name, "from", view, "to", _val, "time", time, "delay", delay, "easetype", easeType, "onupdate", "SetView"));

    }
    
    
    /// <summary>
    /// Rebuilt by SetTRS every frame, so its earlier contents never matter.
    /// </summary>
    Matrix4x4 m = new Matrix4x4();
    
    void LateUpdate()
    {
        if (origin == null)
            return;

        // With angle (36, 0, 0) and dist 28, Vector3.back * 28 rotated 36 degrees about X becomes
        // about (0, 16.5, -22.7), so the camera sits 16.5 above and 22.7 behind the pivot before
        // LookAt turns it toward it.
        m.SetTRS(origin.position, Quaternion.Euler(angle), Vector3.one);
        
        transform.position = m.MultiplyPoint3x4(Vector3.back * dist);

        // LookAt uses the world up axis, so the camera's roll comes from that, not from angle.
        transform.LookAt(origin);

        Cam.orthographicSize = size;

        // Checked on the component directly; orthographic cameras keep their field of view.
        if(!GetComponent<Camera>().orthographic)
        {
            Cam.fieldOfView = view;
        }
    }
    
    public void SetPreset(Preset p)
    {
        // Every preset sets angle (36, 0, 0), size 7.5, a perspective camera with clip planes 0.01
        // to 1000, and view 90 except QuestDouble's 100; they differ in dist and origin, which
        // only BossEnd moves, to x 5.1. Values apply at once without tweening and show on the next
        // LateUpdate; None changes nothing.
        switch (p)
        {
            case Preset.QuestOP:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(0, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 90;
                dist = 5;
                break;
            case Preset.Quest:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(0, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 90;
                dist = 28;
                break;
            case Preset.QuestBG:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(0, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 90;
                dist = 28;
                break;
            case Preset.QuestDouble:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(0, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 100;
                dist = 28;
                break;
            case Preset.Clear:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(0, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 90;
                dist = 7;
                break;
            case Preset.ClearApperDoor:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(0, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 90;
                dist = 16;
                break;

            case Preset.BossEnd:
                angle = new Vector3(36f, 0, 0);
                size = 7.5f;
                origin.localPosition = new Vector3(5.1f, 0, 0);
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().farClipPlane = 1000f;
                GetComponent<Camera>().nearClipPlane = 0.01f;
                view = 90;
                dist = 16;
                break;
        }
    }
    /// <summary>
    /// Returns the view SetPreset applies for each preset, and 0 for None.
    /// </summary>
    public float GetInitViewFromPreset(Preset _pre)
    {
        float ret = 0.0f;

        switch (_pre)
        {
            case Preset.QuestOP:
            ret = 90;
                break;
            case Preset.Quest:
            ret = 90;
                break;
            case Preset.QuestBG:
            ret = 90;
                break;
            case Preset.QuestDouble:
            ret = 100;
                break;
            case Preset.Clear:
            ret = 90;
                break;
            case Preset.ClearApperDoor:
            ret = 90;
                break;
            case Preset.BossEnd:
            ret = 90;
                break;
        }

        return ret;
    }
    /// <summary>
    /// This table stands apart from SetPreset: QuestOP gives 3 where SetPreset uses 5,
    /// ClearApperDoor 9 against 16 and BossEnd 22 against 16, so editing one does not change the
    /// other. None gives 0.
    /// </summary>
    public float GetInitDistanceFromPreset(Preset _pre)
    {
        float ret = 0.0f;


        switch (_pre)
        {
            case Preset.QuestOP:
            ret = 3;
                break;
            case Preset.Quest:
            ret = 28;
                break;
            case Preset.QuestBG:
            ret = 28;
                break;
            case Preset.QuestDouble:
            ret = 28;
                break;
            case Preset.Clear:
            ret = 7;
                break;
            case Preset.ClearApperDoor:
            ret = 9;
                break;
            case Preset.BossEnd:
                ret = 22;
                break;
        }

        return ret;
    }
    /// <summary>
    /// Every listed preset returns (36, 0, 0); None returns Vector3.zero.
    /// </summary>
    public Vector3 GetInitAngleFromPreset(Preset _pre)
    {
        Vector3 ret = Vector3.zero;

        switch (_pre)
        {
            case Preset.QuestOP:
                ret = new Vector3(36f, 0, 0);
                break;
            case Preset.Quest:
                ret = new Vector3(36f, 0, 0);
                break;
            case Preset.QuestBG:
                ret = new Vector3(36f, 0, 0);
                break;
            case Preset.QuestDouble:
                ret = new Vector3(36f, 0, 0);
                break;
            case Preset.Clear:
                ret = new Vector3(36f, 0, 0);
                break;
            case Preset.ClearApperDoor:
                ret = new Vector3(36f, 0, 0);
                break;
            case Preset.BossEnd:
                ret = new Vector3(36f, 0, 0);
                break;
        }

        return ret;
    }
}
