using System;
using UnityEngine;

public class kg_HighLightBugScript : MonoBehaviour
{
	private void Update()
	{
		// While the pose menu is open, up and down move the highlight over the labelled rows
		// 1-6 and 8; row 7 has no label and is stepped over, as is row 2 of Edit Scene, which
		// only shows the selected object's name.
		if (this.PoseMode.PoseMode)
		{
			if (Input.GetKeyDown("up"))
			{
				this.PoseMode.Selected--;
				if (this.PoseMode.Selected == 7)
				{
					this.PoseMode.Selected = 6;
				}
				this.PoseMode.UpdateHighlight();
			}
			else if (Input.GetKeyDown("down"))
			{
				this.PoseMode.Selected++;
				if (this.PoseMode.Selected == 7)
				{
					this.PoseMode.Selected = 8;
				}
				else if (this.PoseMode.Menu == 2 && this.PoseMode.Selected == 2)
				{
					this.PoseMode.Selected = 3;
				}
				this.PoseMode.UpdateHighlight();
			}
		}
	}

	public zaltaRix PoseMode;
}
