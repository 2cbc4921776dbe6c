/*
 * Keeps a cache of forms keyed by type name, or by type name plus an instance id, and shows one of
 * them at a time inside a panel as a borderless, docked child. ChangeView<T> and InitView fill the
 * cache, and ChangeView<T> passes the chosen form to ShowForm. DetachView<T> turns a cached form
 * back into its own window. Cached forms that are switched away from are only hidden and stay in
 * the panel, while a shown form not in the cache is disposed when replaced. RemoveView<T>,
 * CloseAllViewsOfType<T>, ClearCache and Dispose remove and dispose cached forms.
 */
using SolleRa.Helper;

namespace WinForm.Core;

/// <summary>
/// 添加视图管理器
/// </summary>
public class ViewsManager : IViewsManager, IDisposable
{
    // 窗体容器
    private readonly Panel _container;
    /// <summary>
    /// Each key is the type's FullName, falling back to Name, or FullName plus "_" and the instance
    /// id; the lookup methods all build it the same way.
    /// </summary>
    private readonly Dictionary<string, Form> _formsDictionary = new();
    private Form? _currentForm;
    private bool _disposed;


    /// <summary>
    /// 创建带容器的视图管理器（运行时容器）
    /// </summary>
    public ViewsManager(Panel container)
    {
        _container = container ?? throw new ArgumentNullException(nameof(container));
    }

    /// <summary>
    /// 从缓存获取视图
    /// </summary>
    /// <param name="formId"></param>
    /// <returns></returns>
    public Form? GetCachedForm(string formId)
    {
        // Unlike GetView<T>, this returns a stored form even when it has been disposed, and null
        // only when the key is missing; formId must be the full key.
        return _formsDictionary.GetValueOrDefault(formId);
    }

    /// <summary>
    /// 显示指定的窗体
    /// 什么时候使用DetachView?当前只缓存了一个要操作显示的视图
    /// </summary>
    /// <typeparam name="T">要显示的窗体类型</typeparam>
    /// <param name="instanceId">窗体id</param>
    /// <param name="useCache">是否使用缓存可以避免创建新的窗体实例,可以沿用之前的状态值</param>
    /// <param name="formInitializer">初始化窗体</param>
    public T ChangeView<T>(string? instanceId = null, bool useCache = true, Action<T>? formInitializer = null)
        where T : Form, new()
    {
        var formType = typeof(T);
        // For a type App.OrderForm, a null instanceId gives the key "App.OrderForm" and instanceId
        // "3" gives "App.OrderForm_3", so each id caches its own instance.
        var key = instanceId == null ? formType.FullName ?? formType.Name : $"{formType.FullName}_{instanceId}";

        Form form;
        // formInitializer runs only when a new instance is built, so a reused cached form keeps
        // its earlier state.
        if (useCache && _formsDictionary.TryGetValue(key, out var cachedForm))
        {
            form = cachedForm;
            // 检查缓存的窗体是否已被释放
            if (form.IsDisposed)
            {
                form = new T();
                formInitializer?.Invoke((T)form);
                _formsDictionary[key] = form; // 替换成新实例
            }
        }
        else
        {
            // With useCache false a fresh form is built every call and kept out of the cache;
            // ShowForm disposes it once another view replaces it.
            form = new T();
            formInitializer?.Invoke((T)form);
            if (useCache)
            {
                _formsDictionary[key] = form; // 添加到缓存
            }
        }

        ShowForm(form);
        return (T)form;
    }

    /// <summary>
    /// 初始化视图到ViewManager统一管理
    /// </summary>
    /// <param name="instanceId">窗体id</param>
    /// <param name="useCache">是否使用缓存</param>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <exception cref="ArgumentNullException"></exception>
    public void InitView<T>(string? instanceId = null, bool useCache = true) where T : Form, new()
    {
        InitView(new T(), instanceId, useCache);
    }

    /// <summary>
    /// 初始化视图到ViewManager统一管理
    /// </summary>
    /// <param name="form">窗体实例</param>
    /// <param name="instanceId">窗体id</param>
    /// <param name="useCache">是否使用缓存</param>
    /// <exception cref="ArgumentNullException"></exception>
    public void InitView(Form form, string? instanceId = null, bool useCache = true)
    {
        if (form is null)
        {
            Logger.Log.Error("ViewsManager 调用方法失败: InitView", new ArgumentNullException(nameof(form)));
            throw new ArgumentNullException(nameof(form));
        } 
        
        if (useCache)
        {
            
            var formType = form.GetType();
            // The key comes from the runtime type of form, so it matches what GetView<T> looks up
            // for that exact type.
            var key = instanceId == null ? formType.FullName ?? formType.Name : $"{formType.FullName}_{instanceId}";
            
            // A different form already cached under the same key is disposed, unless it is
            // shown; then it is disposed when another view replaces it.
            if (_formsDictionary.TryGetValue(key, out var old) && old != form && old != _currentForm) old.Dispose();
            _formsDictionary[key] = form;
            Logger.Log.Info("ViewManager 初始化视图 " + formType.Name + " 成功.");
        } 
    }
    
    /// <summary>
    /// 获取缓存视图
    /// </summary>
    /// <param name="instanceId">对应的实例Id，null为单例</param>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <returns></returns>
    public T? GetView<T>(string? instanceId = null) where T : Form
    {
        var formType = typeof(T);
        var key = instanceId == null
            ? formType.FullName ?? formType.Name
            : $"{formType.FullName}_{instanceId}";

        // A disposed entry is treated as missing here but stays in the dictionary until
        // ChangeView<T> replaces it or a removal method deletes it.
        if (_formsDictionary.TryGetValue(key, out var form) && !form.IsDisposed)
        {
            return form as T;
        }

        return null;
    }

    /// <summary>
    /// 显示指定的窗体
    /// </summary>
    /// <param name="form"></param>
    private void ShowForm(Form form)
    {
        // Asking for the form that is already current returns before anything is hidden, so
        // nothing changes on screen.
        if (_currentForm == form) return;

        ControlHelper.InvokeControlAction(_container, () =>
        {
            if (_currentForm != null && !_currentForm.IsDisposed)
            {
                // A cached previous form is hidden but left in the panel's controls, so switching
                // back only needs Show and BringToFront; an uncached one is disposed.
                _currentForm.Hide();
                if (!_formsDictionary.ContainsValue(_currentForm)) _currentForm.Dispose();
            }
            
            _currentForm = form;

            // 设置显示属性
            form.FormBorderStyle = FormBorderStyle.None;
            // TopLevel must be false before the form gets a parent, because a top-level form
            // cannot be a child control.
            form.TopLevel = false;
            form.Parent = _container;
            form.ControlBox = false;
            form.Dock = DockStyle.Fill;

            // Setting Parent already puts the form into the panel's Controls, so this check keeps
            // it from being added twice.
            if (!_container.Controls.Contains(form))
            {
                _container.Controls.Add(form);
            }

            form.Show();
            // Hidden cached forms stay in the panel, so BringToFront puts this one on top of the
            // z-order.
            form.BringToFront();
            
            Logger.Log.Debug($"显示窗体{form.Name}");
        }); 
    }

    /// <summary> 
    /// 将缓存中的窗口解除附着，使其浮动到独立窗口
    /// </summary>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <param name="instanceId">instanceId</param>
    /// <param name="title">新窗口标题</param>
    /// <param name="size">新窗口尺寸</param>
    /// <param name="startPosition">新窗口启动位置</param>
    /// <param name="removeFromCache">是否从缓存中彻底移除</param>
    public T? DetachView<T>(string? instanceId = null, string? title = null, Size? size = null,
        FormStartPosition startPosition = FormStartPosition.CenterScreen, bool removeFromCache = false)
        where T : Form
    {
        var form = GetView<T>(instanceId);
        // A missing or disposed view returns null with nothing changed.
        if (form == null) return null;

        ControlHelper.InvokeControlAction(_container, () =>
        {
            if (_currentForm == form)
            {
                // Clearing _currentForm keeps the next ShowForm from hiding the floating window,
                // or from disposing it once it has been removed from the cache.
                _currentForm = null;
            }

            // The form leaves the panel before TopLevel is set to true, since a top-level form
            // cannot stay a child control.
            _container.Controls.Remove(form);

            form.TopLevel = true;
            form.Parent = null;
            form.FormBorderStyle = FormBorderStyle.Sizable;
            form.ControlBox = true;
            form.Dock = DockStyle.None;

            if (!string.IsNullOrEmpty(title))
                form.Text = title;

            if (size.HasValue)
                form.Size = size.Value;

            form.StartPosition = startPosition;
        });
        
        // Without removeFromCache the form stays cached, so a later ChangeView<T> with the same id
        // takes it back into the panel, where ShowForm sets TopLevel, Parent and Dock again.
        if (removeFromCache)
        {
            var formType = typeof(T);
            var key = instanceId == null
                ? formType.FullName ?? formType.Name
                : $"{formType.FullName}_{instanceId}";
            _formsDictionary.Remove(key);
        }

        form.Show();

        return form;
    }

    /// <summary>
    /// 从缓存中移除指定窗口
    /// </summary>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <param name="instanceId">窗口id</param>
    /// <returns>是否成功移除</returns>
    public bool RemoveView<T>(string? instanceId = null) where T : Form
    {
        var formType = typeof(T);
        var key = instanceId == null
            ? formType.FullName ?? formType.Name
            : $"{formType.FullName}_{instanceId}";

        if (_formsDictionary.TryGetValue(key, out var form))
        {
            if (form == _currentForm)
            {
                _currentForm = null;
            }

            if (!form.IsDisposed)
            {
                _container.Controls.Remove(form);
                form.Dispose();
            }

            // The form is disposed unless it already was, and the entry is removed either way;
            // false means no entry had that key.
            return _formsDictionary.Remove(key);
        }

        return false;
    }

    /// <summary>
    /// 按类型关闭所有实例化的窗口
    /// </summary>
    /// <typeparam name="T">窗口类型</typeparam>
    /// <returns>关闭的窗口数量</returns>
    public int CloseAllViewsOfType<T>() where T : Form
    {
        var formType = typeof(T);
        // Matches the key without an instance id and every key made from FullName plus "_", such
        // as App.OrderForm and App.OrderForm_3. The keys are copied with ToList because entries
        // are removed while looping.
        var keysToRemove = _formsDictionary
            .Where(kv => kv.Key.StartsWith(formType.FullName + "_") || kv.Key == formType.FullName)
            .Select(kv => kv.Key)
            .ToList();

        var count = 0;
        // Entries are counted even when their form was already disposed.
        foreach (var key in keysToRemove)
        {
            if (_formsDictionary.TryGetValue(key, out var form))
            {
                if (form == _currentForm)
                {
                    _currentForm = null;
                }
                
                if (!form.IsDisposed)
                { 
                    _container.Controls.Remove(form); 
                    form.Dispose();
                }
                _formsDictionary.Remove(key);
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// 释放未使用的视图
    /// </summary>
    public void ClearCache()
    {
        // 清理所有不是当前显示的窗体
        foreach (var key in _formsDictionary.Keys.ToList())
        {
            // The loop runs over a copy of the keys because entries are removed inside it; forms
            // already disposed are skipped and keep their entries.
            var form = _formsDictionary[key];
            if (form != _currentForm && !form.IsDisposed)
            {
                _container.Controls.Remove(form);
                form.Dispose();
                _formsDictionary.Remove(key);
            }
        }

        // 保留当前显示的窗体
        if (_currentForm != null && !_currentForm.IsDisposed)
        {
            // GetFormKey returns the key the current form is stored under, so a cached current
            // form is written back unchanged; a current form not in the dictionary is added under
            // its type name.
            var currentKey = GetFormKey(_currentForm);
            _formsDictionary[currentKey] = _currentForm;
        }
    }

    /// <summary>
    /// 获取窗体对应的key
    /// </summary>
    /// <param name="form"></param>
    /// <returns></returns>
    private string GetFormKey(Form form)
    {
        var entry = _formsDictionary.FirstOrDefault(kv => kv.Value == form);
        // FirstOrDefault scans the values one by one; with no match the default pair has a null
        // Key, so the type's FullName, then Name, is used.
        return entry.Key ?? form.GetType().FullName ?? form.GetType().Name;
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 释放资源的受保护方法
    /// </summary>
    /// <param name="disposing">是否正在释放</param>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                // 释放所有缓存的窗体
                foreach (var form in _formsDictionary.Values)
                {
                    // Only forms in the dictionary are disposed here; afterwards the dictionary is
                    // emptied and the manager has no current form.
                    if (!form.IsDisposed)
                    {
                        form.Dispose();
                    }
                }

                _formsDictionary.Clear();

                _currentForm = null;
            }

            _disposed = true;
        }
    }
}
