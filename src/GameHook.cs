/*
 * Creates one zaltaRix-bearing object, only once per run because of the hooked flag.
 */
using UnityEngine;

public static class GameHook
{
	private static bool hooked = false;

	public static void Hook()
	{
		if (!hooked)
		{
			GameObject mod = new GameObject("PoseMod_GameObject");
			mod.AddComponent<zaltaRix>();
			// The object survives scene loads, so YanStart can still find it later.
			Object.DontDestroyOnLoad(mod);
			hooked = true;
		}
	}

	public static void YanStart()
	{
		Object.FindObjectOfType<zaltaRix>().Start();
	}
}
