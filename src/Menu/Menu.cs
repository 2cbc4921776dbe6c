using System.Collections.Generic;
using System.Windows.Forms;

namespace WinForm.Core.Menu;

/// <summary>
/// 菜单构建器工厂类，提供菜单构建的入口方法
/// </summary>
public static class Menu
{
    /// <summary>
    /// 为指定的窗体类型创建菜单构建器
    /// </summary>
    /// <typeparam name="TForm">要构建菜单的窗体类型，必须继承自Form并具有无参构造函数</typeparam>
    /// <returns>返回配置好的菜单构建器实例，可用于链式创建菜单</returns>
    public static MenuBuilder<TForm> For<TForm>() where TForm : System.Windows.Forms.Form, new() => new MenuBuilder<TForm>();
}

/// <summary>
/// 菜单构建器类，用于以流畅接口方式构建菜单配置
/// </summary>
/// <typeparam name="TForm">要构建菜单的窗体类型，必须继承自Form并具有无参构造函数</typeparam>
public class MenuBuilder<TForm> : IMenuBuilder<MenuBuilder<TForm>, TForm>
    where TForm : System.Windows.Forms.Form, new()
{
    /// <summary>
    /// 菜单配置对象，存储构建过程中设置的所有菜单属性
    /// </summary>
    private readonly MenuConfig _config = new();

    /// <summary>
    /// 初始化菜单构建器，设置当前构建的窗体类型
    /// </summary>
    public MenuBuilder() => _config.FormType = typeof(TForm);

    /// <summary>
    /// 设置菜单项显示的文本
    /// </summary>
    /// <param name="text">菜单项文本内容</param>
    /// <returns>返回当前菜单构建器实例，支持链式调用</returns>
    public MenuBuilder<TForm> WithText(string text)
    {
        // Each With call overwrites the earlier value; calling one twice keeps only the last.
        _config.Text = text;
        return this;
    }
    
    /// <summary>
    /// 设置菜单项显示的图片
    /// </summary>
    /// <param name="image">菜单项图片</param>
    /// <returns>返回当前菜单构建器实例，支持链式调用</returns>
    public MenuBuilder<TForm> WithImage(Image image)
    {
        _config.Image = image;
        return this;
    }

    /// <summary>
    /// 设置菜单是否使用缓存功能
    /// </summary>
    /// <param name="useCache">指定是否启用菜单缓存，默认为true（启用）</param>
    /// <returns>返回当前菜单构建器实例，支持链式调用</returns>
    public MenuBuilder<TForm> WithCache(bool useCache = true)
    {
        _config.UseCache = useCache;
        return this;
    }

    /// <summary>
    /// 设置菜单打开的窗体的初始化操作
    /// </summary>
    /// <param name="initializer">初始化操作</param>
    /// <returns>返回当前菜单构建器实例，支持链式调用</returns>
    public MenuBuilder<TForm> WithInitializer(Action<TForm> initializer)
    {
        // The typed Action<TForm> is stored as a plain Delegate, so readers of the config must
        // cast it back to the form type.
        _config.Initializer = initializer;
        return this;
    }

    /// <summary>
    /// 添加监听的VM属性变化
    /// </summary>
    /// <param name="viewModels"></param>
    /// <returns>返回当前菜单构建器实例，支持链式调用</returns>
    public MenuBuilder<TForm> WithViewModels(params Type[] viewModels)
    {
        // Replaces any earlier list rather than appending; calling with no arguments leaves an
        // empty list.
        _config.ViewModels = new List<Type>(viewModels);
        return this;
    }

    /// <summary>
    /// 设定弹窗之类的需要立即初始化的窗口
    /// </summary>
    /// <param name="immediateInit">设置立即初始化,可以加载过程中获取</param>
    /// <returns></returns>
    public MenuBuilder<TForm> WithImmediateInit(bool immediateInit=true)
    {
        _config.ImmediateInit = immediateInit;
        return this;
    }
    
    /// <summary>
    /// tab页添加排序
    /// </summary>
    /// <param name="sort"></param>
    /// <returns></returns>
    public MenuBuilder<TForm> WithSort(int sort)
    {
        _config.Sort = sort;
        return this;
    }

    /// <summary>
    /// 构建并返回配置好的菜单配置对象
    /// </summary>
    /// <returns>返回处理后的菜单配置接口，可用于注册到菜单系统</returns>
    public IMenuConfig Build()
    {
        // Returns the builder's own config object rather than a copy, so With calls after Build
        // still change the returned config.
        return _config;
    }
}
