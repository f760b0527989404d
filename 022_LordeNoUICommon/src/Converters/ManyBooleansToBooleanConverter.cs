using System;
using System.Linq;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Dieser Konverter bildet eine bool. logische Und- Kombinationsbedingung von beliebig vielen booleans ab.
    /// </summary>
    public class ManyBooleansToBooleanConverter : IMultiValueConverter
    {
        /// <summary>
        /// Es ergibt sich true, wenn alle Parameter wahr sind, ansonsten false.
        /// Im Fall von values == null oder values.Length == 0 kommt false raus
        /// </summary>
        /// <param name="values">Array von Booleans</param>
        /// <param name="targetType">TargetTyp im XAML muss bool sein</param>
        /// <param name="parameter">Nicht benötigt</param>
        /// <param name="culture">Nicht benötigt</param>
        /// <returns>True wenn Syntax erfüllt ist (siehe z.B. Konverter für1 Visibility) und values.Length == parameter.Length</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Wenn values null ist bzw. values.Length =0, dann false
            if (values == null)
            {
                // Null, an empty array or a non-string parameter all yield false, so AND over zero
                // values is never true.
                return false;
            }

            if (values.Length == 0)
            {
                return false;
            }

            //Prüfung, ob Parameter gültig
            if (parameter == null || !(parameter is string))
            {
                return false;
            }

            string formula = (string)parameter;

            //Im Fall einer UND-Verknüpfung (alle Boolenschen Parameter müssen wahr sein)?
            switch (formula)
            {
                // In each formula a non-bool element at any position makes the result false, even
                // where the other values would decide it.
                case "AND":
                    // for all elements...
                    for (int i = 0; i < values.Length; i++)
                    {
                        // test element is a bool
                        if (!(values[i] is bool))
                        {
                            return false;
                        }
                        // if false, return
                        var elem = (bool)values[i];

                        if (!elem)
                        {
                            return false;
                        }
                    }

                    // True only when every value is true.
                    return true;
                case "NegateAND":
                    //Im Fall einer UND-Verknüpfung (alle Boolenschen Parameter müssen false sein)?
                    // for all elements...
                    for (int i = 0; i < values.Length; i++)
                    {
                        // test element is a bool
                        if (!(values[i] is bool))
                        {
                            return false;
                        }
                        // if true, return
                        bool elem = (bool)values[i];
                        bool elemIsFalse = !elem;
                        if (!elemIsFalse)
                        {
                            return false;
                        }
                    }

                    // True only when every value is false.
                    return true;
                // The loop stops at the first true, so a non-bool after it is not inspected and
                // does not turn the result false.
                case "OR":
                    //Im Fall einer ODER-Verknüpfung (mindestens ein Boolenscher Parameter muss wahr sein)?
                    // for all elements...
                    for (int i = 0; i < values.Length; i++)
                    {
                        // test element is a bool
                        if (!(values[i] is bool))
                        {
                            return false;
                        }
                        // if true, return
                        bool elem = (bool)values[i];
                        if (elem)
                        {
                            return true;
                        }
                    }

                    return false;
                case "SeriesSelectionActive":
                    #region Formel für SeriesSelectionActive (zwei Werte)
                    // Holds unless the second flag is set while the first is not: with values
                    // {false, true} the result is false.
                    if (values.Length != 2)
                    {
                        return false;
                    }

                    if (!(values[0] is bool))
                    {
                        return false;
                    }

                    if (!(values[1] is bool))
                    {
                        return false;
                    }

                    bool valueAtPos0 = (bool)values[0];
                    bool valueAtPos1 = (bool)values[1];

                    return !valueAtPos1 || valueAtPos0;
                #endregion
                case "SeriesSelectionCompare":
                    #region Formel für SeriesSelectionCompare (drei Werte)
                    // Requires the first flag, and then either the third flag unset or the second
                    // set; e.g. {true, false, true} gives false.
                    if (values.Length != 3)
                    {
                        return false;
                    }

                    if (!(values[0] is bool))
                    {
                        return false;
                    }

                    if (!(values[1] is bool))
                    {
                        return false;
                    }

                    if (!(values[2] is bool))
                    {
                        return false;
                    }

                    bool valueAtPos0Comp = (bool)values[0];
                    bool valueAtPos1Comp = (bool)values[1];
                    bool valueAtPos2Comp = (bool)values[2];

                    return valueAtPos0Comp && (!valueAtPos2Comp || valueAtPos1Comp);
                #endregion
            }

            //Eine Ziffernfolge als Parameter bestehend aus 0 und 1 ist auch möglich, z.B. 101 im Fall von values[3]
            int amountOf0In = parameter.ToString().Count(x => x == char.Parse("0"));
            int amountOf1In = parameter.ToString().Count(x => x == char.Parse("1"));
            int sumOf0And1 = amountOf0In + amountOf1In;

            // The pattern must consist only of 0 and 1 and be as long as the value array;
            // otherwise the result is false.
            if (sumOf0And1 == parameter.ToString().Length && sumOf0And1 == values.Length)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // test element is a bool
                    if (!(values[i] is bool))
                    {
                        return false;
                    }

                    // if false, return
                    bool value = (bool)values[i];
                    char sign = parameter.ToString()[i];
                    bool isTrue = sign == char.Parse("1");
                    if (value != isTrue)
                    {
                        return false;
                    }
                }

                return true;
            }

            // Patterns with other characters or a wrong length land here as false.
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
