/*
 * Checks that a ComplexForm subclass turns on double buffering and user painting, sets one
 * extended-style bit, paints its BackColor, and still lays out a docked child after a resize.
 * Parallel test runs are switched off for the assembly, so tests that touch static managers, the
 * process PATH and Application events run one at a time.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinForm.Core.Tests;

public class ComplexFormTests
{
    /// <summary>
    /// Exposes protected state so the test can read the style flags and call OnPaint directly on a
    /// bitmap.
    /// </summary>
    private class View : ComplexForm
    {
        public bool Buffered => DoubleBuffered && GetStyle(ControlStyles.AllPaintingInWmPaint) && GetStyle(ControlStyles.UserPaint);
        public int ExStyle => CreateParams.ExStyle;
        public void PaintTo(Graphics g) => OnPaint(new PaintEventArgs(g, ClientRectangle));
    }

    [Fact]
    public void DerivedFormIsDoubleBufferedAndPaintsItsBackColor()
    {
        using var form = new View { BackColor = Color.Red, Size = new Size(120, 90) };
        var child = new Panel { Dock = DockStyle.Fill };
        form.Controls.Add(child);
        Assert.True(form.Buffered);
        Assert.Equal(0x02000000, form.ExStyle & 0x02000000);

        using var bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
        using (var graphics = Graphics.FromImage(bitmap))
            form.PaintTo(graphics);
        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 10).ToArgb());

        form.Width = 200;
        Assert.Equal(form.ClientSize.Width, child.Width);
    }
}
