/*
 * Tests ViewsManager, which hosts forms in a panel, keyed by type and an optional instance id.
 * ChangeView reuses a cached form unless it is disposed or caching is off, runs the initializer
 * only when it creates a form, and hides the previous view. InitView caches a form without showing
 * it, and DetachView turns a hosted view into a top-level window. Remove, close-by-type, clear and
 * dispose free the forms.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class ViewsManagerTests
{
    [Fact]
    public void ChangeViewShowsCachedViewsInThePanel()
    {
        var panel = new Panel();
        using var views = new ViewsManager(panel);
        var inits = 0;
        // The second call returns the cached form, so the initializer runs only once.
        var first = views.ChangeView<ViewA>(formInitializer: f => inits++);
        Assert.Same(first, views.ChangeView<ViewA>(formInitializer: f => inits++));
        Assert.Equal(1, inits);
        // Instance id "2" keys a separate ViewA, and showing it hides the first one.
        var second = views.ChangeView<ViewA>("2");

        Assert.NotSame(first, second);
        Assert.Equal((false, true), (first.Visible, second.Visible));
        Assert.Same(panel, second.Parent);
        Assert.Same(second, views.GetView<ViewA>("2"));
        // Without an instance id, the cache key is the type's full name.
        Assert.Same(first, views.GetCachedForm(typeof(ViewA).FullName!));
        Assert.Null(views.GetView<ViewB>());
    }

    [Fact]
    public void ChangeViewReplacesADisposedFormAndSkipsTheCacheWhenAsked()
    {
        var panel = new Panel();
        using var views = new ViewsManager(panel);
        var first = views.ChangeView<ViewA>();
        // A disposed cached form is replaced, and the initializer runs for the new one.
        first.Dispose();
        var inits = 0;
        var replaced = views.ChangeView<ViewA>(formInitializer: f => inits++);
        Assert.NotSame(first, replaced);
        Assert.Equal(1, inits);
        Assert.Same(replaced, views.GetView<ViewA>());

        // Uncached forms are never stored, and showing another uncached one disposes the previous
        // one.
        var fresh = views.ChangeView<ViewB>(useCache: false);
        Assert.NotSame(fresh, views.ChangeView<ViewB>(useCache: false));
        Assert.True(fresh.IsDisposed);
        Assert.Null(views.GetView<ViewB>());
    }

    [Fact]
    public void InitViewCachesWithoutShowing()
    {
        var panel = new Panel();
        using var views = new ViewsManager(panel);
        views.InitView<ViewA>();
        var form = new ViewB();
        views.InitView(form, "x");
        // With useCache false nothing is stored under "y", and none of the InitView calls adds
        // anything to the panel.
        views.InitView(new ViewB(), "y", useCache: false);

        Assert.NotNull(views.GetView<ViewA>());
        Assert.Same(form, views.GetView<ViewB>("x"));
        Assert.Null(views.GetView<ViewB>("y"));
        Assert.Empty(panel.Controls);
        Assert.Throws<ArgumentNullException>(() => views.InitView(null!));
    }

    [Fact]
    public void DetachViewFloatsTheViewIntoItsOwnWindow()
    {
        var panel = new Panel();
        using var views = new ViewsManager(panel);
        var form = views.ChangeView<ViewA>();
        // Detaching takes the form out of the panel and makes it top-level with the given title
        // and size; it stays cached unless removeFromCache is set, and a type with nothing cached
        // gives null.
        var detached = views.DetachView<ViewA>(title: "Float", size: new Size(320, 240))!;

        Assert.Same(form, detached);
        Assert.True(detached.TopLevel);
        Assert.Empty(panel.Controls);
        Assert.Equal(("Float", new Size(320, 240)), (detached.Text, detached.Size));
        Assert.Same(form, views.GetView<ViewA>());
        Assert.Null(views.DetachView<ViewB>());

        views.DetachView<ViewA>(removeFromCache: true);
        Assert.Null(views.GetView<ViewA>());
        // The test disposes the form itself because the form has left both the panel and the
        // cache.
        form.Dispose();
    }

    [Fact]
    public void RemovingViewsDisposesThem()
    {
        var panel = new Panel();
        var views = new ViewsManager(panel);
        var a = views.ChangeView<ViewA>();
        var a1 = views.ChangeView<ViewA>("1");
        var b = views.ChangeView<ViewB>();
        // RemoveView returns true only when it removed something, and it disposes that form;
        // CloseAllViewsOfType counts both ViewA instances, the default one and "1".
        Assert.True(views.RemoveView<ViewB>());
        Assert.False(views.RemoveView<ViewB>());
        Assert.True(b.IsDisposed);
        Assert.Equal(2, views.CloseAllViewsOfType<ViewA>());
        Assert.True(a.IsDisposed && a1.IsDisposed);
        Assert.Empty(panel.Controls);

        var old = views.ChangeView<ViewA>("old");
        var current = views.ChangeView<ViewB>();
        // ClearCache disposes the hidden form "old" while the shown ViewB stays cached.
        views.ClearCache();
        Assert.True(old.IsDisposed);
        Assert.Same(current, views.GetView<ViewB>());

        // Disposing the manager disposes the view that is still cached.
        views.Dispose();
        Assert.True(current.IsDisposed);
    }
}
