/*
 * Draws one texture loaded from a file in OnGUI: DisplayImage stores the rect and ID and then
 * loads, while ChangeImage alone swaps the texture and sets Show.
 */
using System;
using System.IO;
using UnityEngine;

public class kg_GuiImage : MonoBehaviour
{
	public void DisplayImage(string FileName, Rect Position, string ImageID)
	{
		this.ImageRect = Position;
		this.ID = ImageID;
		this.ChangeImage(FileName);
	}

	public void ChangeImage(string FileName)
	{
		// The file is relative to StreamingAssets.
		this.Image = new Texture2D(2, 2);
		// LoadImage replaces the 2×2 placeholder size with the decoded image's size.
		this.Image.LoadImage(File.ReadAllBytes(Application.streamingAssetsPath + "/" + FileName));
		this.Image.name = FileName;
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
