using System.Diagnostics;
using System.Runtime.InteropServices;
using WinForm.Core.Properties;

namespace WinForm.Core;

public static class Utils
{
    /// <summary>
    /// 无边框弹窗
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T ShowDialog<T>(bool closeBtn=true) where T : Form, new()
    {
        // The border is removed, so the form has no title-bar close box; the optional drawn button
        // is the only built-in way out.
        var f = new T();
        f.FormBorderStyle = FormBorderStyle.None;
        f.StartPosition = FormStartPosition.CenterParent;
        if (closeBtn)
        {
            DrawCloseButton(f, () =>
            {
                f.DialogResult = DialogResult.Cancel;
                f.Close();
            });
        }
        // Blocks until the dialog closes; the returned form is already closed, so callers read
        // DialogResult or fields from it.
        f.ShowDialog();
        return f;
    }
    
    /// <summary>
    /// 绘制无窗口关闭按钮
    /// </summary>
    /// <param name="f"></param>
    /// <param name="closeAction"></param>
    public static void DrawCloseButton(Form f,Action closeAction)
    {
        var closeBtn = new Button();
        closeBtn.Text = string.Empty;
        closeBtn.Width = 20;
        closeBtn.Height = 20;
        closeBtn.Image = Resources.form_close;
        // The whole button sits in the top-right corner, 5 pixels from the right edge and the top.
        closeBtn.Location = new Point(f.Width - closeBtn.Width - 5, 5);
        closeBtn.Click += (_,_) =>
        {
            closeAction.Invoke();
        };
        f.Controls.Add(closeBtn);
    }
    
    /// <summary>
    /// 使用手动拖动移动窗口
    /// </summary>
    /// <param name="form">目标窗口</param>
    /// <param name="panel">按住拖动鼠标的控件</param>
    public static void UseManualDragMove(Form form, Panel panel)
    {
        panel.MouseMove += (sender, args) =>
        {
            if (args.Button == MouseButtons.Left)
            {
                // Releasing capture and posting a caption hit-test to the form lets Windows run
                // its own drag loop, so a borderless form moves by dragging the panel.
                WinApi.ReleaseCapture();
                WinApi.SendMessage(form.Handle, WinApi.WM_NCLBUTTONDOWN, WinApi.HT_CAPTION, 0);
            }
        };
    }
    
    /// <summary>
    /// 设置窗口圆角
    /// </summary>
    /// <param name="control">窗口句柄</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void SetRoundedCorners(Button control, int cornerRadius)
    {
        // The region is built from the current Size; resizing the control later leaves the old
        // clipping shape in place.
        control.Region = CreateRoundedRegion(control.Size, 
            new[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius });
    }

    /// <summary>
    /// 设置窗口圆角扩展
    /// </summary>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <param name="control">窗口句柄</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void Rounded<T>(this T control, int cornerRadius = 8) where T : Control
    {
        control.Region = CreateRoundedRegion(control.Size, 
            new[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius });
    }

    /// <summary>
    /// 设置窗口圆角
    /// </summary>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <param name="control">窗口句柄</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void Rounded<T>(this T control, int[]? cornerRadius = null) where T : Control
    {
        // A null array means 8 on all four corners.
        cornerRadius ??= new[] { 8, 8, 8, 8 };
        control.Region = CreateRoundedRegion(control.Size, cornerRadius);
    }

    /// <summary>
    /// 设置圆角
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void SetRoundedCorners(Button control, int[] cornerRadius)
    {
        control.Region = CreateRoundedRegion(control.Size, cornerRadius);
    }

    /// <summary>
    /// 设置圆角
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void SetRoundedCorners(Panel control, int cornerRadius)
    {
        control.Region = CreateRoundedRegion(control.Size, 
            new[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius });
    }

    /// <summary>
    /// 设置圆角
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void SetRoundedCorners(Panel control, int[] cornerRadius)
    {
        control.Region = CreateRoundedRegion(control.Size, cornerRadius);
    }
    
    /// <summary>
    /// 设置圆角
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void SetRoundedCorners(UserControl control, int cornerRadius)
    {
        control.Region = CreateRoundedRegion(control.Size, 
            new[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius });
    }

    /// <summary>
    /// 设置圆角
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="cornerRadius">圆角弧度</param>
    public static void SetRoundedCorners(UserControl control, int[] cornerRadius)
    {
        control.Region = CreateRoundedRegion(control.Size, cornerRadius);
    }

    /// <summary>
    /// 创建圆角区域
    /// </summary>
    /// <param name="size">区域大小</param>
    /// <param name="cornerRadius">圆角弧度</param>
    /// <returns>返回圆角区域对象</returns>
    private static Region CreateRoundedRegion(Size size, int[] cornerRadius)
    {
        // Order is top-left, top-right, bottom-right, bottom-left; each value is the arc's width
        // and height, so a value of 8 gives a 4-pixel radius and 0 a square corner.
        if (cornerRadius.Length != 4)
            throw new ArgumentException("cornerRadius 必须是长度为 4 的数组，分别代表左上、右上、右下、左下的圆角半径。");

        using var path = new System.Drawing.Drawing2D.GraphicsPath();

        // Arcs are added clockwise starting at 180 degrees; CloseFigure joins the last arc back to
        // the first, and the straight edges are implied between arcs.
        if (cornerRadius[0] == 0) path.AddLine(0, 0, 0, 0);
        else path.AddArc(0, 0, cornerRadius[0], cornerRadius[0], 180, 90);
        
        if (cornerRadius[1] == 0) path.AddLine(size.Width, 0, size.Width, 0);
        else path.AddArc(size.Width - cornerRadius[1], 0, cornerRadius[1], cornerRadius[1], 270, 90);
        
        if (cornerRadius[2] == 0) path.AddLine(size.Width, size.Height, size.Width, size.Height);
        else path.AddArc(size.Width - cornerRadius[2], size.Height - cornerRadius[2], 
            cornerRadius[2], cornerRadius[2], 0, 90);
        
        if (cornerRadius[3] == 0) path.AddLine(0, size.Height, 0, size.Height);
        else path.AddArc(0, size.Height - cornerRadius[3], cornerRadius[3], cornerRadius[3], 90, 90);
        
        path.CloseFigure();

        return new Region(path);
    }
    
    /// <summary>
    /// 是否打开文件夹提醒
    /// </summary>
    /// <param name="selectFolder">文件夹路径</param>
    /// <param name="opsName">操作名</param>
    public static void UseOpenFolderTip(string selectFolder,string opsName="导出")
    {
        var result = MessageBox.Show(
            $"{opsName}成功!是否打开文件夹？",
            "提示",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question);

        if (result == DialogResult.Yes)
        {
            // The path goes to explorer unquoted and unchecked; unlike OpenFolder, a start failure
            // is not caught here.
            Process.Start("explorer.exe", selectFolder);
        }
    }

    /// <summary>
    /// 使用统一异常捕获
    /// </summary>
    public static void UseExceptionHandler()
    {
        // ThreadException covers exceptions on the UI message loop; UnhandledException covers
        // other threads, where the process still ends after the handler returns.
        Application.ThreadException += Application_ThreadException;
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
    }
    
    /// <summary>
    /// 使用统一异常捕获
    /// </summary>
    /// <param name="onException">异常委托</param>
    public static void UseExceptionHandler(Action<string> onException)
    {
        Application.ThreadException += (sender,e)=>
        {
            var message = $"发生错误: {e.Exception.Message}\n\n" +
                          $"堆栈跟踪:\n{e.Exception.StackTrace}";
            onException.Invoke(message);
        };

        AppDomain.CurrentDomain.UnhandledException += (sender,e)=>
        {
            // The cast assumes ExceptionObject is an Exception; a non-Exception throw from other
            // code would make this handler itself throw.
            var ex = (Exception)e.ExceptionObject;
            var message = $"发生错误: {ex.Message}\n\n" +
                          $"堆栈跟踪:\n{ex.StackTrace}";
            onException.Invoke(message);
        };
    }
    
    
    /// <summary>
    /// 捕获UI线程异常
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        var message = $"发生错误: {e.Exception.Message}\n\n" +
                          $"堆栈跟踪:\n{e.Exception.StackTrace}"; 
        MessageBox.Show(message);
    }
    
    /// <summary>
    /// 捕获非UI线程消息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        var ex = (Exception)e.ExceptionObject;
        var message = $"发生错误: {ex.Message}\n\n" +
                          $"堆栈跟踪:\n{ex.StackTrace}"; 
        MessageBox.Show(message);
    }

    /// <summary>
    /// 打开文件夹
    /// </summary>
    /// <param name="path">文件夹路径</param>
    public static void OpenFolder(string path)
    {
        try
        {
            Process.Start("explorer.exe", path);
        }
        catch (Exception ex)
        {
            MessageBox.Show("无法打开文件夹: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
    
    /// <summary>
    /// DPI比例扩展
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static float GetDpiScale(this Control c)
    {
        using var graphics = c.CreateGraphics();
        // At 144 DPI the ratio is 1.5.
        return graphics.DpiX / 96f;
    }
}
