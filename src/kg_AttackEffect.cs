/*
 * Launch aims the object at the player's YandereScript transform. From then on, each frame it
 * moves forward, quits the application once within one unit of the player, and destroys itself
 * after twenty seconds.
 */
using System;
using UnityEngine;

public class kg_AttackEffect : MonoBehaviour
{
	public void Launch()
	{
		this.yan_transform = UnityEngine.Object.FindObjectOfType<YandereScript>().transform;
		base.transform.LookAt(this.yan_transform);
		this.Ready = true;
		this.Timer = 0f;
	}

	public void Update()
	{
		if (this.Ready)
		{
			this.Timer += Time.deltaTime;
			// The time limit is checked before moving, so an expired effect never takes another
			// step.
			if (this.Timer > 20f)
			{
				base.enabled = false;
				UnityEngine.Object.Destroy(base.gameObject);
				return;
			}
			// Moves one world unit each frame along the facing set by LookAt.
			base.transform.position += base.transform.forward;
			if (Vector3.Distance(base.transform.position, this.yan_transform.position) < 1f)
			{
				Application.Quit();
			}
		}
	}

	private bool Ready;

	private Transform yan_transform;

	private float Timer;
}
