/*
 * Describes one editable transducer. It has a name, sensor type, selected other-transducer entry,
 * serial number, sound path count and two unit-bearing lengths. It also has operations that take
 * the transducer from the device or the device library, create a new other-transducer, compute the
 * transducer distance and fetch fallback values.
 */
using System;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicTransducer : IEditState
	{
		string Name { get; }
		ITransmitterValue<ETransducerSensorToUse> TransducerType { get; }
		/// <summary>
		/// This is the only settable member here, so callers replace the other-transducer selection
		/// directly.
		/// </summary>
		ILogicOtherTransducer SelectedOtherTransducer { get; set; }
		ITransmitterValue<string> SerialNumber { get; }
		ITransmitterValue<uint> SoundPathNumber { get; }
		ITransmitterValue CableLength { get; }
		ITransmitterValue TransducerDistance { get; }
		ITransducerModelBuilder ModelBuilder { get; }
		event EventHandler SelectedTransducerChanged;

		void SetTransducerAsFoundByDevice();
		void SetTransducerFromDeviceLibrary();
		void CreateAndSetNewOtherTransducer();
		void PrepareCalculateOptimalTransducerDistance();
		bool CalculateOptimalTransducerDistance();
		bool GetFallbackValues(out IExtendedTransducerFallbackValues fallbackValues);
	}
}
