/*
 * Holds the editable fallback dimensions of a user-defined transducer: piezo angle, sound path
 * length, minimum and maximum sound speed, edge offset and tolerance. The constructor copies the
 * initial numbers into private container properties. Initialize then wraps each in a
 * TransmitterValue that reads and writes those properties through delegates and obtains its unit
 * on demand. SetIsChanged marks all six values changed together.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.Logic
{
	/// <summary>
	/// Definitions for a other transducer dimensions.
	/// </summary>
	public class OtherTransducer : TransmitterItemContainerBase, ILogicOtherTransducer
	{
		#region Constructors
		public OtherTransducer(Contracts.ITransmitterItemContainer container,
		                       LocalizationInfo nameLocalizationInfo,
		                       TransmitterUnitSelector unitSelector,
		                       int id,
		                       double initialPiezoAngle,
		                       double initialSoundPathLength,
		                       double initialSoundspeedMin,
		                       double initialSoundspeedMax,
		                       double initialEdgeOffset,
		                       double initialTolerance)
			: base(container, nameLocalizationInfo, true)
		{
			// Stored for the unit delegates, which call it whenever a unit is requested.
			m_UnitSelector = unitSelector;
			Id = id;

			// Initial values are set before Initialize so the getter lambdas created there see
			// them.
			PiezoAngleContainer = initialPiezoAngle;
			SoundPathLengthContainer = initialSoundPathLength;
			SoundspeedMinContainer = initialSoundspeedMin;
			SoundspeedMaxContainer = initialSoundspeedMax;
			EdgeOffsetContainer = initialEdgeOffset;
			ToleranceContainer = initialTolerance;

			// Runs last, after the selector and container properties are in place.
			Initialize();
		}

		#endregion

		#region Properties

		public int Id { get; private set; }
		/// <summary>
		/// Each property returns the TransmitterValue built in Initialize.
		/// </summary>
		public ITransmitterValue PiezoAngle { get { return m_PiezoAngle; } }

		public ITransmitterValue SoundPathLength { get { return m_SoundPathLength; } }

		public ITransmitterValue SoundspeedMin { get { return m_SoundspeedMin; } }

		public ITransmitterValue SoundspeedMax { get { return m_SoundspeedMax; } }

		public ITransmitterValue EdgeOffset { get { return m_EdgeOffset; } }

		public ITransmitterValue Tolerance { get { return m_Tolerance; } }

		#endregion
		
		#region Private Methods
		/// <summary>
		/// Marks all six values changed by hand. A value added to Initialize must also be added
		/// here.
		/// </summary>
		internal void SetIsChanged()
		{
			// Set the value manually, since they are semi-container classes
			// (ViewX classes are the containers).
			m_PiezoAngle.IsChanged = true;
			m_SoundPathLength.IsChanged = true;
			m_SoundspeedMin.IsChanged = true;
			m_SoundspeedMax.IsChanged = true;
			m_EdgeOffset.IsChanged = true;
			m_Tolerance.IsChanged = true;
		}

		private void Initialize()
		{
			#region Initalize measured items

			
			// The first five values pass false as an extra final argument, which the tolerance
			// value below leaves out. Angle uses GPP.Angle, path length and edge offset use
			// GPP.Length, and both sound speeds use GPP.SoundSpeed.
			m_PiezoAngle = new TransmitterValue(this,
				                               Localization.TransducerFallbackPiezoAngle,
				                               () => PiezoAngleContainer,
				                               SetPiezoAngle,
				                               () => m_UnitSelector.GetUnit(GPP.Angle),
				                               false);

			m_SoundPathLength = new TransmitterValue(this,
				                                    Localization.TransducerFallbackSoundpathLength,                                                        
				                                    () => SoundPathLengthContainer,
				                                    SetSoundPathLength,
				                                    () => m_UnitSelector.GetUnit(GPP.Length),
				                                    false);

			m_SoundspeedMax = new TransmitterValue(this,
				                                  Localization.TransducerFallbackSoundspeedMax,
				                                  () => SoundspeedMaxContainer,
				                                  SetSoundspeedMax,
				                                  () => m_UnitSelector.GetUnit(GPP.SoundSpeed),
				                                  false);

			m_SoundspeedMin = new TransmitterValue(this,
				                                  Localization.TransducerFallbackSoundspeedMin,                                                        
				                                  () => SoundspeedMinContainer,
				                                  SetSoundspeedMin,
				                                  () => m_UnitSelector.GetUnit(GPP.SoundSpeed),
				                                  false);

			m_EdgeOffset = new TransmitterValue(this,
				                               Localization.TransducerFallbackEdgeOffset,
				                               () => EdgeOffsetContainer,
				                               SetEdgeOffset,
				                               () => m_UnitSelector.GetUnit(GPP.Length),
				                               false);

			// Tolerance does not use the unit selector; its delegate builds a new GPPUnit labelled
			// "ns" on each call.
			m_Tolerance = new TransmitterValue(this,
				                              Localization.TransducerFallbackTolerance,
				                              () => ToleranceContainer,
				                              SetTolerance,
				                              () => new GPPUnit("ns", 1, 0, 0));
			#endregion

			#region Adding items to container

			// Items go to the container in this order, with the maximum sound speed before the
			// minimum, unlike the field order.
			AddItem(m_PiezoAngle);

			AddItem(m_SoundPathLength);

			AddItem(m_SoundspeedMax);
			AddItem(m_SoundspeedMin);

			AddItem(m_EdgeOffset);

			AddItem(m_Tolerance);

			#endregion
		}
		#endregion

		#region Set-methods, required by Lib.

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetPiezoAngle(double value)
		{
			
			// Each Set method only stores the value in its container property, with no range check
			// here.
			PiezoAngleContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetSoundPathLength(double value)
		{
			
			SoundPathLengthContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetSoundspeedMax(double value)
		{

			SoundspeedMaxContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetSoundspeedMin(double value)
		{

			SoundspeedMinContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetEdgeOffset(double value)
		{

			EdgeOffsetContainer = value;
		}

		/// <remarks>Set method is required by Lib.</remarks>
		private void SetTolerance(double value)
		{

			ToleranceContainer = value;
		}
		#endregion

		#region Members

		/// <summary>
		/// Readonly selector shared by the unit delegates.
		/// </summary>
		private readonly TransmitterUnitSelector m_UnitSelector;
		/// <summary>
		/// Created once in Initialize and never replaced, so the properties above keep returning
		/// the same objects.
		/// </summary>
		private TransmitterValue m_PiezoAngle;
		private TransmitterValue m_SoundPathLength;
		private TransmitterValue m_SoundspeedMin;
		private TransmitterValue m_SoundspeedMax;
		private TransmitterValue m_EdgeOffset;
		private TransmitterValue m_Tolerance;
		#endregion

		#region Uplink items

		/// <summary>
		/// Backing store for the six values. After construction, only the getter lambdas and Set
		/// methods touch them.
		/// </summary>
		private double PiezoAngleContainer { get; set; }
		private double SoundspeedMinContainer { get; set; }
		private double SoundspeedMaxContainer { get; set; }
		private double SoundPathLengthContainer { get; set; }
		private double EdgeOffsetContainer { get; set; }
		private double ToleranceContainer { get; set; }

		#endregion


	}

}
