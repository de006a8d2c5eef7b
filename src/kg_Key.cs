using System;
using UnityEngine;

public class kg_Key : MonoBehaviour
{
	private void Update()
	{
		// Starts the cutscene each time the key goes down; with Once only the first time.
		if (Input.GetKeyDown(this.Key))
		{
			if (this.Once)
			{
				base.enabled = false;
			}
			UnityEngine.Object.FindObjectOfType<zaltaRix>().StartCutscene(this.Cutscene, false);
		}
	}

	public string Key;

	public string Cutscene;

	public bool Once;
}
