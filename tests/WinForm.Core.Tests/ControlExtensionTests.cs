/*
 * Covers the control helpers both as extension methods and as the static ControlHelper and Utils
 * calls. The tests check that text, enabled state and actions are marshalled to the UI thread,
 * that corner regions are rounded, that binding picks a property by control type, and that a label
 * shows any value as text.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class ControlExtensionTests
{
    /// <summary>
    /// One string, one bool and one decimal property, so each bindable control type has a matching
    /// source.
    /// </summary>
    public class Model
    {
        public string Name { get; set; } = "Ann";
        public bool On { get; set; } = true;
        public decimal Count { get; set; } = 3;
    }

    [Fact]
    public void HelpersRunWorkerCallsOnTheUiThread()
    {
        using var form = new Form();
        var first = new TextBox();
        var second = new TextBox();
        form.Controls.Add(first);
        form.Controls.Add(second);
        // The form is shown so the controls have handles, letting calls from the worker be
        // marshalled to this thread.
        form.Show();
        var threads = new List<int>();
        void Record() => threads.Add(Thread.CurrentThread.ManagedThreadId);
        // Every helper is called from a background thread; six of the calls run a callback that
        // records the thread it ran on.
        var worker = new Thread(() =>
        {
            first.SetText("extension");
            first.SetEnabled(false);
            first.InvokeAction(Record);
            first.RaiseEvent((sender, e) => Record());
            first.PerformAction(c => Record());
            ControlHelper.SetControlText(second, "helper");
            ControlHelper.SetControlEnabled(second, false);
            ControlHelper.InvokeControlAction(second, Record);
            ControlHelper.RaiseControlEvent(second, (sender, e) => Record());
            ControlHelper.PerformControlAction(second, c => Record());
        });
        worker.Start();
        // Pumps this thread's messages while the worker waits on it, so the marshalled calls can
        // run and the worker can finish.
        while (worker.IsAlive)
            Application.DoEvents();

        Assert.Equal(("extension", false), (first.Text, first.Enabled));
        Assert.Equal(("helper", false), (second.Text, second.Enabled));
        // All six records must carry the test thread's id, so each callback ran on the UI thread
        // and not on the worker.
        Assert.Equal(Enumerable.Repeat(Thread.CurrentThread.ManagedThreadId, 6), threads);
    }

    [Fact]
    public void RoundedHelpersCutTheCorners()
    {
        // On a 40 by 40 control with radius 10, corner pixel (0, 0) must be cut away and (20, 20)
        // kept; the region is then reset so the next helper starts without one.
        static void AssertRounded(Control control)
        {
            Assert.False(control.Region.IsVisible(0, 0));
            Assert.True(control.Region.IsVisible(20, 20));
            control.Region = null;
        }
        var button = new Button { Size = new Size(40, 40) };
        var panel = new Panel { Size = new Size(40, 40) };
        var user = new UserControl { Size = new Size(40, 40) };

        ControlExtension.Rounded(button);
        AssertRounded(button);
        panel.SetRoundedCorners(10);
        AssertRounded(panel);
        user.SetRoundedCorners(new[] { 10, 10, 10, 10 });
        AssertRounded(user);
        Utils.Rounded(button, 10);
        AssertRounded(button);
        Utils.Rounded(panel, new[] { 10, 10, 10, 10 });
        AssertRounded(panel);
        Utils.SetRoundedCorners(button, 10);
        AssertRounded(button);
        Utils.SetRoundedCorners(panel, new[] { 10, 10, 10, 10 });
        AssertRounded(panel);
        Utils.SetRoundedCorners(user, 10);
        AssertRounded(user);

        // A radius array must have four entries, so two are rejected.
        Assert.Throws<ArgumentException>(() => Utils.SetRoundedCorners(panel, new[] { 10, 10 }));

        // A first radius of 0 leaves the corner at (0, 0) square, so that pixel stays visible.
        panel.SetRoundedCorners(new[] { 0, 10, 10, 10 });
        Assert.True(panel.Region.IsVisible(0, 0));
        Utils.SetRoundedCorners(panel, new[] { 0, 10, 10, 10 });
        Assert.True(panel.Region.IsVisible(0, 0));
    }

    [Fact]
    public void BindPicksThePropertyOfEachControl()
    {
        using var form = new Form();
        var model = new Model();
        var text = new TextBox();
        var controls = new Control[] { text, new CheckBox(), new ComboBox(), new NumericUpDown(), new Label() };
        form.Controls.AddRange(controls);
        // Each control gets the model property that fits it; the next check expects Bind to target
        // Text, Checked, SelectedValue, Value and Text in turn.
        var props = new[] { "Name", "On", "Name", "Count", "Name" };
        for (var i = 0; i < controls.Length; i++)
            controls[i].Bind(model, props[i]);
        // The form is shown before the text is read, so the binding has pushed the model's Name
        // into the text box.
        form.Show();

        Assert.Equal(new[] { "Text", "Checked", "SelectedValue", "Value", "Text" },
            controls.Select(c => c.DataBindings[0].PropertyName));
        Assert.Equal("Ann", text.Text);
    }

    [Fact]
    public void BindRejectsMissingInputsAndUnsupportedControls()
    {
        var model = new Model();
        // A null control, a null model and an empty property name each throw, and a Button gets
        // NotSupportedException because Bind does not support it.
        Assert.Throws<ArgumentNullException>(() => ControlExtension.Bind(null!, model, "Name"));
        Assert.Throws<ArgumentNullException>(() => new TextBox().Bind(null!, "Name"));
        Assert.Throws<ArgumentException>(() => new TextBox().Bind(model, ""));
        Assert.Throws<NotSupportedException>(() => new Button().Bind(model, "Name"));
    }

    [Fact]
    public void LabelSetTextShowsAnyValue()
    {
        var label = new Label();
        // SetText takes any object and shows its text; null becomes an empty string.
        label.SetText(42);
        Assert.Equal("42", label.Text);
        LabelExtension.SetText(label, null!);
        Assert.Equal("", label.Text);
    }
}
