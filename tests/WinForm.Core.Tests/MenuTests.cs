/*
 * Checks that Menu.For<T>() carries every With value into the built config, keeping the same image
 * and initializer instances, and that a config built with no With calls uses the cache and lists
 * no view models.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class MenuTests
{
    [Fact]
    public void BuildCarriesTheConfiguredValues()
    {
        using var image = new Bitmap(4, 4);
        Action<ViewA> initializer = form => form.Text = "init";
        var config = Menu.Menu.For<ViewA>().WithText("A").WithImage(image).WithCache(false)
            .WithInitializer(initializer).WithViewModels(typeof(string), typeof(int))
            .WithImmediateInit().WithSort(3).Build();

        Assert.Equal(typeof(ViewA), config.FormType);
        Assert.Equal(("A", 3, false, true), (config.Text, config.Sort, config.UseCache, config.ImmediateInit));
        Assert.Same(image, config.Image);
        Assert.Same(initializer, config.Initializer);
        // The view model types keep the order they were passed in.
        Assert.Equal(new[] { typeof(string), typeof(int) }, config.ViewModels);

        var plain = Menu.Menu.For<ViewB>().Build();
        Assert.True(plain.UseCache);
        Assert.Empty(plain.ViewModels);
    }
}
