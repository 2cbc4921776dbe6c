namespace Config;

/// <summary>
/// 配置基类，ConfigControlManager 以 new T() 创建并序列化为 JSON
/// </summary>
public class BaseConfig
{
    /// <summary>
    /// 配置键，CreateConfig 生成为 "类型名_8位十六进制"
    /// </summary>
    public string Key { get; set; } = string.Empty;

    /// <summary>
    /// 配置文件路径，为空时由 SaveConfig 按 Key 生成
    /// </summary>
    public string ConfigPath { get; set; } = string.Empty;
}
