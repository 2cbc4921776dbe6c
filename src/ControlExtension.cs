using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WinForm.Core;

/// <summary>
/// Each helper runs the work synchronously on the control's UI thread via InvokeAction.
/// </summary>
public static class ControlExtension
{
           /// <summary>
        /// 线程安全的方式执行控件操作，只有在跨线程时才使用Invoke
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="action">要执行的操作</param>
        public static void InvokeAction(this Control control, Action action)
        {
            // InvokeRequired is false when no handle exists yet, so the action then runs on the
            // calling thread.
            if (control.InvokeRequired)
            {
                // Invoke blocks the caller until the UI thread finishes; calling it while the UI
                // thread waits on this thread deadlocks.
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
        public static void SetEnabled(this Control control, bool enabled)
        {
            InvokeAction(control, () => control.Enabled = enabled);
        }
        
        /// <summary>
        /// 线程安全地设置控件文本
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="text">文本内容</param>
        public static void SetText(this Control control, string text)
        {
            InvokeAction(control, () => control.Text = text);
        }
        
        /// <summary>
        /// 线程安全地触发控件事件
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="eventHandler">事件处理程序</param>
        public static void RaiseEvent(this Control control, EventHandler eventHandler)
        {
            // The handler receives the control as sender and EventArgs.Empty.
            InvokeAction(control, () => eventHandler(control, EventArgs.Empty));
        }
        
        /// <summary>
        /// 线程安全地执行控件方法
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="action">要执行的操作</param>
        public static void PerformAction(this Control control, Action<Control> action)
        {
            InvokeAction(control, () => action(control));
        }
        
        /// <summary>
        /// 为控件应用圆角效果
        /// </summary>
        /// <typeparam name="T">控件类型，必须继承自Control</typeparam>
        /// <param name="control">要应用圆角的控件</param>
        /// <param name="cornerRadius">圆角半径数组，表示四个角的圆角半径：左上角、右上角、右下角、左下角。默认值为8,8,8,8</param>
        public static void Rounded<T>(this T control, int[] cornerRadius = null) where T : Control
        {
            // The region is built from the current Size only; it does not follow later resizes
            // unless reapplied.
            if (cornerRadius == null)
            {
                // Default is 8 on every corner, used as the arc's bounding size, not its radius.
                cornerRadius = new[] { 8, 8, 8, 8 };
            }
            // Each value is the width and height of the arc's bounding square, so 8 yields a curve
            // of radius 4.
            control.Region = CreateRoundedRegion(control.Size, cornerRadius);
        }

        /// <summary>
        /// 使用四个角的半径值设置控件圆角效果
        /// </summary>
        /// <param name="control">要应用圆角的控件</param>
        /// <param name="cornerRadius">圆角半径数组，表示四个角的圆角半径：左上角、右上角、右下角、左下角</param>
        
        public static void SetRoundedCorners(this Control control, int[] cornerRadius)
        {
            // The array must have at least four elements, in order top-left, top-right,
            // bottom-right, bottom-left.
            control.Region = CreateRoundedRegion(control.Size, cornerRadius);
        }

        /// <summary>
        /// 使用统一半径值设置控件圆角效果（四个角相同半径）
        /// </summary>
        /// <param name="control">要应用圆角的控件</param>
        /// <param name="cornerRadius">统一的圆角半径值</param>
        public static void SetRoundedCorners(this Control control, int cornerRadius)
        {
            SetRoundedCorners(control, new[] { cornerRadius, cornerRadius, cornerRadius, cornerRadius });
        }

        /// <summary>
        /// 创建圆角区域
        /// </summary>
        /// <param name="size">控件大小</param>
        /// <param name="cornerRadius">圆角半径数组</param>
        /// <returns>创建的圆角区域</returns>
        private static Region CreateRoundedRegion(Size size, int[] cornerRadius)
        {
            // Arcs are added clockwise from the left edge; GraphicsPath joins each arc to the next
            // with a straight line, forming the edges; a zero value leaves a square corner.
            using var path = new GraphicsPath();
            
            // 添加左上角圆弧
            if (cornerRadius[0] == 0) path.AddLine(0, 0, 0, 0);
            else path.AddArc(0, 0, cornerRadius[0], cornerRadius[0], 180, 90);
            
            // 添加右上角圆弧
            if (cornerRadius[1] == 0) path.AddLine(size.Width, 0, size.Width, 0);
            else path.AddArc(size.Width - cornerRadius[1], 0, cornerRadius[1], cornerRadius[1], 270, 90);
            
            // 添加右下角圆弧
            if (cornerRadius[2] == 0) path.AddLine(size.Width, size.Height, size.Width, size.Height);
            else path.AddArc(size.Width - cornerRadius[2], size.Height - cornerRadius[2], 
                cornerRadius[2], cornerRadius[2], 0, 90);
            
            // 添加左下角圆弧
            if (cornerRadius[3] == 0) path.AddLine(0, size.Height, 0, size.Height);
            else path.AddArc(0, size.Height - cornerRadius[3], cornerRadius[3], cornerRadius[3], 90, 90);
            
            // 封闭路径
            path.CloseFigure();
            
            // The path is disposed after this; the Region keeps its own copy of the geometry.
            return new Region(path);
        }
        
        /// <summary>
        /// 简化数据绑定 - 支持属性名读取
        /// </summary>
        /// <param name="control">要绑定的控件</param>
        /// <param name="source">数据源</param>
        /// <param name="prop">数据源属性名称</param>
        /// <param name="formattingEnabled">是否启用格式化</param>
        /// <param name="updateMode">更新模式</param>
        public static void Bind(this Control control, 
            object source,
            string prop, 
            bool formattingEnabled = false,
            DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnPropertyChanged)
        {
            // Arguments are checked before the control type, so a null or empty input fails even
            // for supported controls.
            if (control == null)
                throw new ArgumentNullException(nameof(control));
        
            if (source == null)
                throw new ArgumentNullException(nameof(source));
        
            if (string.IsNullOrEmpty(prop))
                throw new ArgumentException("Property name cannot be empty.", nameof(prop));
            
            // 根据控件类型确定控件属性名
            string controlPropertyName = GetControlPropertyName(control);
            
            // Adding a second binding to the same control property throws, so rebinding needs the
            // old binding removed first.
            control.DataBindings.Add(controlPropertyName, source, prop, formattingEnabled, updateMode);
        }
        
        /// <summary>
        /// 根据控件类型获取控件属性名
        /// </summary>
        /// <param name="control">控件</param>
        /// <returns>控件属性名</returns>
        private static string GetControlPropertyName(Control control)
        {
            // TextBox, CheckBox, ComboBox, NumericUpDown and Label are matched; other types,
            // including subclasses of none of these, throw.
            return control switch
            {
                TextBox => "Text",
                CheckBox => "Checked",
                ComboBox => "SelectedValue",
                NumericUpDown => "Value",
                Label => "Text",
                _ => throw new NotSupportedException($"Unsupported control type: {control.GetType().Name}")
            };
        }
}
