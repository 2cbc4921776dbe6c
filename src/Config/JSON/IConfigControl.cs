namespace Config.JSON;

/// <summary>
/// 配置控制组件接口，由调用方的 UserControl 实现并交给 ConfigControlManager.RegisterConfig
/// </summary>
/// <typeparam name="T">配置类型</typeparam>
public interface IConfigControl<T>
{
    /// <summary>
    /// 加载配置
    /// </summary>
    void LoadConfig();

    /// <summary>
    /// 初始化控件绑定
    /// </summary>
    void InitControlBindings();

    /// <summary>
    /// 获取配置
    /// </summary>
    T GetConfig();
}
