/*
 * Binds the window to the given view model and closes it when OnClose fires, ignoring the result.
 */
using System.Windows;
using ZENROLOR.Updater.ViewModels;

namespace ZENROLOR.Updater
{
    public partial class MainWindow : Window
    {
        public MainWindow(MainWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            viewModel.OnClose += result => Close();
        }
    }
}
