/*
 * Read-only report of the device's communication hardware: the fieldbus module fitted, plus flags
 * for bus input support, Ethernet, serial debug and output ports, and USB device and host.
 */
namespace LordeNo.Contracts.DataSource
{
  using LordeNo.Contracts.Common;

  public interface ICommunicationEquipment
  {
    IReadOnlyFluxusProperty<EFieldbusType> FieldbusModule { get; }

    IReadOnlyFluxusProperty<bool> IsInputsViaBusSupported { get; }

    IReadOnlyFluxusProperty<bool> IsEthernetEquipped { get; }

    IReadOnlyFluxusProperty<bool> IsSerialDebugEquipped { get; }

    IReadOnlyFluxusProperty<bool> IsSerialOutputEquipped { get; }

    IReadOnlyFluxusProperty<bool> IsUsbDeviceEquipped { get; }

    IReadOnlyFluxusProperty<bool> IsUsbHostEquipped { get; }
  }
}
