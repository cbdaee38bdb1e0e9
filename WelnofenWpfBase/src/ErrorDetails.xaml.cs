using System.Windows;

namespace Welnofen.Wpf.Base
{
    /// <summary>
    /// Shows the full error report that WelnofenError builds, read-only.
    /// </summary>
    public partial class ErrorDetails : Window
    {
        public ErrorDetails(string details)
        {
            InitializeComponent();
            DetailsBox.Text = details;
        }
    }
}
