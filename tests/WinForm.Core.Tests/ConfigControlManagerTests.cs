/*
 * Exercises the static ConfigControlManager with a multi-config editor, a single-config editor and
 * a config type that is never registered. It covers registration with its load and binding calls,
 * reads by config type, and where CreateConfig and SaveConfig write JSON under BaseConfigPath.
 */
using Config;
using Config.JSON;
using Xunit;

namespace WinForm.Core.Tests;

public class AppConfig : BaseConfig
{
    public string Name { get; set; } = "app";
}

public class SingleConfig : BaseConfig
{
}

public class UnusedConfig : BaseConfig
{
}

/// <summary>
/// Counts LoadConfig and InitControlBindings calls so the test can tell how often the manager
/// drives them; GetConfig yields "one" and GetConfigs adds "two".
/// </summary>
public class AppConfigControl : UserControl, IMultiConfigControl<AppConfig>
{
    public int Loads;
    public int Bindings;
    public void LoadConfig() => Loads++;
    public void InitControlBindings() => Bindings++;
    public AppConfig GetConfig() => new() { Name = "one" };
    public List<AppConfig> GetConfigs() => new() { GetConfig(), new AppConfig { Name = "two" } };
}

public class SingleConfigControl : UserControl, IConfigControl<SingleConfig>
{
    public void LoadConfig() { }
    public void InitControlBindings() { }
    public SingleConfig GetConfig() => new() { Key = "single" };
}

public class ConfigControlManagerTests
{
    [Fact]
    public void RegisteredEditorIsLoadedAndReadBack()
    {
        // Starts with no config folder, so the later existence check shows that Initialize
        // recreates it.
        if (Directory.Exists(ConfigControlManager.BaseConfigPath))
            Directory.Delete(ConfigControlManager.BaseConfigPath, true);
        ConfigControlManager.RegisterConfig<AppConfig, AppConfigControl>();
        // Registering the same pair twice must still leave one editor that was loaded and bound
        // once, as the (1, 1) check shows.
        ConfigControlManager.RegisterConfig<AppConfig, AppConfigControl>();
        var control = ConfigControlManager.GetConfigControl<AppConfig, AppConfigControl>()!;
        Assert.Equal((1, 1), (control.Loads, control.Bindings));
        Assert.Equal("one", ConfigControlManager.GetConfig<AppConfig>()!.Name);
        // The multi-config editor's GetConfigs list comes back in its own order.
        Assert.Equal(new[] { "one", "two" }, ConfigControlManager.GetConfigs<AppConfig>().Select(c => c.Name));
        Assert.Contains(control, ConfigControlManager.GetConfigControls());

        Directory.Delete(ConfigControlManager.BaseConfigPath, true);
        // Initialize runs twice after the folder is deleted, and the expected counts of 2 mean one
        // more load and bind across both calls.
        ConfigControlManager.Initialize();
        ConfigControlManager.Initialize();
        Assert.True(Directory.Exists(ConfigControlManager.BaseConfigPath));
        Assert.Equal((2, 2), (control.Loads, control.Bindings));
    }

    [Fact]
    public void ReadsGiveNullOrEmptyWhereNothingFits()
    {
        ConfigControlManager.RegisterConfig<SingleConfig, SingleConfigControl>();
        Assert.Equal("single", ConfigControlManager.GetConfig<SingleConfig>()!.Key);
        // A single-config editor feeds GetConfig but not GetConfigs; an unregistered type gives
        // null and an empty list.
        Assert.Empty(ConfigControlManager.GetConfigs<SingleConfig>());
        Assert.Null(ConfigControlManager.GetConfig<UnusedConfig>());
        Assert.Empty(ConfigControlManager.GetConfigs<UnusedConfig>());
        // Clearing the list that GetConfigControls returns must leave the manager's own
        // registrations in place.
        ConfigControlManager.GetConfigControls().Clear();
        Assert.NotEmpty(ConfigControlManager.GetConfigControls());
    }

    [Fact]
    public void CreateConfigWritesKeyedJsonAtOnce()
    {
        var config = ConfigControlManager.CreateConfig<AppConfig>();
        // The key is the type name, an underscore and eight lowercase hex digits, and the file
        // already holds the default Name when CreateConfig returns.
        Assert.Matches("^AppConfig_[0-9a-f]{8}$", config.Key);
        Assert.Equal(Path.Combine(ConfigControlManager.BaseConfigPath, config.Key + ".json"), config.ConfigPath);
        Assert.Contains("\"Name\": \"app\"", File.ReadAllText(config.ConfigPath));
    }

    [Fact]
    public void SaveConfigWritesIndentedJsonToItsPath()
    {
        var config = new AppConfig { Key = "Saved", Name = "saved" };
        ConfigControlManager.SaveConfig(config);
        // With ConfigPath empty, SaveConfig fills it in as BaseConfigPath/Key.json.
        Assert.Equal(Path.Combine(ConfigControlManager.BaseConfigPath, "Saved.json"), config.ConfigPath);
        // Carriage returns are stripped so the two-space indent check holds with either line
        // ending.
        Assert.Contains("\n  \"Name\": \"saved\"", File.ReadAllText(config.ConfigPath).Replace("\r", ""));

        // A path inside a missing subfolder must still be written, so SaveConfig creates the
        // folder.
        config.ConfigPath = Path.Combine(ConfigControlManager.BaseConfigPath, "sub", "other.json");
        ConfigControlManager.SaveConfig(config);
        Assert.True(File.Exists(config.ConfigPath));
    }
}
