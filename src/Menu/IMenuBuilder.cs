/*
 * Declares a fluent builder for one form type's menu entry. Each With call sets text, image,
 * caching, initializer, view models, immediate initialization or sort order and returns the
 * builder, and Build yields the config.
 */
namespace WinForm.Core.Menu;

/// <summary>
/// 菜单构建器接口，With 方法返回构建器本身以支持链式调用
/// </summary>
/// <typeparam name="TBuilder">构建器类型</typeparam>
/// <typeparam name="TForm">要构建菜单的窗体类型</typeparam>
public interface IMenuBuilder<TBuilder, TForm>
{
    TBuilder WithText(string text);

    TBuilder WithImage(Image image);

    TBuilder WithCache(bool useCache = true);

    TBuilder WithInitializer(Action<TForm> initializer);

    TBuilder WithViewModels(params Type[] viewModels);

    TBuilder WithImmediateInit(bool immediateInit = true);

    TBuilder WithSort(int sort);

    /// <summary>
    /// 构建并返回菜单配置
    /// </summary>
    IMenuConfig Build();
}
