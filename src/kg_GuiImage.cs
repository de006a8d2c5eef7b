using System;
using System.IO;
using UnityEngine;

public class kg_GuiImage : MonoBehaviour
{
	public void DisplayImage(string File, Rect Position, string ImageID)
	{
		this.ImageRect = Position;
		this.ID = ImageID;
		this.ChangeImage(File);
	}

	public void ChangeImage(string File)
	{
		// The file is relative to StreamingAssets.
		this.Image = new Texture2D(2, 2);
		this.Image.LoadImage(System.IO.File.ReadAllBytes(Application.streamingAssetsPath + "/" + File));
		this.Image.name = File;
		this.Show = true;
	}

	private void OnGUI()
	{
		if (this.Show && this.Image != null)
		{
			GUI.DrawTexture(this.ImageRect, this.Image);
		}
	}

	public string ID;

	public Texture2D Image;

	public bool Show;

	private Rect ImageRect;
}
