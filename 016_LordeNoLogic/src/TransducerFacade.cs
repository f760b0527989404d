/*
 * Wraps a single TransducerProxy as an item container and creates one value facade per proxy
 * value. These cover the sensor type and serial number, cabling, fallback geometry and sound speed
 * limits, and the values in use. Initialize builds all facades during construction, so the
 * properties are null only before it runs. AddRules adds one rule on top of the base rules, which
 * marks the serial number irrelevant for path exchange transducers.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Localization;

namespace LordeNo.Logic
{
	public class TransducerFacade : TransmitterItemContainerBase
	{
		#region Fields
		/// <summary>
		/// Set once in the constructor; ChannelId and every facade read from it.
		/// </summary>
		private readonly TransducerProxy m_TransducerProxy;
		#endregion

		#region Constructor

		/// <summary>
		/// Create a new instance of the <see cref="TransducerFacade"/> class.
		/// </summary>
		/// <param name="container">The item container to use.</param>
		/// <param name="nameLocalizationInfo">The localization for this itemContainer.</param>
		/// <param name="proxy">The transducer proxy to use.</param>
		public TransducerFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
			TransducerProxy proxy)
			: base(container, nameLocalizationInfo, true)
		{
			m_TransducerProxy = proxy;

			// Must follow the assignment above, since Initialize reads every value from
			// m_TransducerProxy.
			Initialize();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Read through the proxy on each access rather than stored here.
		/// </summary>
		internal String ChannelId { get { return m_TransducerProxy.ChannelId; } }

		internal TransmitterValueFacade<ETransducerSensorToUse>	TransducerType		{ get; private set; }
		internal TransmitterValueFacade<String>					SerialNumber		{ get; private set; }
		internal TransmitterValueFacade<UInt32>					SoundPathNumber		{ get; private set; }
		/// <summary>
		/// CableLength and TransducerDistance use the non-generic facade, unlike the typed values
		/// around them.
		/// </summary>
		internal TransmitterValueFacade							CableLength			{ get; private set; }
		internal TransmitterValueFacade							TransducerDistance	{ get; private set; }
		internal TransmitterValueFacade<Double>					FallbackPiezoAngle	{ get; private set; }
		internal TransmitterValueFacade<Double>					FallbackSoundPathLength	{ get; private set; }
		internal TransmitterValueFacade<Double>					FallbackSoundspeedMin	{ get; private set; }
		internal TransmitterValueFacade<Double>					FallbackSoundspeedMax	{ get; private set; }
		internal TransmitterValueFacade<Double>					FallbackEdgeOffset		{ get; private set; }
		internal TransmitterValueFacade<Double>					FallbackTolerance		{ get; private set; }

		internal TransmitterValueFacade<Double>					UsedPiezoAngle			{ get; private set; }
		internal TransmitterValueFacade<Double>					UsedSoundPathLength		{ get; private set; }
		internal TransmitterValueFacade<Double>					UsedSoundspeedMin		{ get; private set; }
		internal TransmitterValueFacade<Double>					UsedSoundspeedMax		{ get; private set; }
		internal TransmitterValueFacade<Double>					UsedEdgeOffset			{ get; private set; }
		#endregion

		#region Methods

		private void Initialize()
		{
			TransducerType		= new TransmitterValueFacade<ETransducerSensorToUse>(this, m_TransducerProxy.TransducerType);
			SerialNumber		= new TransmitterValueFacade<String>(this, m_TransducerProxy.SerialNumber);
			SoundPathNumber		= new TransmitterValueFacade<UInt32>(this, m_TransducerProxy.SoundPathNumber);
			CableLength			= new TransmitterValueFacade(this, m_TransducerProxy.CableLength);
			TransducerDistance	= new TransmitterValueFacade(this, m_TransducerProxy.TransducerDistance);
			FallbackPiezoAngle	= new TransmitterValueFacade<Double>(this, m_TransducerProxy.FallbackPiezoAngle);
			FallbackSoundPathLength = new TransmitterValueFacade<Double>(this, m_TransducerProxy.FallbackSoundPathLength);
			FallbackSoundspeedMin	= new TransmitterValueFacade<Double>(this, m_TransducerProxy.FallbackSoundspeedMin);
			FallbackSoundspeedMax	= new TransmitterValueFacade<Double>(this, m_TransducerProxy.FallbackSoundspeedMax);
			FallbackEdgeOffset		= new TransmitterValueFacade<Double>(this, m_TransducerProxy.FallbackEdgeOffset);
			FallbackTolerance		= new TransmitterValueFacade<Double>(this, m_TransducerProxy.FallbackTolerance);

			UsedPiezoAngle			= new TransmitterValueFacade<Double>(this, m_TransducerProxy.UsedPiezoAngle);
			UsedSoundPathLength		= new TransmitterValueFacade<Double>(this, m_TransducerProxy.UsedSoundPathLength);
			UsedSoundspeedMin		= new TransmitterValueFacade<Double>(this, m_TransducerProxy.UsedSoundspeedMin);
			UsedSoundspeedMax		= new TransmitterValueFacade<Double>(this, m_TransducerProxy.UsedSoundspeedMax);
			UsedEdgeOffset			= new TransmitterValueFacade<Double>(this, m_TransducerProxy.UsedEdgeOffset);

			// Registration covers TransducerType through FallbackTolerance; the five Used facades
			// are created above but not passed to AddItem.
			AddItem(TransducerType);
			AddItem(SerialNumber);
			AddItem(SoundPathNumber);
			AddItem(CableLength);
			AddItem(TransducerDistance);
			AddItem(FallbackPiezoAngle);
			AddItem(FallbackSoundPathLength);
			AddItem(FallbackSoundspeedMin);
			AddItem(FallbackSoundspeedMax);
			AddItem(FallbackEdgeOffset);
			AddItem(FallbackTolerance);
		}

		public override void AddRules()
		{
			// Base rules are added first, then this rule on top of them.
			base.AddRules();

			// When TransducerType is relevant and equals PathExchange, SerialNumber is set
			// irrelevant; for other sensor types this rule does not mark it irrelevant.
			Rule.IfRelevantAndEquals(TransducerType, ETransducerSensorToUse.PathExchange)
				.SetIrrelevant(SerialNumber);

		}

		#endregion
	}
}
