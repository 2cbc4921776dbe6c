/*
 * Exposes one shared log4net logger; the static constructor gives its repository a basic console
 * configuration before first use.
 */
using log4net;
using log4net.Config;

namespace SolleRa.Helper;

/// <summary>
/// 日志，log4net 在首次使用时配置为输出到控制台
/// </summary>
public static class Logger
{
    static Logger()
    {
        BasicConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly));
        Log = LogManager.GetLogger(typeof(Logger));
    }

    public static ILog Log { get; }
}
