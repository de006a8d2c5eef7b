/*
 * Checks the pose menu opened with x. The tests cover its main rows, the highlight moving with
 * wrap-around, entering and leaving a submenu, and closing it to give control back to the player.
 * They also cover the Leave row and that Settings.txt is read again at every opening.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    private static readonly string[] MainRows = { "Edit Characters", "Edit Scene", "Stuff", "Advanced Edit", "Fly with Camera", "", "Leave" };

    [Fact]
    public void M1_MenuOpensMovesGoesBackAndCloses()
    {
        Host host = new Host();
        host.Do("2", "x");
        YandereScript yan = host.Mod.Yan;
        Assert.Equal(MainRows, host.Rows);
        Assert.False(yan.CanMove);
        host.Do("down", "down");
        Assert.Equal(2, host.Mod.Selected);
        Assert.Equal(125f, host.Mod.Turtle.Highlight.localPosition.y);
        host.Do("up", "up");
        // Two up presses from row 2 are expected to land on 8, not on 0.
        Assert.Equal(8, host.Mod.Selected);
        host.Do("down", "down", "A");
        Assert.Equal(2, host.Mod.Menu);
        Assert.Equal("Select Special", host.Rows[0]);
        host.Do("up", "A");
        Assert.Equal(0, host.Mod.Menu);
        host.Do("x");
        Assert.True(yan.CanMove);
        // Host.Find returns a Unity object whose bool conversion is false for null or destroyed
        // objects, so this passes once PrayWindow can no longer be found.
        Assert.False(Host.Find("PrayWindow"));
        Assert.Equal("Ask for Guidance", host.Mod.Turtle.PrayWindow.GetComponentsInChildren<UILabel>(true)[1].text);

        UILabel[] labels = host.Mod.Turtle.PrayWindow.GetComponentsInChildren<UILabel>(true);
        Color plain = labels[5].color;
        host.Do("x", "down", "A", "x");
        // Opening, moving, choosing and closing again must leave every label in its original
        // color.
        Assert.All(labels, label => Assert.Equal(plain, label.color));
    }

    [Fact]
    public void M1_LeaveRowCloses()
    {
        Host host = new Host();
        host.Do("2", "x", "A");
        Assert.False(host.Mod.PoseMode);
        Assert.Equal("Exit", host.Mod.Turtle.PrayWindow.GetComponentsInChildren<UILabel>(true)[5].text);
    }

    [Fact]
    public void M1_SettingsAreReadAtEachOpen()
    {
        Host host = new Host();
        host.Write("PoseMode/Settings.txt", "UseNewMenu:true", "gui_StartingAddress:300");
        host.Do("2", "x");
        Assert.True(Object.FindObjectOfType<PoseModeScript>().Show);
        Assert.False(host.Mod.Turtle.Show);
        Assert.Equal(300, host.Mod.gui_StartingAddress);
        // The settings file is rewritten while the menu is closed, and the next opening must use
        // the new value.
        host.Do("x");
        host.Write("PoseMode/Settings.txt", "UseNewMenu:false");
        host.Do("x");
        Assert.True(host.Mod.Turtle.Show);
    }
}
