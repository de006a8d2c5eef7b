/*
 * Waits until the police clock's HourTime reaches a set hour, then starts the stored cutscene
 * through zaltaRix.
 */
using System;
using UnityEngine;

public class kg_CustomEvent : MonoBehaviour
{
	public void StartEvent(float Hour, string CutFile)
	{
		this.Cutscene = CutFile;
		this.TimeToEvent = Hour;
		this.yan = UnityEngine.Object.FindObjectOfType<YandereScript>();
	}

	private void Update()
	{
		if (this.yan.Police.Clock.HourTime >= this.TimeToEvent)
		{
			// Disabling first stops Update from starting the cutscene again on later frames.
			base.enabled = false;
			UnityEngine.Object.FindObjectOfType<zaltaRix>().StartCutscene(this.Cutscene, false);
		}
	}

	public string Cutscene;

	public string ID;

	public YandereScript yan;

	public float TimeToEvent;
}
