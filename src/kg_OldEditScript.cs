using System;
using UnityEngine;

public class kg_OldEditScript : MonoBehaviour
{
	// Marks its object for SaveScene.
	public zaltaRix PoseMode;

	public bool Static;
}
