using System.Collections.Generic;

namespace WinForm.Core.Menu;

/// <summary>
/// 菜单配置类，实现IMenuConfig接口，用于存储菜单的所有配置信息
/// </summary>
public class MenuConfig : IMenuConfig
{
    /// <summary>
    /// 获取或设置菜单显示的文本
    /// </summary>
    public string Text { get; internal set; }
    
    /// <summary>
    /// 获取或设置菜单显示的图片
    /// </summary>
    public System.Drawing.Image? Image { get; internal set; }
    
    /// <summary>
    /// 获取或设置菜单使用的监听VM
    /// </summary>
    public List<Type> ViewModels { get; internal set; } = new();

    /// <summary>
    /// 排序
    /// </summary>
    public int Sort { get; internal set; }

    /// <summary>
    /// 获取或设置菜单对应的窗体类型
    /// </summary>
    public Type FormType { get; internal set; }
    
    /// <summary>
    /// 获取或设置在创建窗体时设置值操作
    /// </summary>
    public System.Delegate? Initializer { get; internal set; }
    
    /// <summary>
    /// 获取或设置是否立即初始化
    /// </summary>
    public bool ImmediateInit { get; internal set; }
    
    /// <summary>
    /// 获取或设置是否使用缓存功能
    /// 默认为true
    /// </summary>
    public bool UseCache { get; internal set; } = true;
}
