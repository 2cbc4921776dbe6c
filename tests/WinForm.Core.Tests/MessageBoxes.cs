namespace WinForm.Core.Tests;

/// <summary>
/// Answers the modal boxes that an action shows, so a test that reaches a MessageBox ends.
/// </summary>
public static class MessageBoxes
{
    public static int Answer(DialogResult answer, Action action)
    {
        var answered = 0;
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                answered++;
                box.DialogResult = answer;
            }
        };
        timer.Start();
        action();
        timer.Stop();
        return answered;
    }
}
