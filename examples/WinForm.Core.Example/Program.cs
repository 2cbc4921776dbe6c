/*
 * Installs the library's exception handler, then runs the main window's message loop.
 */
using WinForm.Core;

namespace Example;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        ExceptionHandler.UseExceptionHandler();
        Application.Run(new MainWindow());
    }
}
