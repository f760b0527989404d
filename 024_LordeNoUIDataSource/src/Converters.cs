/*
 * Three WPF value converters turn connection and auto-read enum values into display text or a
 * Visibility for one-way bindings. Two of them map enum members to localized strings from the UI
 * resource class and fall back to an empty string for any input they do not recognise. The third
 * compares a connection kind against a string passed as the converter parameter. Each ConvertBack
 * throws, so bindings using these converters must not write back to the source.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using LordeNo.UI.Common;
using LordeNo.Localization.UI;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.DataSource
{
  using UI = LordeNo.Localization.UI.UI;

  public class DeviceLevel2KindToStringConverter : IValueConverter
  {

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // A null or a value of any other type yields an empty string rather than an exception, so an
      // unset binding shows blank text.
      if (!(value is EDeviceConnectionKindLevel2 )) {
        return String.Empty;
      }

      EDeviceConnectionKindLevel2 connectionKind = (EDeviceConnectionKindLevel2 )value;

      // Each of the six listed kinds maps to its own localized string; for example, Modbus_RTU
      // yields the DataSourceViewConnectionDeviceModbusRTU text.
      switch (connectionKind) {
        case EDeviceConnectionKindLevel2.COM:
          return UI.DataSourceViewConnectionDeviceCOM;
        case EDeviceConnectionKindLevel2.Bluetooth:
          return UI.DataSourceViewConnectionDeviceBluetooth;
        case EDeviceConnectionKindLevel2.TCP:
          return UI.DataSourceViewConnectionDeviceTCP;
        case EDeviceConnectionKindLevel2.USB:
          return UI.DataSourceViewConnectionDeviceUSB;
        case EDeviceConnectionKindLevel2.Modbus_RTU:
          return UI.DataSourceViewConnectionDeviceModbusRTU;
        case EDeviceConnectionKindLevel2.Modbus_TCP:
          return UI.DataSourceViewConnectionDeviceModbusTCP;

        // An enum value outside the listed members, such as one cast from an integer, also falls
        // back to empty text.
        default:
          return String.Empty;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Only source-to-target conversion is supported; a TwoWay or OneWayToSource binding would
      // throw here.
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// One converter serves two unrelated enum types, and the value's runtime type picks which set of
  /// localized labels is used. The same converter can therefore be bound to either the on-connect
  /// setting or the snap auto-read setting.
  /// </summary>
  public class AutoReadEnumToStringConverter : IValueConverter
  {

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value is EAutoReadOnConnect ) {
        EAutoReadOnConnect autoRead = (EAutoReadOnConnect )value;

        switch (autoRead) {
          case EAutoReadOnConnect.No:
            return UI.DataSourceViewDeviceReadOnConnectNo;
          case EAutoReadOnConnect.Setup:
            return UI.DataSourceViewDeviceReadOnConnectSetup;
          case EAutoReadOnConnect.SetupAndSnaps:
            return UI.DataSourceViewDeviceReadOnConnectSetupAndSnaps;
          case EAutoReadOnConnect.Everything:
            return UI.DataSourceViewDeviceReadOnConnectEverything;

          default:
            return String.Empty;
        }

      } else if (value is EAutoReadSnaps ) {
        // EAutoReadSnaps has labels for No, Monitoring and Always; any other value gives empty
        // text.
        EAutoReadSnaps autoReadSnaps = (EAutoReadSnaps )value;

        switch (autoReadSnaps) {
          case EAutoReadSnaps.No:
            return UI.DataSourceViewDeviceReadOnMakeSnapNo;
          case EAutoReadSnaps.Monitoring:
            return UI.DataSourceViewDeviceReadOnMakeSnapMonitoring;
          case EAutoReadSnaps.Always:
            return UI.DataSourceViewDeviceReadOnMakeSnapAlways;

          default:
            return String.Empty;
        }
      }

      // This is reached for null or for any type other than the two enums.
      return String.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

  /// <summary>
  /// The string parameter given in the binding decides which kinds are visible, so one converter
  /// serves every panel; an unknown parameter string collapses the element.
  /// </summary>
  public class ConnectionKindToVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (!(value is EConnectionKind )) {
        return Visibility.Collapsed;
      }

      // A missing or non-string parameter collapses the element instead of failing.
      if (parameter == null || !(parameter is string )) {
        return Visibility.Collapsed;
      }

      EConnectionKind connectionKind = (EConnectionKind )value;
      string wantedConnectionKind = (string )parameter;

      // Matching is exact and case-sensitive. For example, "NotUSB" with ARM_TCP gives Visible,
      // while "usb" falls to the default and gives Collapsed.
      switch (wantedConnectionKind) {
        case "File":
          return connectionKind == EConnectionKind.None ? Visibility.Visible : Visibility.Collapsed;
        case "Device":
          // Every kind other than the file source (None) counts as a device.
          return connectionKind != EConnectionKind.None ? Visibility.Visible : Visibility.Collapsed;
        // Both Modbus transports are grouped here, so a panel shared by Modbus_COM and Modbus_TCP
        // needs only this one parameter.
        case "Modbus":
          if (connectionKind == EConnectionKind.Modbus_COM || connectionKind == EConnectionKind.Modbus_TCP) {
            return Visibility.Visible;
          }
          return Visibility.Collapsed;
        case "USB":
          return connectionKind == EConnectionKind.ARM_USB ? Visibility.Visible : Visibility.Collapsed;
        case "NotUSB":
          return connectionKind != EConnectionKind.ARM_USB ? Visibility.Visible : Visibility.Collapsed;
        case "V25_COM":
          return connectionKind == EConnectionKind.V25_COM ? Visibility.Visible : Visibility.Collapsed;
        case "V25_Bluetooth":
          return connectionKind == EConnectionKind.V25_Bluetooth ? Visibility.Visible : Visibility.Collapsed;
        case "V25_TCP":
          return connectionKind == EConnectionKind.V25_TCP ? Visibility.Visible : Visibility.Collapsed;
        case "Modbus_COM":
          return connectionKind == EConnectionKind.Modbus_COM ? Visibility.Visible : Visibility.Collapsed;
        case "Modbus_TCP":
          return connectionKind == EConnectionKind.Modbus_TCP ? Visibility.Visible : Visibility.Collapsed;
        case "Arm_TCP":
          return connectionKind == EConnectionKind.ARM_TCP ? Visibility.Visible : Visibility.Collapsed;
        // Only the Modbus kinds, ARM_USB and ARM_TCP have monitoring settings; the COM, Bluetooth
        // and TCP V25 kinds do not.
        case "HasMonitoringSettings":
          if (connectionKind == EConnectionKind.Modbus_COM || connectionKind == EConnectionKind.Modbus_TCP || connectionKind == EConnectionKind.ARM_USB || connectionKind == EConnectionKind.ARM_TCP) {
            return Visibility.Visible;
          }
          return Visibility.Collapsed;
        default:
          return Visibility.Collapsed;
      }
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

}
