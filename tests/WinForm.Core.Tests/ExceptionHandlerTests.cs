/*
 * Checks that a UI-thread exception raised through Application.OnThreadException reaches both the
 * ExceptionHandler callback and the Utils handler with the same formatted message, and that
 * exactly one modal box is answered.
 */
using Xunit;

namespace WinForm.Core.Tests;

public class ExceptionHandlerTests
{
    [Fact]
    public void UiThreadErrorsReachEveryHandler()
    {
        var messages = new List<string>();
        Exception? handled = null;
        ExceptionHandler.UseExceptionHandler(false, (ex, message) =>
        {
            handled = ex;
            messages.Add(message);
        });
        Utils.UseExceptionHandler(messages.Add);
        Utils.UseExceptionHandler();
        var error = new InvalidOperationException("boom");
        var boxes = MessageBoxes.Answer(DialogResult.OK, () => Application.OnThreadException(error));
        // Removes the handler that Utils.UseExceptionHandler() attached, rebuilt by name from its
        // static method, so it does not stay on the event after the test.
        Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(
            typeof(ThreadExceptionEventHandler), typeof(Utils), "Application_ThreadException");

        Assert.Same(error, handled);
        Assert.Equal(2, messages.Count);
        Assert.All(messages, m => Assert.StartsWith("发生错误: boom\n\n堆栈跟踪:", m));
        Assert.Equal(1, boxes);
    }
}
