/*
 * Tests FormManager, which hosts forms in a panel one at a time. Cached forms are reused as
 * non-top-level children. A disposed form or one shown without the cache is replaced by a new
 * instance. A form added to the panel from outside becomes the shown one, and disposing the
 * manager empties the panel and disposes the shown form.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class ViewA : Form
{
}

public class ViewB : Form
{
}

public class FormManagerTests
{
    [Fact]
    public void ShowFormHostsOneCachedFormAtATime()
    {
        var panel = new Panel();
        var manager = new FormManager(panel);
        manager.Register<ViewA>();
        manager.ShowForm<ViewA>();
        var first = Assert.IsType<ViewA>(Assert.Single(panel.Controls.Cast<Control>()));
        // ViewB is shown without Register, so ShowForm does not need registration.
        manager.ShowForm<ViewB>();
        Assert.IsType<ViewB>(Assert.Single(panel.Controls.Cast<Control>()));
        manager.ShowForm<ViewA>();
        Assert.Same(first, Assert.Single(panel.Controls.Cast<Control>()));
        Assert.False(first.TopLevel);

        // Once the cached form is disposed, the next ShowForm must build a new, live one.
        first.Dispose();
        manager.ShowForm<ViewA>();
        Assert.False(Assert.IsType<ViewA>(Assert.Single(panel.Controls.Cast<Control>())).IsDisposed);
    }

    [Fact]
    public void ShowFormWithoutCacheMakesAFreshForm()
    {
        var panel = new Panel();
        var manager = new FormManager(panel);
        manager.ShowForm<ViewB>();
        var cached = panel.Controls[0];
        manager.ShowForm<ViewA>();
        manager.ShowForm<ViewB>();
        Assert.Same(cached, panel.Controls[0]);
        // With useCache false, ShowForm puts a new ViewB in place of the cached one, and that new
        // form is disposed once another view is shown.
        manager.ShowForm<ViewB>(useCache: false);
        var fresh = Assert.Single(panel.Controls.Cast<Control>());
        Assert.NotSame(cached, fresh);
        manager.ShowForm<ViewA>();
        Assert.True(fresh.IsDisposed);
    }

    [Fact]
    public void FormAddedToThePanelBecomesCurrentAndDisposeClearsIt()
    {
        var panel = new Panel();
        var manager = new FormManager(panel);
        manager.ShowForm<ViewA>();
        var shown = (Form)panel.Controls[0];
        var added = new ViewB { TopLevel = false };
        panel.Controls.Add(added);
        // Adding a form directly leaves it as the panel's only child, so the form shown before it
        // was taken out.
        Assert.Same(added, Assert.Single(panel.Controls.Cast<Control>()));

        manager.ShowForm<ViewA>();
        Assert.Same(shown, Assert.Single(panel.Controls.Cast<Control>()));
        manager.Dispose();
        Assert.Empty(panel.Controls);
        Assert.True(shown.IsDisposed);
    }
}
