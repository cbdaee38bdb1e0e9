/*
 * Shows an exception in a modal window that binds to its own properties. The constructor fills in
 * the code, type and message and wires up three commands, and the static Show methods create the
 * window on a suitable thread. View details opens an ErrorDetails dialog, send error hands a
 * mailto URI to the shell, and cancel closes the window with a false result. Each step shows its
 * own exceptions in a MessageBox titled with the failing method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
    
namespace Welnofen.Wpf.Base
{
    public partial class WelnofenError : Window, INotifyPropertyChanged
    {
        public Exception Exception { get; private set; }
        public string Source { get; private set; }

        private string _message;
        private string _errorCode;
        private string _errorType;

        public string ErrorCode
        {
            get => _errorCode;
            set { _errorCode = value; OnPropertyChanged(nameof(ErrorCode)); }
        }

        public string ErrorType
        {
            get => _errorType;
            set { _errorType = value; OnPropertyChanged(nameof(ErrorType)); }
        }

        public string Message
        {
            get => _message;
            set { _message = value; OnPropertyChanged(nameof(Message)); }
        }

        private ICommand _viewDetailsCommand;
        private ICommand _sendErrorCommand;
        private ICommand _cancelCommand;

        public ICommand ViewDetailsCommand
        {
            get => _viewDetailsCommand;
            set { _viewDetailsCommand = value; OnPropertyChanged(nameof(ViewDetailsCommand)); }
        }

        public ICommand SendErrorCommand
        {
            get => _sendErrorCommand;
            set { _sendErrorCommand = value; OnPropertyChanged(nameof(SendErrorCommand)); }
        }

        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set { _cancelCommand = value; OnPropertyChanged(nameof(CancelCommand)); }
        }

        public WelnofenError
        (
            string source,
            Exception exception
        )
        {
            try
            {
                InitializeComponent();
                // Setting DataContext to the window itself lets the XAML bind directly to
                // ErrorCode, Message and the command properties.
                DataContext = this;
                Exception = exception;
                Source = source;
                // ErrorCode is the source string's hash code in uppercase hex, so a hash of 255
                // becomes "FF". A null source throws here, the catch shows it, and the properties
                // and commands after this line stay unset.
                ErrorCode = Source.GetHashCode().ToString("X");
                ErrorType = exception.GetType().FullName;
                Message = exception.Message;

                ViewDetailsCommand = new ReplyCommand
                (
                    ViewDetailsCommand_Reply,
                    item => true
                );

                SendErrorCommand = new ReplyCommand
                (
                    SendErrorCommand_Reply,
                    item => true
                );

                CancelCommand = new ReplyCommand
                (
                    CancelCommand_Reply,
                    item => true
                );
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.ToString(), "WelnofenError.WelnofenError");
            }
        }

        private void ViewDetailsCommand_Reply(object obj)
        {
            try
            {
                List<string> innerTypes = new List<string>();
                var current = Exception;
                // Walks the InnerException chain from the outermost exception down, so the list
                // holds one type name per nested exception and is empty when there is none.
                while (current.InnerException != null)
                {
                    innerTypes.Add(current.InnerException.GetType().FullName);
                    current = current.InnerException;
                }

                // The first inner type follows a newline and four spaces, and later ones follow a
                // newline and a tab. Exception.ToString adds the stack traces.
                string details =
                    $"ErrorCode : {ErrorCode}\r\nSource : {Source}\r\nMessage : {Message}\r\nHResult : {Exception.HResult}\r\nError type : {Exception.GetType().FullName}\r\nInner types : \r\n    {string.Join("\r\n\t", innerTypes)}\r\n\r\nDetails : {Exception}\r\n";

                var w = new ErrorDetails(details)
                {
                    Owner = this
                };
                w.ShowDialog();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.ToString(), "WelnofenError.ViewDetailsCommand_Reply");
            }
        }
        private void SendErrorCommand_Reply(object obj)
        {
            try
            {
                // Each part is escaped with Uri.EscapeDataString so spaces, line breaks and
                // ampersands in the text cannot break the mailto query.
                string mail = string.Format("mailto:?subject={0}&body={1}",
                    Uri.EscapeDataString($"Error {ErrorCode}"),
                    Uri.EscapeDataString($"Source : {Source}\r\nMessage : {Message}\r\n\r\nDetails : {Exception}\r\n"));
                // Starting a mailto URI asks the system to open its default mail handler. Any
                // failure lands in the catch below.
                System.Diagnostics.Process.Start(mail);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.ToString(), "WelnofenError.SendErrorCommand_Reply");
            }
        }

        private void CancelCommand_Reply(object obj)
        {
            try
            {
                // Setting DialogResult closes a window opened with ShowDialog and makes that call
                // return false.
                this.DialogResult = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.ToString(), "WelnofenError.CancelCommand_Reply");
            }
        }

        public static void Show(Window owner, string source, Exception exception)
        {
            // Without an owner, the window is built and shown on the calling thread, which must be
            // able to host WPF windows.
            if (owner == null)
            {
                var w = new WelnofenError(source, exception)
                {
                    Owner = owner
                };
                w.ShowDialog();
            }
            else
            {
                // Dispatcher.Invoke runs the dialog on the owner's UI thread and blocks the caller
                // until it closes, so background threads can report errors.
                owner.Dispatcher.Invoke
                    (() =>
                    {
                        var w = new WelnofenError(source, exception)
                        {
                            Owner = owner
                        };
                        w.ShowDialog();
                    }
                    );
            }
        }

        public static void Show(string source, Exception exception)
        {
            Show(null, source, exception);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
