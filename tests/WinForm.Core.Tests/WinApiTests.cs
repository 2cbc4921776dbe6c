/*
 * Tests the window helpers: MakeRound clips a panel to rounded corners, a left-button move on a
 * drag handle runs without throwing, and the folder openers start explorer.exe with the given
 * path. OpenedBy runs the open call with a shell script named explorer.exe placed first on PATH,
 * and the script records the arguments it receives.
 */
using System.Diagnostics;
using Xunit;

namespace WinForm.Core.Tests;

public class WinApiTests
{
    private class DragPanel : Panel
    {
        public void Drag() => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
    }

    private static string OpenedBy(Action open)
    {
        var folder = Path.Combine(Path.GetTempPath(), "explorer-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var log = Path.Combine(folder, "opened");
        var explorer = Path.Combine(folder, "explorer.exe");
        // The script writes to a temporary file and then renames it, so the polling loop never
        // reads a half-written log.
        File.WriteAllText(explorer, $"#!/bin/sh\necho \"$*\" > {log}.tmp && mv {log}.tmp {log}\n");
        Process.Start("chmod", $"+x {explorer}")!.WaitForExit();
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
        try
        {
            open();
            // Polls up to 100 times at 50 ms, about five seconds, for the script to run.
            for (var i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(50);
            return File.ReadAllText(log).Trim();
        }
        finally
        {
            // PATH is restored and the folder removed even if the open call throws.
            Environment.SetEnvironmentVariable("PATH", path);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void MakeRoundLeavesARoundedRegion()
    {
        var panel = new Panel { Size = new Size(100, 60) };
        WinApi.MakeRound(panel);
        Assert.False(panel.Region.IsVisible(1, 1));
        Assert.True(panel.Region.IsVisible(50, 30));
        Assert.True(panel.Region.IsVisible(50, 1));
    }

    [Fact]
    public void LeftButtonDragReachesWindows()
    {
        using var form = new Form();
        var panel = new DragPanel();
        form.Controls.Add(panel);
        Utils.UseManualDragMove(form, panel);
        // The test passes if the simulated drag does not throw.
        panel.Drag();
    }

    [Fact]
    public void OpenFolderStartsExplorerWithThePath()
    {
        Assert.Equal("/tmp/a folder", OpenedBy(() => Utils.OpenFolder("/tmp/a folder")));
        // UseOpenFolderTip asks first; the single modal box is answered Yes, and the folder then
        // opens.
        Assert.Equal("/tmp/b", OpenedBy(() =>
            Assert.Equal(1, MessageBoxes.Answer(DialogResult.Yes, () => Utils.UseOpenFolderTip("/tmp/b")))));
    }
}
