/*
 * Holds the typed blobs that make up one device setup and converts them to and from a Setup data
 * object. The constructor runs post-load adjustments on calculation channel blobs. It also adjusts
 * the device setup blob when any physical channel asks for it. GetData reads each blob into a
 * Setup. Update writes a Setup back, appending user fluid, concentration, material and embedded
 * file blobs only when the Setup has entries for them. ToBuffer serializes the blob array, and
 * Copy rebuilds an independent setup from those bytes. The factory variant runs the same logic
 * over a FactorySetupBlob's sub-blobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus.Blobs;
using static LordeNo.DataSource.Common.ArmFluxChecker;
using LordeNo.DataSource.Common.Generated;
using LordeNo.MediaLibraries;
using CalculationChannel = LordeNo.DataSource.Common.Generated.CalculationChannel;
using PhysicalChannel = LordeNo.DataSource.Common.Generated.PhysicalChannel;

namespace LordeNo.DataSource.ArmFluxus
{
	// ReSharper disable once InconsistentNaming
	class ArmFluxusSetup
	{
		/// <summary>
		/// Shared logger: duplicate blobs and unknown channels are logged here rather than thrown.
		/// </summary>
		static readonly Source s_Log = new Source("DataSource.ArmFluxus.ArmFluxusSetup");

		/// <summary>
		/// Array order matters: the n-th PHCS or CACS blob maps to channel n in Setup. Adding a
		/// blob replaces the whole array instead of changing it in place.
		/// </summary>
		public Blob[] Blobs { get; set; }

		public ArmFluxusSetup(Blob[] blobs)
		{
			Blobs = blobs;
			// Cast throws InvalidCastException if a blob tagged CACS is not a
			// CalculationChannelBlob.
			foreach (var analogChannel in Blobs.Where(blob => blob.Header.Type == BlobType.CACS).Cast<CalculationChannelBlob>())
			{
				analogChannel.AfterLoadAdjustment();
			}

			// SingleOrDefault gives null when the type is absent but throws if it occurs twice.
			// Both DDHW and DGST may therefore be missing, but neither may be duplicated.
			var deviceDescriptionBlob = (DeviceDescriptionBlob)Blobs.SingleOrDefault(b => b.Header.Type == BlobType.DDHW); // Could be FactorySetup
			var deviceSetupBlob = (DeviceSetupBlob)Blobs.SingleOrDefault(b => b.Header.Type == BlobType.DGST);
			var physicalChannelBlobs = Blobs.Where(blob => blob.Header.Type == BlobType.PHCS).Cast<PhysicalChannelBlob>().ToArray();
			// ORs the property bits of every physical channel, starting from zero. For example,
			// channels with 0x1 and 0x4 give 0x5; with no PHCS blobs the result stays 0.
			uint fluidProperties = physicalChannelBlobs.Aggregate(0U, (uint fluidProps, PhysicalChannelBlob phcs) => fluidProps | phcs.PropertyBits);
			// True if at least one physical channel reports that an adjustment is needed; false
			// when there are no channels.
			bool adjustmentsNeeded = physicalChannelBlobs.Aggregate(false, (adjustment, phcs) => adjustment | phcs.AdjustmentNeeded);
			bool hasDeviceConfiguration = null != deviceDescriptionBlob && null != deviceSetupBlob;
			// The adjustment is skipped silently unless both the device description and the device
			// setup blobs exist.
			if (adjustmentsNeeded && hasDeviceConfiguration)
			{
				deviceSetupBlob.AfterLoadAdjustment(deviceDescriptionBlob.IsGasEquipped, deviceDescriptionBlob.IsHpiEquipped, fluidProperties);
			}
		}

		/// <summary>
		/// Serializes every blob and parses the bytes into a new device, so the returned setup
		/// shares no blob objects with this one.
		/// </summary>
		public ArmFluxusSetup Copy()
		{
			byte[] buffer = ArmSerializer.GetBuffer(Blobs);
			var clone = ArmFluxusDevice.FromBuffer(buffer);
			return clone.CurrentSetup;
		}

		/// <summary>
		/// Appends at the end of a new array and returns the same instance, so callers can assign
		/// and use it in one step.
		/// </summary>
		public TBlob AddBlob<TBlob>(TBlob blob)
			where TBlob : Blob
		{
			Blobs = Blobs.Concat(new Blob[] { blob }).ToArray();
			return blob;
		}

		/// <summary>
		/// Returns null when there are no blobs. The DDHW, DGST, PRIS and PROS blobs are used
		/// without null checks, so each must be present. Optional blobs become empty arrays when
		/// absent. Device data is read first because process inputs and analytic calibration depend
		/// on it.
		/// </summary>
		public Setup GetData()
		{
			var setup = new Setup();
			if (Blobs.Length == 0)
				return null;

			setup.Device = GetDeviceDescriptionBlob().GetData();
			setup.GlobalSetups = GetDeviceSetupBlob().GetData();

			// false: reading must not create an empty embedded-files blob as a side effect.
			var blob = GetEmbeddedFilesBlobOrDefault(false);
			setup.GlobalSetups.EmbeddedFiles = blob == null ? new EmbeddedFile[0] : blob.GetFiles().ToArray();

			setup.ProcessInputs = GetProcessInputsBlob().GetData(setup.Device);
			setup.ProcessOutputs = GetProcessOutputsBlob().GetData();

			// The comments blob is shared by both fluids and materials to resolve their comment
			// text.
			var commentsBlob = GetUserCommentsBlob();
			setup.UserSubstances = new SetupUserSubstances();
			var userFluidBlob = GetUserFluidsBlobOrDefault();
			setup.UserSubstances.UserFluids = userFluidBlob == null ? new Fluid[0] : userFluidBlob.GetFluids(commentsBlob);
			var userMaterialBlob = GetUserMaterialsBlobOrDefault();
			setup.UserSubstances.UserMaterials = userMaterialBlob == null ? new Material[0] : userMaterialBlob.GetData(commentsBlob);
			var userConcentrationBlob = GetUserConcentrationsBlobOrDefault();
			setup.UserSubstances.UserAnalytics = userConcentrationBlob == null ? new Analytics[0] : userConcentrationBlob.GetData();
			
			var analyticCalibrationBlob = GetAnalyticCalibrationBlobOrDefault();
			setup.AnalyticFieldCalibrationProbes =
				analyticCalibrationBlob == null
					? new AnalyticCalibrationSampleContainer[0]
					: analyticCalibrationBlob.GetData(setup.Device.FirmwareVersion).ToArray();
			setup.SubstanceScrollLists = SubstanceListsBlob.GetData();

			// Channel i of the result comes from the i-th PHCS blob in array order; Update relies
			// on the same order.
			var physChannels = GetPhysicalChannelBlobs().ToList();
			setup.PhysicalChannels = new PhysicalChannel[physChannels.Count()];
			for (var i = 0; i < setup.PhysicalChannels.Count(); i++)
			{
				setup.PhysicalChannels[i] = physChannels[i].GetData();
			}

			var calcChannels = GetCalculationChannelBlobs().ToList();
			setup.CalculationChannels = new CalculationChannel[calcChannels.Count()];
			for (var i = 0; i < setup.CalculationChannels.Count(); i++)
			{
				setup.CalculationChannels[i] = calcChannels[i].GetData();
			}

			return setup;
		}

		/// <summary>
		/// Throws InvalidOperationException when the setup holds no UBFL blob; otherwise returns
		/// the result of the binding update.
		/// </summary>
		internal bool UpdateFluidBinding(Fluid fluid, string serialNumber, string credentials)
		{
			var fluidsBlob = GetUserFluidsBlobOrDefault();
			if (null == fluidsBlob)
				throw new InvalidOperationException("No binary user fluid data present");

			return UserFluidsBlob.UpdateBinding(fluid, serialNumber, credentials);
		}

		internal StreckenCalcResults CalculateOptimalTransducerSetup(
			Setup setup, PhysicalChannel channel,
			bool usedTranducer, bool isLambWave20, 
			double normTemperature, double normPressure)
		{
			// The channel's position in setup.PhysicalChannels picks the PHCS blob at the same
			// position, so the two lists must be in the same order.
			var channelIndex = System.Array.IndexOf(setup.PhysicalChannels, channel);
			if (channelIndex < 0)
				s_Log.LogError(string.Format("Physical channel with ID {0} not found.", channel.IDandNames.ChannelID));
			var phcsBlob = GetPhysicalChannelBlobs().ToArray()[channelIndex];

			var userFluidsFileBlob = GetUserFluidsBlobOrDefault();
			var userMatersFileBlob = GetUserMaterialsBlobOrDefault();
			var userKnzFileBlob = GetUserConcentrationsBlobOrDefault();
			var sensPromBlob = GetSensPromBlobOrDefault();
			// Sensor PROM data is selected by the first element of the channel ID; without a SENP
			// blob an empty array is passed.
			var sensPromBytes = sensPromBlob == null ? new byte[0] : sensPromBlob.GetChannelSensProm(channel.IDandNames.ChannelID.First());

			// Each buffer is sized from the blob header and is zero-length when the blob is
			// absent. Its length becomes the matching Size field below.
			var userFluidsFileBuffer = new byte[null == userFluidsFileBlob ? 0 : userFluidsFileBlob.Header.BlobSize];
			var userMatersFileBuffer = new byte[null == userMatersFileBlob ? 0 : userMatersFileBlob.Header.BlobSize];
			var userKnzFileBuffer = new byte[null == userKnzFileBlob ? 0 : userKnzFileBlob.Header.BlobSize];
			if (null != userFluidsFileBlob) userFluidsFileBlob.ToBuffer(userFluidsFileBuffer, 0);
			if (null != userMatersFileBlob) userMatersFileBlob.ToBuffer(userMatersFileBuffer, 0);
			if (null != userKnzFileBlob) userKnzFileBlob.ToBuffer(userKnzFileBuffer, 0);
			var userSubstancesToSubstanceHandlerContainer = new UserSubstancesToSubstanceHandlerContainer
			{
				SizeOfUserFluidsBlob = userFluidsFileBuffer.Length,
				SizeOfUserMatersBlob = userMatersFileBuffer.Length,
				SizeOfUserKnzBlob = userKnzFileBuffer.Length,
				SizeOfSensPromBytes = sensPromBytes.Length,
				UserFluidsFileBlob = userFluidsFileBuffer,
				UserMatersFileBlob = userMatersFileBuffer,
				UserKnzFileBlob = userKnzFileBuffer,
				SensPromBytes = sensPromBytes
			};

			// The container is passed by ref, so the channel blob's calculation may change it.
			return phcsBlob.CalculateOptimalTransducerSetup(channel, ref userSubstancesToSubstanceHandlerContainer, usedTranducer, isLambWave20, normTemperature, normPressure);
		}

		/// <summary>
		/// Does nothing on an empty blob array. Required blobs are updated unconditionally.
		/// Optional user blobs are created only when the Setup has entries for them. An existing
		/// blob is still updated when its list is empty, which clears it. The Setup must have at
		/// least as many physical and calculation channels as there are PHCS and CACS blobs; extra
		/// Setup channels are ignored.
		/// </summary>
		public void Update(Setup setup)
		{
			if (Blobs.Length == 0) return;
			GetDeviceDescriptionBlob().Update(setup.Device);
			GetDeviceSetupBlob().Update(setup.GlobalSetups);

			var infoBlob = GetInfoBlobOrDefault();
			if (null != infoBlob)
				infoBlob.Update(setup.Device);

			// Passing whether any files exist lets the lookup create an INIS blob only when there
			// is something to store.
			var embeddedFilesBlob = GetEmbeddedFilesBlobOrDefault(setup.GlobalSetups.EmbeddedFiles.Any());
			if (null != embeddedFilesBlob)
				embeddedFilesBlob.UpdateFiles(setup.GlobalSetups.EmbeddedFiles);

			GetProcessInputsBlob().Update(setup.ProcessInputs);
			GetProcessOutputsBlob().Update(setup.ProcessOutputs);

			var userFluidBlob = GetUserFluidsBlobOrDefault();
			// For example, a setup with no UBFL blob and two user fluids gets a new empty UBFL
			// blob, which is then filled with both fluids.
			if (null == userFluidBlob && setup.UserSubstances.UserFluids.Any())
				userFluidBlob = AddBlob(UserFluidsBlob.CreateEmpty());
			if (null != userFluidBlob)
				userFluidBlob.UpdateFluids(setup.UserSubstances.UserFluids);

			var userConcentrationBlob = GetUserConcentrationsBlobOrDefault();
			if (null == userConcentrationBlob && setup.UserSubstances.UserAnalytics.Any())
				userConcentrationBlob = AddBlob(UserConcentrationsBlob.CreateEmpty());
			if (null != userConcentrationBlob)
				userConcentrationBlob.UpdateAnalytics(setup.UserSubstances.UserAnalytics);

			var userMaterialBlob = GetUserMaterialsBlobOrDefault();
			if (null == userMaterialBlob && setup.UserSubstances.UserMaterials.Any())
				userMaterialBlob = AddBlob(UserMaterialsBlob.CreateEmpty());
			if (null != userMaterialBlob)
				userMaterialBlob.Update(setup.UserSubstances.UserMaterials);
			SubstanceListsBlob.Update(setup.SubstanceScrollLists);
			var physChannels = GetPhysicalChannelBlobs().ToList();
			var calcChannels = GetCalculationChannelBlobs().ToList();
			for (var i = 0; i < physChannels.Count(); i++)
			{
				physChannels[i].Update(setup.PhysicalChannels[i]);
			}
			for (var i = 0; i < calcChannels.Count(); i++)
			{
				calcChannels[i].Update(setup.CalculationChannels[i]);
			}
		}

		/// <summary>
		/// This method and the three below do nothing when there is no AFLX info blob.
		/// </summary>
		public void UpdateConnectionTypeOnTransmission(EDeviceConnectionType connectionType)
		{
			var blob = GetInfoBlobOrDefault();
			if (null == blob)
				return;
			blob.UpdateConnectionTypeOnTransmission(connectionType);
		}
		public void UpdateConnectionTypeOnReception(EDeviceConnectionType connectionType)
		{
			var blob = GetInfoBlobOrDefault();
			if (null == blob)
				return;
			blob.UpdateConnectionTypeOnReception(connectionType);
		}
		public void UpdateHostTimeOnReception(DateTime time)
		{
			var blob = GetInfoBlobOrDefault();
			if (null == blob)
				return;
			blob.UpdateHostTimeOnReception(time);
		}
		public void UpdateDeviceTimeOnReception(DateTime time)
		{
			var blob = GetInfoBlobOrDefault();
			if (null == blob)
				return;
			blob.UpdateDeviceTimeOnReception(time);
		}

		/// <summary>
		/// Computes the total size first, then writes all blobs in array order starting at offset
		/// 0.
		/// </summary>
		public byte[] ToBuffer()
		{
			int bufferSize = ArmSerializer.GetBufferSize(Blobs);
			byte[] buffer = new byte[bufferSize];
			ArmSerializer.BlobsToBuffer(Blobs, buffer, 0);
			return buffer;
		}

		private SensorPromBlob GetSensPromBlobOrDefault()
		{
			// A direct cast: a SENP-tagged blob of another class throws. The AFLX lookup below
			// uses 'as' and returns null instead.
			return (SensorPromBlob)Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.SENP);
		}

		private DeviceDescriptionBlob GetDeviceDescriptionBlob()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.DDHW);
			return (DeviceDescriptionBlob)blob;
		}

		private InfoBlob GetInfoBlobOrDefault()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.AFLX);
			return blob as InfoBlob;
		}

		private EmbeddedFilesBlob GetEmbeddedFilesBlobOrDefault(bool hasFiles)
		{
			// OfType skips INIS-tagged blobs of other classes. SingleOrDefault throws if two
			// EmbeddedFilesBlob instances exist.
			var blob = Blobs.Where(oneElem => oneElem.Header.Type == BlobType.INIS).OfType<EmbeddedFilesBlob>().SingleOrDefault();
			// perform lazy creation. When snapshot doesn't have any files anyway, don't bother
			if (null == blob && hasFiles)
			{
				blob = EmbeddedFilesBlob.CreateEmpty();
				// Appended directly rather than through AddBlob, with the same effect of replacing
				// the array.
				Blobs = Blobs.Concat(new Blob[] { blob }).ToArray();
			}
			return blob;
		}

		private DeviceSetupBlob GetDeviceSetupBlob()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.DGST);
			return (DeviceSetupBlob)blob;
		}

		private ProcessInputsBlob GetProcessInputsBlob()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.PRIS);
			return (ProcessInputsBlob)blob;
		}

		private ProcessOutputsBlob GetProcessOutputsBlob()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.PROS);
			return (ProcessOutputsBlob)blob;
		}

		private UserFluidsBlob GetUserFluidsBlobOrDefault()
		{
			// SingleOrDefault throws when two UserFluidsBlob instances exist, unlike the UBKR and
			// AFCP lookups, which log and take the first.
			var blob = Blobs.Where(oneElem => oneElem.Header.Type == BlobType.UBFL).OfType<UserFluidsBlob>().SingleOrDefault();
			return blob;
		}

		private UserMaterialsBlob GetUserMaterialsBlobOrDefault()
		{
			var blob = Blobs.Where(oneElem => oneElem.Header.Type == BlobType.UBMA).OfType<UserMaterialsBlob>().SingleOrDefault();
			return blob;
		}

		private UserConcentrationsBlob GetUserConcentrationsBlobOrDefault()
		{
			// Duplicates are tolerated: an error is logged and the first match is used.
			var blobs = Blobs.Where(oneElem => oneElem.Header.Type == BlobType.UBKR).OfType<UserConcentrationsBlob>().ToArray();
			if (blobs.Length > 1)
				s_Log.LogError("Found more than 1 UBKR Blobs in BlobList");
			return blobs.FirstOrDefault();
		}

		private AnalyticCalibrationBlob GetAnalyticCalibrationBlobOrDefault()
		{
			var blobs = Blobs.Where(oneElem => oneElem.Header.Type == BlobType.AFCP).OfType<AnalyticCalibrationBlob>().ToArray();
			if (blobs.Length > 1)
				s_Log.LogError("Found more than 1 AFCP Blobs in BlobList");
			return blobs.FirstOrDefault();
		}

		private UserLibraryCommentsBlob GetUserCommentsBlob()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.UBCO);
			return (UserLibraryCommentsBlob)blob;
		}

		private SubstanceListsBlob GetSubstanceListsBlob()
		{
			var blob = Blobs.FirstOrDefault(oneElem => oneElem.Header.Type == BlobType.SSCR);
			return (SubstanceListsBlob)blob;
		}

		/// <summary>
		/// Lazily evaluated, so each enumeration reads the current Blobs array. Cast throws when a
		/// PHCS-tagged blob is of another class.
		/// </summary>
		IEnumerable<PhysicalChannelBlob> GetPhysicalChannelBlobs()
		{
			return Blobs.Where(oneElem => oneElem.Header.Type == BlobType.PHCS).Cast<PhysicalChannelBlob>();
		}

		IEnumerable<CalculationChannelBlob> GetCalculationChannelBlobs()
		{
			return Blobs.Where(oneElem => oneElem.Header.Type == BlobType.CACS).Cast<CalculationChannelBlob>();
		}
	}

	/// <summary>
	/// Keeps the FactorySetupBlob container in Blob while the base class works on its sub-blob
	/// array.
	/// </summary>
	internal class ArmFluxusFactorySetup : ArmFluxusSetup
	{
		public FactorySetupBlob Blob { get; set; }

		public ArmFluxusFactorySetup(FactorySetupBlob factorySetupBlob)
			: base(factorySetupBlob.SubBlobs)
		{
			Blob = factorySetupBlob;
		}
	}
}
