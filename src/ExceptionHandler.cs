/*
 * Installs process-wide handlers for unhandled exceptions on the UI thread and on other threads.
 * Both build the same message from the exception text and stack trace, pass it to a
 * caller-supplied callback or the console writer, and can optionally show it in a message box.
 */
using System;
using System.Windows.Forms;

namespace WinForm.Core;

public static class ExceptionHandler
    {
        // 声明一个委托类型，接受异常对象和错误信息
        public delegate void ExceptionHandlerDelegate(Exception ex, string errorMessage);

        // 设置全局异常处理程序
        public static void UseExceptionHandler(bool showMessageBox = true, ExceptionHandlerDelegate customHandler = null)
        {
            // 处理界面线程异常
            Application.ThreadException += (sender, e) => Application_ThreadException(e.Exception, showMessageBox, customHandler);

            // 处理后台线程异常
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => CurrentDomain_UnhandledException((Exception)e.ExceptionObject, showMessageBox, customHandler);
        }

        // 界面线程异常处理
        private static void Application_ThreadException(Exception ex, bool showMessageBox, ExceptionHandlerDelegate customHandler)
        {
            // Built before the callback so the callback and the message box get identical text.
            string errorMessage = $"发生错误: {ex.Message}\n\n堆栈跟踪:\n{ex.StackTrace}";

            // 使用自定义异常处理方法
            (customHandler ?? defaultHandler)(ex, errorMessage);

            // 是否弹出消息框
            if (showMessageBox)
            {
                // Runs after the callback, so a callback that throws keeps the box from appearing.
                MessageBox.Show(errorMessage);
            }
        }

        // 后台线程异常处理
        private static void CurrentDomain_UnhandledException(Exception ex, bool showMessageBox, ExceptionHandlerDelegate customHandler)
        {
            // Reached for exceptions that no handler caught on any thread; for these the runtime
            // ends the process after handlers return.
            string errorMessage = $"发生错误: {ex.Message}\n\n堆栈跟踪:\n{ex.StackTrace}";

            // 使用自定义异常处理方法
            (customHandler ?? defaultHandler)(ex, errorMessage);

            // 是否弹出消息框
            if (showMessageBox)
            {
                MessageBox.Show(errorMessage);
            }
        }

        // 默认异常处理方法
        private static ExceptionHandlerDelegate defaultHandler = (ex, errorMessage) =>
        {
            // 默认行为：将异常信息输出到控制台
            Console.WriteLine(errorMessage);
        };
    }
