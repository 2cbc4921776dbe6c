/*
 * Tests Utils.ShowDialog, which shows a form modally without a border and, unless passed false,
 * with a close button that has an image, and tests the DPI scale helper.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class UtilsTests
{
    /// <summary>
    /// Once shown, the dialog queues a click on its only button, or a plain Close when there is
    /// none, so the modal call returns without user input.
    /// </summary>
    public class Dialog : Form
    {
        public Button? CloseButton;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CloseButton = Controls.OfType<Button>().SingleOrDefault();
            BeginInvoke(CloseButton == null ? new Action(Close) : CloseButton.PerformClick);
        }
    }

    [Fact]
    public void ShowDialogIsBorderlessAndClosedByItsButton()
    {
        var dialog = Utils.ShowDialog<Dialog>();
        Assert.Equal(FormBorderStyle.None, dialog.FormBorderStyle);
        Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
        var button = dialog.CloseButton!;
        Assert.NotNull(button.Image);
        // The close button sits 5 pixels in from the top and right edges.
        Assert.Equal(5, button.Top);
        Assert.Equal(dialog.Width - 5, button.Right);

        Assert.Null(Utils.ShowDialog<Dialog>(false).CloseButton);
    }

    [Fact]
    public void DpiScaleIsOneAtNinetySixDpi()
    {
        using var form = new Form();
        Assert.Equal(1f, form.GetDpiScale());
    }
}
