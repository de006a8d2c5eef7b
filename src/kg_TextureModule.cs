using System;
using UnityEngine;

public class kg_TextureModule : MonoBehaviour
{
	// Created with the component, so LoadImage can be called on them at once.
	public Texture2D Tex0 = new Texture2D(2, 2);

	public Texture2D Tex1 = new Texture2D(2, 2);

	public Texture2D Tex2 = new Texture2D(2, 2);
}
