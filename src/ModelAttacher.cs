using System;
using UnityEngine;

public class ModelAttacher : MonoBehaviour
{
	public void Attach(bool IncludeInactive)
	{
		// Each bone of the model goes onto the bone of the same name under PelvisRoot, as the
		// AttachSkinnedMesh cutscene commands do.
		Transform[] Targets = this.PelvisRoot.GetComponentsInChildren<Transform>(IncludeInactive);
		foreach (Transform Bone in this.Attachment.GetComponentsInChildren<Transform>(IncludeInactive))
		{
			foreach (Transform Target in Targets)
			{
				if (Bone.name == Target.name)
				{
					Bone.SetParent(Target, false);
					Bone.localEulerAngles = Vector3.zero;
					Bone.localPosition = Vector3.zero;
					break;
				}
			}
		}
	}

	public GameObject Attachment;

	public Transform PelvisRoot;
}
