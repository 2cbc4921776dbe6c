/*
 * Sets a label's text from any value, turning null into an empty string.
 */
using System.Windows.Forms;

namespace WinForm.Core;

public static class LabelExtension
{
    public static void SetText(this Label control, object val)
    {
        string? text = val?.ToString();
        if (text == null)
            text = string.Empty;
        control.Text = text;
    }
}
