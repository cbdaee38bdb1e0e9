/*
 * Supplies WPF binding converters that turn a bool into one of two stored values and back, plus
 * JSON helpers built on DataContractJsonSerializer. ValuePair holds the pair, and VisibilityToggle
 * and BooleanToggle only choose which pair. JsonHelper moves objects to and from JSON text through
 * an in-memory UTF-8 stream.
 */
using System.IO;
using System.Windows;
using System.Runtime.Serialization.Json;
using System.Windows.Data;
namespace ZENROLOR.Updater
{
    /// <summary>
    /// Binding converter that maps true and false to a pair of values, and back.
    /// </summary>
    public abstract class ValuePair<T> : IValueConverter
    {
        readonly T _trueValue;
        readonly T _falseValue;

        protected ValuePair(T trueValue, T falseValue)
        {
            _trueValue = trueValue;
            _falseValue = falseValue;
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed true selects the true value; null, false or any non-bool value yields
            // the false value.
            return value is bool && (bool)value ? _trueValue : _falseValue;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // True only when the value equals the true value, so for VisibilityToggle both
            // Collapsed and Hidden convert back to false.
            return value is T && System.Collections.Generic.EqualityComparer<T>.Default.Equals((T)value, _trueValue);
        }
    }

    public sealed class VisibilityToggle : ValuePair<Visibility>
    {
        public VisibilityToggle() : base(Visibility.Visible, Visibility.Collapsed)
        {
        }
    }

    public sealed class BooleanToggle : ValuePair<bool>
    {
        /// <summary>
        /// The pair is inverted: a bound true becomes false and false becomes true.
        /// </summary>
        public BooleanToggle() : base(false, true)
        {
        }
    }

    public static class JsonHelper
    {
        public static string SerializeObject<Tsource>(Tsource source)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                DataContractJsonSerializer dataContractJsonSerializer = new DataContractJsonSerializer(typeof(Tsource));
                dataContractJsonSerializer.WriteObject(memoryStream, source);
                // ToArray copies the whole stream whatever its Position, and the bytes are then
                // decoded as UTF-8.
                return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }

        public static object DeserializeObject<Tobject>(this string JsonString, DataContractJsonSerializerSettings settings = null)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                DataContractJsonSerializer dataContractJsonSerializer = new DataContractJsonSerializer(typeof(Tobject), settings);
                StreamWriter streamWriter = new StreamWriter(memoryStream);
                streamWriter.Write(JsonString);
                // Flush pushes the writer's buffered text into the stream; without it the stream
                // could still be empty when read.
                streamWriter.Flush();
                // Rewind so ReadObject starts at the first byte written.
                memoryStream.Position = 0L;
                // The result is typed as object, so callers cast it to Tobject.
                return dataContractJsonSerializer.ReadObject(memoryStream);
            }
        }
    }
}
