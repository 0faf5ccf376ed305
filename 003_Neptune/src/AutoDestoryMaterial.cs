/*
 * On a root object, Start adds a non-root copy of this component to every child, inactive ones
 * included, that has a Renderer or ParticleSystem. Each copy, and the root itself, destroys its
 * own object's materials on destruction and clears any sprite and Spine skeleton data.
 */
using UnityEngine;

public class AutoDestoryMaterial : MonoBehaviour{
	[SerializeField]
	public bool isRoot = true;

	void Start() {
		if(isRoot) {

			Renderer[] ary = GetComponentsInChildren<Renderer>(true);
			foreach(Renderer a in ary) {
				// Checking for an existing component avoids duplicates. The added copies get
				// isRoot false, so their own Start does not spread further.
				if(null == a.transform.GetComponent<AutoDestoryMaterial>()) {
					a.gameObject.AddComponent<AutoDestoryMaterial>().isRoot = false;
				}
			}

			var particleary = GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem a in particleary) {
				if(null == a.transform.GetComponent<AutoDestoryMaterial>()) {
					a.gameObject.AddComponent<AutoDestoryMaterial>().isRoot = false;
				}
			}
		}
	}
	
	void OnDestroy() {
		Renderer render = GetComponent<Renderer>();
		if(render != null) {
			if(render.materials != null)
			for(int m = 0 ,e = render.materials.Length; m < e; m++) {
				LogHelper.LogWarning("destroy material " + render.materials[m].name, "yellow");
				// Passing true lets DestroyImmediate remove material assets as well as instances.
				DestroyImmediate(render.materials[m], true);
				render.materials[m] = null;
			}

			if(render.material != null) {
				DestroyImmediate(render.material, true);
				render.material = null;
			}

			if(render.sharedMaterial != null) {
				DestroyImmediate(render.sharedMaterial, true);
				render.sharedMaterial = null;
			}

			if(render.GetType() == typeof(SpriteRenderer)) {
				SpriteRenderer sp = render as SpriteRenderer;
				LogHelper.LogWarning("remove sprite " + sp.name, "yellow");
				sp.sprite = null;
			}
		
		}

		// The skeleton data asset is reset and detached, then the animation is reset so it no
		// longer refers to it.
		var sk = GetComponent<SkeletonAnimation>();
		if(sk != null && sk.skeletonDataAsset != null) {
			sk.skeletonDataAsset.Reset();
			sk.skeletonDataAsset = null;
			sk.Reset();
		}
	}
}
