/*
 * Data source choices: a file-source flag, a two-level device connection kind and panel expansion
 * flags. It has one get-only settings section each for file, V25 COM, Bluetooth and TCP, Modbus,
 * ARM USB and ARM TCP, so those sections are edited in place.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDataSourceConfig
	{
        bool IsDeviceConfigurationExpanded { get; set; }
        bool IsModbusQuantitiesExpanded { get; set; }
        bool IsFileSourceSelected { get; set; }
        EDeviceConnectionKindLevel1 ConnectionKindLevel1 { get; set; }
		EDeviceConnectionKindLevel2 ConnectionKindLevel2 { get; set; }
        IFileConfig FileConfig { get; }
        IV25_COM_Config V25_COM_Config { get; }
        IV25_Bluetooth_Config V25_Bluetooth_Config { get; }
        IV25_TCP_Config V25_TCP_Config { get; }
        IModbusConfig ModbusConfig { get; }
        IArm_USB_Config Arm_USB_Config { get; }
        IArm_TCP_Config Arm_TCP_Config { get; }
        void Initialize(IDataSourceConfig master);
	}
}
