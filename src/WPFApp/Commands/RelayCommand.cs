/*
 * Wraps a required execute delegate and an optional predicate as a WPF ICommand. CanExecuteChanged
 * forwards subscriptions to CommandManager.RequerySuggested, so WPF re-checks CanExecute whenever
 * it suggests a requery.
 */
using System;
using System.Windows.Input;
using System.Runtime.CompilerServices;
namespace WPFApp.Commands
{
    internal class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelayCommand(Action<object> execute): this(execute, null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always executable; otherwise the parameter is
            // passed to the predicate unchanged.
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // This class never raises the event itself; handlers run when CommandManager
                // raises RequerySuggested, such as after input or focus changes.
                CommandManager.RequerySuggested += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter)
        {
            _execute(parameter);
        }

    }
}
