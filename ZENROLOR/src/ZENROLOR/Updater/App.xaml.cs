/*
 * Copies the software name, version and process id from the first three command-line arguments
 * into a view model, then shows the updater window bound to it.
 */
using System.Windows;
using ZENROLOR.Updater.ViewModels;

namespace ZENROLOR.Updater
{
    /// <summary>
    /// Started by the program to update: ZENROLOR.Updater.exe &lt;SoftwareName&gt; &lt;Version&gt; &lt;ProcessId&gt;
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Fewer than three arguments throws IndexOutOfRangeException, and a non-numeric third
            // argument makes int.Parse throw FormatException.
            var viewModel = new MainWindowViewModel
            {
                SoftwareName = e.Args[0],
                Version = e.Args[1],
                ProcessId = int.Parse(e.Args[2])
            };

            new MainWindow(viewModel).Show();
        }
    }
}
