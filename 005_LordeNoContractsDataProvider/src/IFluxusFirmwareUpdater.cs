/*
 * Shows a modal firmware update dialog, taking the culture to use.
 */
using System.Windows;

namespace LordeNo.Contracts.DataProvider
{
    public interface IFluxusFirmwareUpdater
    {
        void ShowFirmwareUpdateDialogModal(System.Globalization.CultureInfo culture);
    }
}
