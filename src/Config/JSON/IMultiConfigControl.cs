namespace Config.JSON;

/// <summary>
/// 多配置控制组件接口
/// </summary>
/// <typeparam name="T">配置类型</typeparam>
public interface IMultiConfigControl<T> : IConfigControl<T>
{
    /// <summary>
    /// 获取全部配置
    /// </summary>
    List<T> GetConfigs();
}
