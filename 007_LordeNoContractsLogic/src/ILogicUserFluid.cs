/*
 * A user-defined fluid that is also a library fluid and a named user medium. It refers back to its
 * source fluid and to the measurement points that use it. It carries a device-binding state, an id
 * type and an id, and has equality checks against another fluid or against a descriptor-and-hash.
 */
using System.Collections.Generic;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicUserFluid : ILogicUserMedium, IEditState, ILibraryFluid
	{
		IEnumerable<ILogicMeasurementPoint> MeasurementPoints { get; }

		EUserFluidType UserFluidType { get; }

		IUserFluid SourceUserFluid { get; }

		EBoundToDeviceState BoundToDeviceState { get; }

		UserFluidIdType IdType { get; }
		/// <summary>
		/// Each User value has a matching Activate flag below and an unprefixed counterpart, all of
		/// them unit-bearing doubles.
		/// </summary>
		ITransmitterValue UserAnalyticWorkingPoint { get; }
		ITransmitterValue UserDensityAtBc { get; }
		ITransmitterValue UserFlowCalibrationFactor { get; }

		ITransmitterValue AnalyticWorkingPoint { get; }
		ITransmitterValue DensityAtBc { get; }
		ITransmitterValue FlowCalibrationFactor { get; }

		ITransmitterValue<bool> ActivateUserAnalyticWorkingPoint { get; }
		ITransmitterValue<bool> ActivateUserDensityAtBc { get; }
		ITransmitterValue<bool> ActivateUserFlowCalibrationFactor { get; }

		string Id { get; }
		bool IsEqual(ILogicUserFluid fluid2);
		bool IsEqual(IDescriptorAndHash fluid2DescriptorAndHash);
	}
}
