using System;
using System.Threading.Tasks;

namespace Core.Crashes
{
    /// <summary>
    /// Hooks the process's unhandled exceptions: each is collected, then the process dies.
    /// Unobserved task exceptions are collected too, and end the process only when asked to.
    /// </summary>
    public class CrashHandler
    {
        readonly Action<Exception> _collect;
        readonly Action _die;
        readonly bool _dieOnUnobservedTaskException;

        public CrashHandler(Action<Exception> collect, Action die, bool dieOnUnobservedTaskException)
        {
            _collect = collect;
            _die = die;
            _dieOnUnobservedTaskException = dieOnUnobservedTaskException;
        }

        public void Init()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
        }

        void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            _collect(e.ExceptionObject as Exception ?? new Exception(Convert.ToString(e.ExceptionObject)));
            _die();
        }

        void OnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            _collect(e.Exception);
            if (_dieOnUnobservedTaskException)
                _die();
            else
                e.SetObserved();
        }
    }
}
