using System;
using UnityEngine;

public class kg_SoundMonitor : MonoBehaviour
{
	public void MonitorSound(AudioSource Source)
	{
		this.Sound = Source;
	}

	private void Update()
	{
		// Frees the source, and this monitor, once the sound has finished playing.
		if (this.Sound != null && !this.Sound.isPlaying)
		{
			UnityEngine.Object.Destroy(this.Sound);
			UnityEngine.Object.Destroy(this);
		}
	}

	private AudioSource Sound;
}
