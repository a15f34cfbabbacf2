/*
 * Wraps plain delegates as WPF ICommand objects so that buttons and menu items can bind to
 * view-model actions. The non-generic form ignores the command parameter, while the generic form
 * casts it to T before passing it on. Neither class keeps its own event list: subscribers are
 * forwarded to CommandManager.RequerySuggested, so WPF decides when CanExecute is asked again.
 */
using System;
using System.Windows.Input;

namespace LogViewer.Commands
{
    /// <summary>
    /// A command that calls a delegate. CanExecuteChanged follows CommandManager.RequerySuggested,
    /// so bound buttons re-check CanExecute (e.g. Zoom In once a log is open).
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action m_execute;
        private readonly Func<bool> m_canExecute;

        public DelegateCommand(Action execute) : this(execute, null)
        {
        }

        /// <summary>
        /// A null canExecute leaves the command always enabled, because CanExecute tests for null
        /// first.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // RequerySuggested holds its handlers weakly, so a subscriber must keep its own
            // reference to the handler for it to stay attached.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute();
        }

        public void Execute(object parameter)
        {
            m_execute();
        }
    }

    /// <summary>
    /// A command that calls a delegate with its parameter.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> m_execute;
        private readonly Func<T, bool> m_canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // The parameter is cast to T before the predicate sees it, so a parameter of another
            // type throws InvalidCastException.
            return m_canExecute == null || m_canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            m_execute((T)parameter);
        }
    }
}
