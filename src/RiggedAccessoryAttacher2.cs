/*
 * When enabled with both root and accessory set, builds a new child of root named after the
 * accessory, gives it a SkinnedMeshRenderer carrying the accessory's mesh and accessoryMaterials,
 * looks up root's transforms by the names of the accessory's bones, and deactivates the accessory.
 */
using System;
using UnityEngine;

public class RiggedAccessoryAttacher2 : MonoBehaviour
{
	private void OnEnable()
	{
		// Puts the accessory's skinned mesh on root's bones of the same names, with
		// accessoryMaterials, once both are set.
		if (this.root == null || this.accessory == null)
		{
			return;
		}
		SkinnedMeshRenderer Source = this.accessory.GetComponentInChildren<SkinnedMeshRenderer>(true);
		Transform[] RootBones = this.root.GetComponentsInChildren<Transform>(true);
		GameObject Attached = new GameObject(this.accessory.name);
		Attached.transform.SetParent(this.root.transform, false);
		SkinnedMeshRenderer Renderer = Attached.AddComponent<SkinnedMeshRenderer>();
		Renderer.sharedMesh = Source.sharedMesh;
		Renderer.bones = new Transform[Source.bones.Length];
		for (int i = 0; i < Source.bones.Length; i++)
		{
			// Array.Find returns the first transform with a matching name, or null when root has
			// none; GetComponentsInChildren(true) includes root itself and inactive children.
			Renderer.bones[i] = Array.Find(RootBones, Bone => Bone.name == Source.bones[i].name);
		}
		// A null source root bone stays null; otherwise the same first-name match as above
		// applies.
		Renderer.rootBone = Source.rootBone == null ? null : Array.Find(RootBones, Bone => Bone.name == Source.rootBone.name);
		Renderer.materials = this.accessoryMaterials;
		this.accessory.SetActive(false);
	}

	public GameObject root;

	public GameObject accessory;

	public Material[] accessoryMaterials;
}
