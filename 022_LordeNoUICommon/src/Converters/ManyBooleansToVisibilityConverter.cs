using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Konvertiert beliebig viele boolsche Parameter in die Visibility bzw. addiert beliebig viele
    /// boolsche Parameter logisch entweder als UND oder ODER
    /// Achtung, als Binding dürfen nur Properties verwendet werden, nicht der Result-Wert von z.B. einem Command (IsEnabled).
    /// </summary>
    public class ManyBooleansToVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// Es ergibt sich "Visible", wenn alle Parameter wahr sind. Ansonsten wird immer "Collapsed" zurückgegeben.
        /// </summary>
        /// <param name="values">Array von Booleans</param>
        /// <param name="targetType">TargetTyp im XAML muss Visibility sein</param>
        /// <param name="parameter">Parameter vom Typ string (entweder Formel 1101 bzw. 101 oder AND oder OR )</param>
        /// <param name="culture">Nicht benötigt</param>
        /// <returns>Visible, wenn Syntax erfüllt ist und values.Length == parameter.Length</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Wenn values null ist bzw. values.Length =0, dann false
            if (values == null)
            {
                // Null, an empty array or a non-string parameter collapse the element.
                return Visibility.Collapsed;
            }

            if (values.Length == 0)
            {
                return Visibility.Collapsed;
            }

            // Prüfung, ob Parameter gültig
            if (parameter == null || !(parameter is string))
            {
                return Visibility.Collapsed;
            }

            string formula = (string)parameter;

            // Im Fall einer UND-Verknüpfung (alle Boolenschen Parameter müssen wahr sein)
            switch (formula)
            {
                // Same formulas as the boolean converter minus the two series formulas; a non-bool
                // value always collapses the element.
                case "AND":
                    // for all elements...
                    for (int i = 0; i < values.Length; i++)
                    {
                        // test element is a bool
                        if (!(values[i] is bool))
                        {
                            return Visibility.Collapsed;
                        }
                        // if false, return
                        bool elem = (bool)values[i];

                        if (!elem)
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    return Visibility.Visible;
                case "NegateAND":
                    //Im Fall einer UND-Verknüpfung (alle Boolenschen Parameter müssen false sein)?
                    // for all elements...
                    for (int i = 0; i < values.Length; i++)
                    {
                        // test element is a bool
                        if (!(values[i] is bool))
                        {
                            return Visibility.Collapsed;
                        }
                        // if true, return
                        bool elem = (bool)values[i];
                        bool elemIsFalse = !elem;
                        if (!elemIsFalse)
                        {
                            return Visibility.Collapsed;
                        }
                    }

                    return Visibility.Visible;
                // Visible as soon as any value is true; values after the first true are not
                // checked.
                case "OR":
                    //Im Fall einer ODER-Verknüpfung (mindestens ein Boolenscher Parameter muss wahr sein)?
                    // for all elements...
                    for (int i = 0; i < values.Length; i++)
                    {
                        // test element is a bool
                        if (!(values[i] is bool))
                        {
                            return Visibility.Collapsed;
                        }
                        // if true, return
                        bool elem = (bool)values[i];
                        if (elem)
                        {
                            return Visibility.Visible;
                        }
                    }

                    return Visibility.Collapsed;
            }

            //Eine Ziffernfolge als Parameter bestehend aus 0 und 1 ist auch möglich, z.B. 101 im Fall von values[3]
            int amountOf0In = parameter.ToString().Count(x => x == char.Parse("0"));
            int amountOf1In = parameter.ToString().Count(x => x == char.Parse("1"));
            int sumOf0And1 = amountOf0In + amountOf1In;

            // A pattern of the wrong length or with other characters collapses the element.
            if (sumOf0And1 == parameter.ToString().Length && sumOf0And1 == values.Length)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // test element is a bool
                    if (!(values[i] is bool))
                    {
                        return Visibility.Collapsed;
                    }

                    // if false, return
                    bool value = (bool)values[i];
                    char sign = parameter.ToString()[i];
                    bool isTrue = sign == char.Parse("1");
                    if (value != isTrue)
                    {
                        return Visibility.Collapsed;
                    }
                }

                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
