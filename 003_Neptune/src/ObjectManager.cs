/*
 * Gives static access to scene objects, cameras and resource pools through the singleton. Each
 * property looks up its object by name or hierarchy path on first use and caches it on the
 * instance. Shake depends on BgCam, and field and front-effect spawns bind to the cameras. Start
 * builds the four pools, so the Create methods rely on Start having run. GetScreenPos projects
 * world positions through the front camera and logs the result.
 */
using UnityEngine;

public class ObjectManager : RsSingleton<ObjectManager>
{
	[SerializeField]
	public GameObject objectRoot;

	[SerializeField]
	public GameObject animatorRoot;
	
	[SerializeField]
	public GameObject animatorActor;
	
	RsOrbitCamera cam;
	RsOrbitCamera bg_cam;
	ShakebleObject shake;
	
	Transform objectParent;
	
	public static RsOrbitCamera Cam{
		get{
			if(Instance.cam == null){
				// GameObject.Find returns null when the path is missing, so GetComponent then
				// throws. Unity's == treats a destroyed object as null, so a destroyed camera is
				// looked up again on the next access.
				Instance.cam = GameObject.Find("ObjectRoot/ObjectCameraRoot/ObjectCamera").GetComponent<RsOrbitCamera>();
			}
			return Instance.cam;
		}
	}
	public static RsOrbitCamera BgCam{
		get{
			if(Instance.bg_cam == null){
				Instance.bg_cam = GameObject.Find("ObjectRoot/ObjectCameraRoot/BackObjectCamera").GetComponent<RsOrbitCamera>();
			}
			return Instance.bg_cam;
		}
	}
	public static ShakebleObject Shake{
		get{
			if(Instance.shake == null){
				// The shake component sits on the back camera's origin, which is also the origin
				// given to spawned fields.
				Instance.shake = BgCam.origin.GetComponent<ShakebleObject>();
			}
			return Instance.shake;
		}
	}
	
	public static GameObject ObjectRoot{
		get{
			if(Instance.objectRoot == null){
				Instance.objectRoot = GameObject.Find("ObjectRoot");
			}
			return Instance.objectRoot;
		}
	}
	
	public static GameObject AnimatorRoot{
		get{
			if(Instance.animatorRoot == null){
				Instance.animatorRoot = GameObject.Find("AnimatorRoot");
			}
			return Instance.animatorRoot;
		}
	}

	
	
	public static GameObject AnimatorActor{
		get{
			if(Instance.animatorActor == null){
				Instance.animatorActor = GameObject.Find("AnimatorActor");
			}
			return Instance.animatorActor;
		}
	}
	
	public static Transform ObjectParent{
		get{
			if(Instance.objectParent == null){
				Instance.objectParent = GameObject.Find("ObjectRoot/ObjectParent").transform;
			}
			return Instance.objectParent;
		}
	}
	
	public static void SetOrbitCameraPreset( RsOrbitCamera.Preset _preset ){
		// Quest pairs with QuestBG on the back camera. Every other preset is applied to both
		// cameras unchanged.
		if( _preset == RsOrbitCamera.Preset.Quest ){
			Cam.SetPreset(_preset);
			BgCam.SetPreset(RsOrbitCamera.Preset.QuestBG);
		}
		else{
			Cam.SetPreset(_preset);
			BgCam.SetPreset(_preset);
		}
	}
	
	/// <summary>
	/// Start replaces whatever is serialized here with a new pool, and the same holds for the other
	/// three pools.
	/// </summary>
	[SerializeField]
	private RsObjectPool characterPool;
	public static GameObject CreateQuestObject(string _id,GameObject _parent){
		GameObject go = Instance.characterPool.Spawn( _id, _parent ) as GameObject;
		return go;
	}
	
	[SerializeField]
	private RsObjectPool fieldPool;
	public static ScrollableObject CreateField(string _id,GameObject _parent){
		ScrollableObject go = Instance.fieldPool.Spawn<ScrollableObject>( _id, _parent );
		// Fields follow the back camera's origin.
		go.origin = BgCam.origin;
		return go;
	}

	[SerializeField]
	private RsObjectPool effectPool;
	public static GameObject CreateEffect(string _id,GameObject parent){
		var go = Instance.effectPool.Spawn( _id, parent ) as GameObject;
		return go;
	}
	public static GameObject CreateFrontEffect(string _id, GameObject parent)
	{
		var go = Instance.effectPool.Spawn<RsRelativeRotation>( _id, parent );
		// Front effects take the front camera as their reference.
		go.origin = Cam.GetComponent<Camera>();
		return go.gameObject;
	}
	public static GameObject CreateBackEffect(string _id,GameObject parent){
		var go = Instance.effectPool.Spawn( _id, parent ) as GameObject;
		return go;
	}

	[SerializeField]
	private RsObjectPool fieldBGPool;
	public static Texture CreateFieldBGImage(string _id){
		var go = Instance.fieldBGPool.SpawnAs<Texture>( _id );
		return go;
	}


	void Start(){
		characterPool = new RsObjectPool(RsObjectPool.InstantiateType.NoCachedInstantiate,"Character");
		fieldPool = new RsObjectPool(RsObjectPool.InstantiateType.NoCachedInstantiate,"Field");
		effectPool = new RsObjectPool(RsObjectPool.InstantiateType.NoCachedInstantiate,"Effect");
		// This pool serves textures through SpawnAs and is built with NoCached, unlike the three
		// object pools.
		fieldBGPool = new RsObjectPool(RsObjectPool.InstantiateType.NoCached,"Images/Quest/FieldBG");
	}

	private RenderTexture _renderTexture;
	public static RenderTexture renderTexture{
		get{
			return Instance._renderTexture;
		}
	}

	public static Vector3 GetScreenPos(GameObject go){
		// Uses Cam, so the camera is looked up on first access if not yet resolved.
		Vector3 v = Cam.GetComponent<Camera>().WorldToScreenPoint(go.transform.position);
		LogHelper.Log("!!!!!" + v);
		return v;
	}
	public static Vector3 GetScreenPos(Transform go){
		Vector3 v = Cam.GetComponent<Camera>().WorldToScreenPoint(go.position);
		LogHelper.Log("!!!!!" + v);
		return v;
	}
	public static Vector3 GetScreenPos(Vector3 go){
		Vector3 v = Cam.GetComponent<Camera>().WorldToScreenPoint(go);
		LogHelper.Log("!!!!!" + v);
		return v;
	}
}
