namespace Example;

/// <summary>
/// A second, plain view.
/// </summary>
public class NotesView : Form
{
    public NotesView()
    {
        Controls.Add(new Label { Text = "Notes: pick Grid to see the table again.", Dock = DockStyle.Fill });
    }
}
