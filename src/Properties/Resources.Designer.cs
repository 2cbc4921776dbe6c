namespace WinForm.Core.Properties;

/// <summary>
/// 强类型资源类，用于查找本地化的字符串等
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[System.Diagnostics.DebuggerNonUserCode]
internal class Resources
{
    private static System.Resources.ResourceManager? resourceMan;

    private static System.Globalization.CultureInfo? resourceCulture;

    internal Resources()
    {
    }

    /// <summary>
    /// 返回此类使用的缓存的 ResourceManager 实例
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                resourceMan = new System.Resources.ResourceManager("WinForm.Core.Properties.Resources", typeof(Resources).Assembly);
            }
            return resourceMan;
        }
    }

    /// <summary>
    /// 重写当前线程的 CurrentUICulture 属性
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static System.Globalization.CultureInfo? Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    internal static Bitmap form_close => (Bitmap)ResourceManager.GetObject("form_close", resourceCulture)!;

    internal static Bitmap form_close1 => (Bitmap)ResourceManager.GetObject("form_close1", resourceCulture)!;

    internal static Bitmap form_max => (Bitmap)ResourceManager.GetObject("form_max", resourceCulture)!;

    internal static Bitmap form_min => (Bitmap)ResourceManager.GetObject("form_min", resourceCulture)!;

    internal static Bitmap form_restore => (Bitmap)ResourceManager.GetObject("form_restore", resourceCulture)!;
}
