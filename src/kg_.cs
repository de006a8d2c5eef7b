/*
 * Builds a scene from twenty randomly placed copies of a sphere, swaps the skybox and the
 * atmosphere, turns on the zaltaRix pose menu and noclip flags, and adds kg_rekt to three of its
 * special objects. StartUp must run first, since it fills the Spheres array that Update walks and
 * it also enables the component. After that, Update scatters every copy again inside the same box
 * every five seconds.
 */
using System;
using UnityEngine;

public class kg_ : MonoBehaviour
{
	public void StartUp()
	{
		this.enabled = true;
		GameObject Sphere = GameObject.Find("Hell/InvertedSphere");
		this.Spheres = new GameObject[20];
		int i = 0;
		while (i < this.Spheres.Length)
		{
			// Each copy lands within x -125..125, y 25..100 and z -50..200, the same box used for
			// the special objects and for later moves.
			this.Spheres[i] = UnityEngine.Object.Instantiate<GameObject>(Sphere, new Vector3(UnityEngine.Random.Range(-125f, 125f), UnityEngine.Random.Range(25f, 100f), UnityEngine.Random.Range(-50f, 200f)), Quaternion.identity);
			i++;
		}
		this.yan = UnityEngine.Object.FindObjectOfType<YandereScript>();
		RenderSettings.skybox = this.yan.SlenderSkybox;
		PlayerPrefs.SetFloat("SchoolAtmosphere", -90f);
		this.yan.StudentManager.SetAtmosphere();
		this.PoseMod = UnityEngine.Object.FindObjectOfType<zaltaRix>();
		this.PoseMod.PoseMenuEnabled = true;
		this.PoseMod.YanNoclipStart = false;
		this.PoseMod.YanNoclip = true;
		// Indexes 6 to 8 require SpecialsRefs to hold at least nine entries.
		this.PoseMod.SpecialsRefs[8].AddComponent<kg_rekt>().yan = this.yan;
		this.PoseMod.SpecialsRefs[8].transform.position = new Vector3(UnityEngine.Random.Range(-125f, 125f), UnityEngine.Random.Range(25f, 100f), UnityEngine.Random.Range(-50f, 200f));
		this.PoseMod.SpecialsRefs[7].AddComponent<kg_rekt>().yan = this.yan;
		this.PoseMod.SpecialsRefs[7].transform.position = new Vector3(UnityEngine.Random.Range(-125f, 125f), UnityEngine.Random.Range(25f, 100f), UnityEngine.Random.Range(-50f, 200f));
		this.PoseMod.SpecialsRefs[6].AddComponent<kg_rekt>().yan = this.yan;
		this.PoseMod.SpecialsRefs[6].transform.position = new Vector3(UnityEngine.Random.Range(-125f, 125f), UnityEngine.Random.Range(25f, 100f), UnityEngine.Random.Range(-50f, 200f));
	}

	public void Update()
	{
		this.Timer += Time.deltaTime;
		if (this.Timer > 5f)
		{
			// Resetting to 0 rather than subtracting 5 drops the leftover fraction, so each period
			// runs slightly over five seconds.
			this.Timer = 0f;
			foreach (GameObject Sphere in this.Spheres)
			{
				Sphere.transform.position = new Vector3(UnityEngine.Random.Range(-125f, 125f), UnityEngine.Random.Range(25f, 100f), UnityEngine.Random.Range(-50f, 200f));
			}
		}
	}

	private GameObject[] Spheres;

	private float Timer;

	private YandereScript yan;

	private zaltaRix PoseMod;
}
