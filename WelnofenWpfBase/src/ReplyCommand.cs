/*
 * Wraps delegates as an ICommand so buttons can bind to methods without a command class for each
 * action.
 */
using System;
using System.Windows.Input;

namespace Welnofen.Wpf.Base
{
    public class ReplyCommand : ICommand
    {
        /// <summary>
        /// Forwarding to CommandManager.RequerySuggested lets WPF recheck CanExecute after input
        /// and focus changes, so nothing needs to raise the event by hand.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public ReplyCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// A null canExecute means the command is always enabled.
        /// </summary>
        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);
        public void Execute(object parameter) => execute(parameter);
    }
}
