using System.Collections.Generic;

namespace WinForm.Core.Menu;

/// <summary>
/// 菜单配置接口，MenuBuilder.Build() 返回的菜单配置
/// </summary>
public interface IMenuConfig
{
    /// <summary>
    /// 菜单显示的文本
    /// </summary>
    string Text { get; }

    /// <summary>
    /// 菜单显示的图片
    /// </summary>
    System.Drawing.Image? Image { get; }

    /// <summary>
    /// 菜单使用的监听VM
    /// </summary>
    List<Type> ViewModels { get; }

    /// <summary>
    /// 排序
    /// </summary>
    int Sort { get; }

    /// <summary>
    /// 菜单对应的窗体类型
    /// </summary>
    Type FormType { get; }

    /// <summary>
    /// 创建窗体时的初始化操作
    /// </summary>
    System.Delegate? Initializer { get; }

    /// <summary>
    /// 是否立即初始化
    /// </summary>
    bool ImmediateInit { get; }

    /// <summary>
    /// 是否使用缓存功能
    /// </summary>
    bool UseCache { get; }
}
