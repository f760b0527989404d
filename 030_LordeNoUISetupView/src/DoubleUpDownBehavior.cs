/*
 * Filters keystrokes typed into a DoubleUpDown once its RestrictInput attached property is set to
 * true. The change callback attaches or detaches a PreviewTextInput handler. That handler marks
 * unwanted text as handled, so the control never receives it. Text gets through only if it starts
 * with a numeric character or equals the current culture's decimal separator or negative sign. The
 * decimal separator is also blocked when the control's FormatString allows no fractional digits.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace LordeNo.UI.SetupView
{
    public static class DoubleUpDownBehavior
    {
        public static readonly DependencyProperty RestrictInputProperty =

            DependencyProperty.RegisterAttached(
                "RestrictInput",
                typeof(bool),
                typeof(DoubleUpDownBehavior),
                new UIPropertyMetadata(
                    false, OnRestrictInputChanged));

        public static bool GetRestrictInput(DependencyObject ctrl)
        {
            return (bool)ctrl.GetValue(RestrictInputProperty);
        }

        public static void SetRestrictInput(
            DependencyObject ctrl,
            bool value)
        {
            ctrl.SetValue(RestrictInputProperty, value);
        }

        private static void OnRestrictInputChanged(
            DependencyObject depObj,
            DependencyPropertyChangedEventArgs e)
        {
            // Set on any other element, the property is stored but has no effect.
            var doubleUpDown = depObj as DoubleUpDown;
            if (doubleUpDown == null)
                return;

            if (!(e.NewValue is bool))
                return;

            if ((bool)e.NewValue)
            {
                doubleUpDown.PreviewTextInput += OnPreviewTextInput;
            }
            else
            {
                doubleUpDown.PreviewTextInput -= OnPreviewTextInput;
            }
        }

        private static void OnPreviewTextInput(
            object sender,
            TextCompositionEventArgs e)
        {
            var decSeparator =
                CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            var negative =
                CultureInfo.CurrentCulture.NumberFormat.NegativeSign;

            // Only the first character is tested, so multi-character text such as "5a" passes. A
            // lone negative sign or separator is accepted here wherever the caret is.
            if (
                string.IsNullOrEmpty(e.Text)
                ||
                (
                    !char.IsNumber(e.Text[0])
                    && !e.Text.Equals(decSeparator)
                    && !e.Text.Equals(negative)
                ))
            {
                e.Handled = true;
                return;
            }

            var dud = sender as DoubleUpDown;
            if (dud == null)
            {
                e.Handled = true;
                return;
            }

            try
            {
                int digitsAfterDecimalSeparator;

                // Takes the first digit run of FormatString as the fractional digit count, so "F2"
                // gives 2 and "F0" gives 0. A format with no digits, such as "N", fails the parse
                // and blocks every keystroke.
                var success = int.TryParse(
						Regex.Match(dud.FormatString, @"\d+").Value,
						out digitsAfterDecimalSeparator);

                if (!success)
                {
                    e.Handled = true;
                    return;
                }

                //
                // You can't start with the decimal separator if no digits are
                // allowed after the decimal separator.
                //
                if ((digitsAfterDecimalSeparator == 0) && e.Text.Equals(decSeparator))
                    e.Handled = true;
            }
            catch (Exception)
            {
                e.Handled = true;
            }
        }
    }
}
