/*
 * A Button with two string dependency properties, Text and Symbol, that templates or bindings can
 * show next to the button content. Their CLR setters also raise INotifyPropertyChanged, so
 * listeners hear about changes made in code.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Welnofen.Wpf.Base
{
    public class ImageButton : Button, INotifyPropertyChanged
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(ImageButton),
            new FrameworkPropertyMetadata()
        );

        [Localizable(true)]

        public string Text
        {
            get => (string)GetValue(TextProperty);
            // Only assignments through this wrapper raise PropertyChanged. Bindings, styles and
            // XAML call SetValue directly and skip it.
            set
            {
                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register(
            "Symbol",
            typeof(string),
            typeof(ImageButton),
            new FrameworkPropertyMetadata()
        );


        [Localizable(true)]

        public string Symbol
        {
            get => (string)GetValue(SymbolProperty);
            set
            {
                SetValue(SymbolProperty, value);
                OnPropertyChanged(nameof(Symbol));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The ?. check means that when there are no subscribers the event is null and nothing
            // is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
