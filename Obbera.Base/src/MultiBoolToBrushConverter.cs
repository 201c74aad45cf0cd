/*
 * Chooses a brush for a multi-binding by pairing each bound value with the DictionaryEntry at the
 * same position in the converter parameter. It returns the first entry whose boolean key equals
 * its value.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Obbera.Base
{
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class MultiBoolToBrushConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert( object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            var colorMappers = parameter as System.Collections.DictionaryEntry[];
            if( colorMappers == null || colorMappers.Length <= 0 )
                throw new ArgumentException( "Invalid XAMLDefinition, must be array of DictionaryEntry", "ConverterParameter" );

            if( values.Length != colorMappers.Length )
                throw new ArgumentException( "Different number of Bindings and ConverterParameter values, must be exact the same count", "ConverterParameter" );

            for( int i = 0; i < values.Count(); i++ )
            {
                // Example: values {false, true} with entries {True:"Red"}, {True:"Green"} skip
                // index 0 and return a brush parsed from "Green". Values that are not bool are
                // skipped, and if nothing matches the result is null.
                bool key = System.Convert.ToBoolean( colorMappers[i].Key );
                if( values[i] is bool && (bool)values[i] == key )
                {
                    // A Value that is not a string, such as a Brush, is returned as it is. Only
                    // strings go through BrushConverter.
                    if( !( colorMappers[i].Value is string ) )
                        return colorMappers[i].Value;

                    BrushConverter conv = new BrushConverter();

                    return conv.ConvertFromString( colorMappers[i].Value as string );
                }
            }

            return null;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
