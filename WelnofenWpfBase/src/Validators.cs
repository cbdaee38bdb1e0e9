/*
 * Defines an attached boolean IsRequired flag that any UIElement can carry, read and written
 * through the static accessors, defaulting to false.
 */
using System.Windows;

namespace Welnofen.Wpf.Base
{
    public class Validators
    {
        /// <summary>
        /// AffectsRender makes a change of the flag trigger a new render pass.
        /// </summary>
        public static readonly DependencyProperty IsRequiredProperty =
            DependencyProperty.RegisterAttached("IsRequired", typeof(bool), typeof(Validators), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public static void SetIsRequired(UIElement element, bool value)
        {
            element.SetValue(IsRequiredProperty, value);
        }

        public static bool GetIsRequired(UIElement element)
        {
            return (bool)element.GetValue(IsRequiredProperty);
        }
    }
}
