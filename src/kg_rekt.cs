using System;
using UnityEngine;

public class kg_rekt : MonoBehaviour
{
	private void Start()
	{
		// Launches this object at the player.
		base.gameObject.AddComponent<kg_AttackEffect>().Launch();
	}

	public YandereScript yan;
}
