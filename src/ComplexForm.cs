/*
 * A form that turns on user painting, double buffering and the composited window style to reduce
 * flicker, and captures the creating thread's synchronization context so that control updates can
 * be posted back to it.
 */
namespace WinForm.Core;

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

public class ComplexForm : Form
{
    private SynchronizationContext? _uiContext;

    public ComplexForm()
    {
        DoubleBuffered = true;
        SetStyle(
            ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
        // Captured at construction, so it is the UI context only when the form is built on the UI
        // thread; if Current is null, UpdateControls runs nothing.
        _uiContext = SynchronizationContext.Current;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
            return cp;
        }
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        // Clears the client area to BackColor off screen and copies it out before the base class
        // raises Paint handlers.
        using (BufferedGraphics buffer = BufferedGraphicsManager.Current.Allocate(e.Graphics, ClientRectangle))
        {
            // 确保背景被清除
            buffer.Graphics.Clear(BackColor);
            buffer.Render();
        }
        base.OnPaint(e);
    }


        protected override void OnResize(EventArgs e)
        {
            SuspendLayout();
            base.OnResize(e);
            ResumeLayout();
        }

        private void UpdateControlsWithRedraw(Action action)
        {
            SuspendLayout();
            action?.Invoke();
            ResumeLayout();
            Invalidate();
        }

        private void UpdateControls(Action action)
        {
            // Post queues the action and returns at once, so the changes have not happened yet
            // when this returns.
            _uiContext?.Post(_ => action(), null);
        }
}
