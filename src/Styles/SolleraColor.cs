namespace WinForm.Core.Styles;

/// <summary>
/// Shared palette: each status has a bright colour for the active state and a muted Inactive
/// counterpart.
/// </summary>
public static class SolleraColor
{
    public static readonly Color Brand = Color.FromArgb(36, 59, 118);

    /// <summary>
    /// Alpha 0 makes this fully transparent whatever the RGB values.
    /// </summary>
    public static readonly Color Transparent = Color.FromArgb(0, 0, 0, 0);
    
    public static readonly Color Background = Color.FromArgb(0,23,65);

    public static readonly Color FontLight = Color.WhiteSmoke;
    
    public static readonly Color FontDark = Color.Black;
    

    /// <summary>
    /// 提醒
    /// </summary>
    public static readonly Color Warning = Color.FromArgb(244, 181, 40);
    
    /// <summary>
    /// 错误 或 停止
    /// </summary>
    public static readonly Color Error = Color.FromArgb(207, 14, 14);
    
    /// <summary>
    /// 运行中
    /// </summary>
    public static readonly Color Running = Color.FromArgb(46, 192, 39);

    /// <summary>
    /// 提醒
    /// </summary>
    public static readonly Color WarningInactive = Color.FromArgb(144, 131, 101);

    /// <summary>
    /// 错误 或 停止
    /// </summary>
    public static readonly Color ErrorInactive = Color.FromArgb(157, 113, 110);

    /// <summary>
    /// 运行中
    /// </summary>
    public static readonly Color RunningInactive = Color.FromArgb(93, 132, 91);
}
