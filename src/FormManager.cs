/*
 * Shows one form at a time inside a panel as a borderless, docked child rather than a separate
 * window. Registered types are created lazily and cached per type. ShowForm<T> reuses or builds an
 * instance, clears the previous form and adds the new one to the panel. The panel's ControlAdded
 * and ControlRemoved events keep _currentForm in step when other code changes the panel directly.
 */
namespace WinForm.Core;

public class FormManager
{
    private readonly Panel _container;
    private readonly Dictionary<Type, Lazy<Form>> _formsDict = new();
    private Form? _currentForm;
    private bool _currentIsUncached;

    public FormManager(Panel container)
    {
        _container = container ?? throw new ArgumentNullException(nameof(container));
        _container.ControlAdded += Container_ControlAdded;
        _container.ControlRemoved += Container_ControlRemoved;
    }

    public void Register<T>() where T : Form, new()
    {
        // TryAdd keeps the first registration, so registering a type twice is ignored; the form
        // itself is only built on the first cached ShowForm<T>.
        _formsDict.TryAdd(typeof(T), new Lazy<Form>(() => CreateForm<T>()));
    }

    public void ShowForm<T>(bool useCache = true) where T : Form, new()
    {
        Form formToShow;

        // A cached form that was closed or disposed is replaced by a new one.
        if (useCache && _formsDict.TryGetValue(typeof(T), out var cachedForm)
            && !(cachedForm.IsValueCreated && cachedForm.Value.IsDisposed))
            formToShow = cachedForm.Value;
        else
        {
            formToShow = CreateForm<T>();
            // The already created instance is wrapped so later cached shows reuse it instead of
            // calling CreateForm again; an uncached form is disposed when it is replaced.
            if (useCache) _formsDict[typeof(T)] = new Lazy<Form>(() => formToShow);
        }

        if (_currentForm == formToShow) return;

        ClearCurrentForm();
        ConfigureForm(formToShow);
        // _currentForm is set before Controls.Add, so the ControlAdded handler sees this form as
        // current and does nothing.
        _currentForm = formToShow;
        _currentIsUncached = !useCache;
        _container.Controls.Add(formToShow);
        formToShow.Show();
    }

    private T CreateForm<T>() where T : Form, new()
    {
        return new T
        {
            TopLevel = false,
            FormBorderStyle = FormBorderStyle.None,
            Dock = DockStyle.Fill
        };
    }

    private void ConfigureForm(Form form)
    {
        // Forms made by CreateForm are already not top-level, so this only changes a form still
        // configured as a window.
        if (!form.TopLevel) return;
        form.TopLevel = false;
        form.FormBorderStyle = FormBorderStyle.None;
        form.Dock = DockStyle.Fill;
    }

    private void ClearCurrentForm()
    {
        var form = _currentForm;
        if (form is { IsDisposed: false })
        {
            form.Hide();
            _container.Controls.Remove(form);
            if (_currentIsUncached) form.Dispose();
        }
        _currentForm = null;
        _currentIsUncached = false;
    }

    private void Container_ControlAdded(object? sender, ControlEventArgs e)
    {
        if (e.Control is Form form && form != _currentForm)
        {
            ConfigureForm(form);
            ClearCurrentForm();
            // ClearCurrentForm has reset _currentIsUncached, so a form added this way counts as
            // cached and is not disposed when it is replaced.
            _currentForm = form;
        }
    }

    private void Container_ControlRemoved(object? sender, ControlEventArgs e)
    {
        // Clearing it lets a later ShowForm of the same form get past the equality check and add
        // the form to the panel again.
        if (e.Control == _currentForm) _currentForm = null;
    }

    public void Dispose()
    {
        ClearCurrentForm();
        foreach (var form in _formsDict.Values)
            if (form.IsValueCreated && !form.Value.IsDisposed)
                form.Value.Dispose();
        _formsDict.Clear();
    }
}
