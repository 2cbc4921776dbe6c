namespace WinForm.Core;

/// <summary>
/// Same behaviour as the ControlExtension helpers, exposed as plain static methods.
/// </summary>
public static class ControlHelper
{
    /// <summary>
    /// 线程安全的方式执行控件操作，只有在跨线程时才使用Invoke
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="action">要执行的操作</param>
    public static void InvokeControlAction(System.Windows.Forms.Control control, Action action)
    {
        // Falls through to direct execution when no handle exists yet, even off the UI thread.
        if (control.InvokeRequired)
        {
            // Synchronous: the calling thread waits until the UI thread has run the action.
            control.Invoke(action);
        }
        else
        {
            action();
        }
    }
    
    /// <summary>
    /// 线程安全地设置控件启用状态
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="enabled">是否启用</param>
    public static void SetControlEnabled(System.Windows.Forms.Control control, bool enabled)
    {
        // The lambda captures the control, so the property is set on the UI thread.
        InvokeControlAction(control, () => control.Enabled = enabled);
    }
    
    /// <summary>
    /// 线程安全地设置控件文本
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="text">文本内容</param>
    public static void SetControlText(System.Windows.Forms.Control control, string text)
    {
        InvokeControlAction(control, () => control.Text = text);
    }
    
    /// <summary>
    /// 线程安全地触发控件事件
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="eventHandler">事件处理程序</param>
    public static void RaiseControlEvent(System.Windows.Forms.Control control, EventHandler eventHandler)
    {
        // The control is passed as sender with EventArgs.Empty.
        InvokeControlAction(control, () => eventHandler(control, EventArgs.Empty));
    }
    
    /// <summary>
    /// 线程安全地执行控件方法
    /// </summary>
    /// <param name="control">控件</param>
    /// <param name="action">要执行的操作</param>
    public static void PerformControlAction(System.Windows.Forms.Control control, Action<System.Windows.Forms.Control> action)
    {
        InvokeControlAction(control, () => action(control));
    }
}
