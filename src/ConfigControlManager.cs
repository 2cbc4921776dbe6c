/*
 * Keeps one configuration control per config type in a static registry keyed by that Type, and
 * stores configs as indented JSON files in a config folder under the current directory.
 * RegisterConfig creates a control and loads and binds it at once, while Initialize reloads every
 * registered control one time. GetConfig and GetConfigs read through the control only when it
 * implements the matching single or multi interface. CreateConfig and SaveConfig assign keys and
 * paths and write the files.
 */
using Config;
using Config.JSON;
using System.Text.Json;
using System.Windows.Forms;

namespace WinForm.Core;

public static class ConfigControlManager
{
    private static readonly Dictionary<Type, object> ConfigControls = new();
    /// <summary>
    /// Set once the first Initialize finishes, so later calls return at once; controls registered
    /// afterwards are loaded by RegisterConfig itself.
    /// </summary>
    private static bool _isInitialized = false;
    public static readonly string BaseConfigPath = Path.Combine(Environment.CurrentDirectory, "config");
    
    /// <summary>
    /// 初始化配置管理器
    /// </summary>
    public static void Initialize()
    {
        if (_isInitialized)
        {
            return;
        }

        // 确保配置目录存在
        if (!Directory.Exists(BaseConfigPath))
        {
            Directory.CreateDirectory(BaseConfigPath);
        }
        
        foreach (var configControl in ConfigControls)
        {
            // dynamic resolves LoadConfig and InitControlBindings at run time; an exception from
            // either, including a missing member, is swallowed and the loop moves on to the next
            // control.
            dynamic control = configControl.Value;
            try
            {
                control.LoadConfig();
                control.InitControlBindings();
            }
            catch (Exception)
            {
            }
        }
        
        _isInitialized = true;
    }
    
    /// <summary>
    /// 注册配置类型和对应的控制组件
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <typeparam name="TControl">配置控制组件类型</typeparam>
    public static void RegisterConfig<T, TControl>() 
        where T : BaseConfig, new()
        where TControl : UserControl, IConfigControl<T>, new()
    {
        var configType = typeof(T);
        
        // 如果已经注册，则直接返回
        if (ConfigControls.ContainsKey(configType))
        {
            return;
        }
        
        // 创建并保存配置控制组件
        var configControl = new TControl();
        // Stored before loading, so if LoadConfig or InitControlBindings throws, the control stays
        // registered and a repeat RegisterConfig call returns early.
        ConfigControls[configType] = configControl;
        
        // 确保配置目录存在
        if (!Directory.Exists(BaseConfigPath))
        {
            Directory.CreateDirectory(BaseConfigPath);
        }

        // 确保配置初始化
        configControl.LoadConfig();
        configControl.InitControlBindings();
    }
    
    
    /// <summary>
    /// 获取配置
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <returns>配置对象</returns>
    public static T? GetConfig<T>() where T : BaseConfig, new()
    {
        var configType = typeof(T);
        
        if (!ConfigControls.TryGetValue(configType, out var controlObj))
        {
            return null;
        }
        
        // 尝试获取单配置控制器
        if (controlObj is IConfigControl<T> singleControl)
        {
            return singleControl.GetConfig();
        }
    
        return null;
    }
    
    /// <summary>
    /// 获取配置
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <returns>配置对象</returns>
    public static List<T> GetConfigs<T>() where T : BaseConfig, new()
    {
        var configType = typeof(T);
        
        if (!ConfigControls.TryGetValue(configType, out var controlObj))
        {
            return new();
        }
        
        // 尝试获取多配置控制器
        if (controlObj is IMultiConfigControl<T> multiControl)
        {
            return multiControl.GetConfigs();
        }
    
        return new();
    }
    
    /// <summary>
    /// 创建新配置
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <returns>新创建的配置对象</returns>
    public static T CreateConfig<T>() where T : BaseConfig, new()
    {
        var config = new T();
        // The key is the type name plus the first 8 hex digits of a new GUID, e.g.
        // MyConfig_3f2a9c1b, stored as config/MyConfig_3f2a9c1b.json and written immediately.
        config.Key = typeof(T).Name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        config.ConfigPath = Path.Combine(BaseConfigPath,  config.Key + ".json");
        SaveConfig(config);
        return config;
    }
    
    /// <summary>
    /// 保存配置
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <param name="config">配置对象</param>
    public static void SaveConfig<T>(T config) where T : BaseConfig
    {
        // 确保配置路径存在
        if (string.IsNullOrEmpty(config.ConfigPath))
        {
            // A config without a path falls back to BaseConfigPath/Key.json, and the path stays on
            // the object for later saves.
            config.ConfigPath = Path.Combine(BaseConfigPath,  config.Key + ".json");
        }
        
        // 确保目录存在
        var directory = Path.GetDirectoryName(config.ConfigPath);
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
        
        // 序列化配置并保存
        var json = JsonSerializer.Serialize(config, new JsonSerializerOptions { WriteIndented = true });
        // WriteAllText replaces any existing file at the path.
        File.WriteAllText(config.ConfigPath, json);
    }
    
    /// <summary>
    /// 获取所有配置控制组件
    /// </summary>
    /// <returns>配置控制组件列表</returns>
    public static List<object> GetConfigControls()
    {
        // Returns a copy, so callers can change the list without touching the registry.
        return new(ConfigControls.Values);
    }
    
    /// <summary>
    /// 获取指定配置类型的控制组件
    /// </summary>
    /// <typeparam name="T">配置类型</typeparam>
    /// <returns>配置控制组件</returns>
    public static TControl? GetConfigControl<T, TControl>()
        where T : BaseConfig, new()
        where TControl : UserControl, IConfigControl<T>
    {
        var configType = typeof(T);
        if (ConfigControls.TryGetValue(configType, out var control))
        {
            return control as TControl;
        }
        
        return null;
    }
}
