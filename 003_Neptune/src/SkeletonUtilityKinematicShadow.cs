/*
 * Clones this object into a hidden shadow that keeps the joints, rigidbodies and colliders, then
 * removes those components from the source. Matching bones are paired by boneName. On every
 * FixedUpdate the shadow root is moved to the source's pose. Then each paired source bone copies
 * its shadow bone's local position and rotation, so the source follows the shadow's physics.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Assign this script to the torso bone of a ragdoll and it will make a shadow copy of itself with kinematic bodies that mimics the ragdoll.</summary>
public class SkeletonUtilityKinematicShadow : MonoBehaviour {
	public Transform parent;
	Dictionary<Transform, Transform> shadowTable;
	GameObject shadowRoot;
	public bool hideShadow = true;

	void Start () {
		shadowRoot = (GameObject)GameObject.Instantiate(gameObject);
		if (hideShadow) {
			shadowRoot.hideFlags = HideFlags.HideInHierarchy;
		}
		if (parent == null) {
			shadowRoot.transform.parent = transform.root;
		} else {
			shadowRoot.transform.parent = parent;
		}
		shadowTable = new Dictionary<Transform, Transform>();

		// The clone carries a copy of this script. It is removed so the shadow does not keep this
		// behaviour.
		Destroy(shadowRoot.GetComponent<SkeletonUtilityKinematicShadow>());
		shadowRoot.transform.position = transform.position;
		shadowRoot.transform.rotation = transform.rotation;

		// The world distance from the origin to local (1,0,0) gives the X scale; under a parent
		// scale of 2 the result is 2.
		Vector3 sourceUnitY = transform.TransformPoint(Vector3.right);
		float scale = Vector3.Distance(transform.position, sourceUnitY);

		shadowRoot.transform.localScale = Vector3.one;

		Joint[] shadowJoints = shadowRoot.GetComponentsInChildren<Joint>();
		foreach (Joint j in shadowJoints) {
				// The shadow is reset to unit scale, so joint anchors are multiplied to keep their
				// scaled offsets.
				j.connectedAnchor *= scale;
		}

		Joint[] sourceJoints = GetComponentsInChildren<Joint>();
		foreach (Joint j in sourceJoints) {
			Destroy(j);
		}

		Rigidbody[] rs = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody r in rs) {
			Destroy(r);
		}

		Collider[] cs = GetComponentsInChildren<Collider>();
		foreach (Collider c in cs) {
			Destroy(c);
		}

		SkeletonUtilityBone[] shadowsBones = shadowRoot.GetComponentsInChildren<SkeletonUtilityBone>();
		SkeletonUtilityBone[] sourceBones = GetComponentsInChildren<SkeletonUtilityBone>();

		// The source root bone is skipped, and shadow bones without a Rigidbody never match. Only
		// the first shadow bone with the same boneName is paired. If two source bones share a
		// name, Add throws on the duplicate key.
		foreach (SkeletonUtilityBone sourceBone in sourceBones) {
			if (sourceBone.gameObject == this.gameObject) continue;
			foreach (SkeletonUtilityBone shadowBone in shadowsBones) {
				if (shadowBone.GetComponent<Rigidbody>() == null) continue;
				if (shadowBone.boneName == sourceBone.boneName) {
					shadowTable.Add(shadowBone.transform, sourceBone.transform);
					break;
				}
			}
		}

		foreach (SkeletonUtilityBone shadowBone in shadowsBones) {
			Destroy(shadowBone);
		}
	}

	/// <summary>
	/// This needs a Rigidbody on the shadow root; without one, GetComponent returns null and this
	/// line throws.
	/// </summary>
	void FixedUpdate () {
		shadowRoot.GetComponent<Rigidbody>().MovePosition(transform.position);
		shadowRoot.GetComponent<Rigidbody>().MoveRotation(transform.rotation);

		foreach (KeyValuePair<Transform, Transform> pair in shadowTable) {
			pair.Value.localPosition = pair.Key.localPosition;
			pair.Value.localRotation = pair.Key.localRotation;
		}
	}
}
