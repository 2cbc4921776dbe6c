/*
 * Declares the contract for hosting forms as views: show or pre-create a form type under an
 * optional instance id, optionally cached. Views can also be fetched, detached into their own
 * window, removed, closed by type or cleared from the cache.
 */
namespace WinForm.Core;

/// <summary>
/// 视图管理器接口
/// </summary>
public interface IViewsManager
{
    Form? GetCachedForm(string formId);

    T ChangeView<T>(string? instanceId = null, bool useCache = true, Action<T>? formInitializer = null)
        where T : Form, new();

    void InitView<T>(string? instanceId = null, bool useCache = true) where T : Form, new();

    void InitView(Form form, string? instanceId = null, bool useCache = true);

    T? GetView<T>(string? instanceId = null) where T : Form;

    T? DetachView<T>(string? instanceId = null, string? title = null, Size? size = null,
        FormStartPosition startPosition = FormStartPosition.CenterScreen, bool removeFromCache = false)
        where T : Form;

    bool RemoveView<T>(string? instanceId = null) where T : Form;

    int CloseAllViewsOfType<T>() where T : Form;

    void ClearCache();
}
