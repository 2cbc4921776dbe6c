/*
 * Builds the example's main window: a top bar of buttons above a fill panel that a ViewsManager
 * uses to host one view at a time. Each menu entry pairs a built menu config with a lambda that
 * calls ChangeView for its form type. The buttons are added in the configs' Sort order, and the
 * grid view is shown first.
 */
using WinForm.Core;
using WinForm.Core.Menu;

namespace Example;

/// <summary>
/// The main window: a menu bar of two buttons that switch the panel between the two views.
/// </summary>
public class MainWindow : ComplexForm
{
    private readonly ViewsManager _views;

    public MainWindow()
    {
        Text = "WinForm.Core example";
        ClientSize = new Size(480, 320);
        var panel = new Panel { Dock = DockStyle.Fill };
        var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
        Controls.Add(panel);
        Controls.Add(bar);
        _views = new ViewsManager(panel);

        var menus = new List<(IMenuConfig Config, Action Show)>
        {
            (WinForm.Core.Menu.Menu.For<NotesView>().WithText("Notes").WithSort(2).Build(),
                () => _views.ChangeView<NotesView>()),
            (WinForm.Core.Menu.Menu.For<GridView>().WithText("Grid").WithSort(1).Build(),
                () => _views.ChangeView<GridView>()),
        };
        // Sort 1 puts the Grid button before Notes, even though Notes is listed first.
        foreach (var menu in menus.OrderBy(m => m.Config.Sort))
        {
            var button = new Button { Text = menu.Config.Text, AutoSize = true };
            button.Click += (_, _) => menu.Show();
            bar.Controls.Add(button);
        }
        _views.ChangeView<GridView>();
    }
}
