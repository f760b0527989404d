using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
	public class MultiPointCalibrationFacade : TransmitterItemContainerBase, ILogicMultiPointCalibration, IEditState
	{
		private readonly ObservableCollection<MultiPointCalibrationProxy> m_Proxies = null;
		private readonly List<CalibrationPointFacade> m_CalibrationPoints = new List<CalibrationPointFacade>();
		private readonly PipeFacade m_PipeFacade = null;
		private readonly FluidFacade m_FluidFacade = null;
		private EMultiPointCalibrationPointUsage m_Usage;
		private bool m_IsCalibrationPointsCountChanged = false;

		private EventHandler m_NumberOfCalibrationPointsChanged = null;
		private EventHandler m_EnvironmentPipeOuterDiameterChanged = null;
		private EventHandler m_EnvironmentPipeWallChanged = null;
		private EventHandler m_EnvironmentPipeLiningChanged = null;
		private EventHandler m_EnvironmentSelectedFluidChanged = null;

		private readonly TransmitterValueCollectionFacade<MultiPointCalibrationProxy> m_PipeOuterDiameter = null;
		private readonly TransmitterValueCollectionFacade<MultiPointCalibrationProxy> m_PipeWallThickness = null;
		private readonly TransmitterValueCollectionFacade<MultiPointCalibrationProxy> m_PipeLining = null;
		private readonly TransmitterValueCollectionFacade<MultiPointCalibrationProxy, string> m_FluidName = null;
		private readonly TransmitterValueCollectionFacade<MultiPointCalibrationProxy, bool> m_IsEnabled = null;
		private readonly TransmitterValueCollectionFacade<MultiPointCalibrationProxy, bool> m_IsMirrorMode = null;

		/// <summary>
		/// see <see cref="TransmitterItemContainerBase(LordeNo.Logic.Contracts.ITransmitterItemContainer, LocalizationInfo, bool)">LordeNo.Logic.TransmitterItemContainerBase</see>
		/// </summary>
		/// <param name="container">übergeordneter Container</param>
		/// <param name="nameLocalizationInfo">siehe TransmitterItemContainerBase.Name(...)</param>
		/// <param name="proxies">alle Proxies (vom Wert auf SNIWIN und vom Wert auf DaTa)</param>
		/// <param name="pipeFacade">Fassade vom Pipe</param>
		/// <param name="fluidFacade">Fassade der Flysig (Schallgeschwindigkeit)</param>
		public MultiPointCalibrationFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
			IEnumerable<MultiPointCalibrationProxy> proxies, PipeFacade pipeFacade, FluidFacade fluidFacade)
			: base(container, nameLocalizationInfo, true)
		{
			m_Proxies = new ObservableCollection<MultiPointCalibrationProxy>(proxies);
			m_PipeFacade = pipeFacade;
			m_FluidFacade = fluidFacade;

			// With no proxies, the constructor returns here. No calibration points or value
			// facades are created, and no environment events are subscribed.
			var firstProxy = m_Proxies.FirstOrDefault();
			if (firstProxy == null)
				return;

			var calibrationPointProxies = m_Proxies
				.Select(p => p.CalibrationPoints);

			// The first proxy defines which point indices exist. Points on the other proxies are
			// grouped by matching Index. An index that only another proxy has gets no facade.
			foreach (var calibrationPoint in firstProxy.CalibrationPoints)
			{
				// The name is evaluated lazily from the proxy's current Index.
				LocalizationInfo calibrationPointNameLocalizationInfo =
					new LocalizationInfo(() => calibrationPoint.Index.ToString());
				
				var list = calibrationPointProxies.SelectMany(
					calibrationPointProxy => calibrationPointProxy,
					(calibrationPointProxy, prox) => new { calibrationPointProxy, prox })
					.Where(a => a.prox.Index == calibrationPoint.Index)
					.Select(a => a.prox).ToList();

				var calibrationPointFacade = new CalibrationPointFacade(this,
					calibrationPointNameLocalizationInfo, list);
				m_CalibrationPoints.Add(calibrationPointFacade);
				AddItem(calibrationPointFacade);
			}

			m_IsEnabled = new TransmitterValueCollectionFacade<MultiPointCalibrationProxy, bool>(
				this, m_Proxies, p => p.IsEnabled);
			m_IsMirrorMode = new TransmitterValueCollectionFacade<MultiPointCalibrationProxy, bool>(
				this, m_Proxies, p => p.IsMirrorMode);
			AddItem(m_IsEnabled);
			AddItem(m_IsMirrorMode);

			m_PipeOuterDiameter = new TransmitterValueCollectionFacade<MultiPointCalibrationProxy>(
				this, m_Proxies, p => p.PipeOuterDiameter);
			m_PipeWallThickness = new TransmitterValueCollectionFacade<MultiPointCalibrationProxy>(
				this, m_Proxies, p => p.PipeWallThickness);
			m_PipeLining = new TransmitterValueCollectionFacade<MultiPointCalibrationProxy>(
				this, m_Proxies, p => p.PipeLiningThickness);
			m_FluidName = new TransmitterValueCollectionFacade<MultiPointCalibrationProxy, string>(
				this, m_Proxies, p => p.SelectedFluidName);
			AddItem(m_PipeOuterDiameter);
			AddItem(m_PipeWallThickness);
			AddItem(m_PipeLining);
			AddItem(m_FluidName);

			//es werden immer von den MU-Daten genommen!
			m_PipeOuterDiameter.IsReadOnly = true;
			m_PipeWallThickness.IsReadOnly = true;
			m_PipeLining.IsReadOnly = true;
			m_FluidName.IsReadOnly = true;

			//anmelden an reinen Environment-Daten
			m_PipeFacade.OuterDiameter.ValueChanged += OnPipeOuterDiameterChanged;
			m_PipeFacade.PipeWall.Thickness.ValueChanged += OnPipeWallChanged;
			// Both the enabled flag and the thickness of each lining feed the summed lining value,
			// so all four changes are handled.
			m_PipeFacade.PipeLining1.IsEnabled.ValueChanged += OnPipeLiningChanged;
			m_PipeFacade.PipeLining2.IsEnabled.ValueChanged += OnPipeLiningChanged;
			m_PipeFacade.PipeLining1.Thickness.ValueChanged += OnPipeLiningChanged;
			m_PipeFacade.PipeLining2.Thickness.ValueChanged += OnPipeLiningChanged;

			m_FluidFacade.FluidName.ValueChanged += OnFluidChanged;
		}

		/// <see cref="LordeNo.Contracts.Logic.ILogicMultiPointCalibration.IsEnabled"/>
		public ITransmitterValue<bool> IsEnabled
		{
			get { return m_IsEnabled; }
		}

		/// <see cref="LordeNo.Contracts.Logic.ILogicMultiPointCalibration.IsMirrorMode"/>
		public ITransmitterValue<bool> IsMirrorMode
		{
			get { return m_IsMirrorMode; }
		}

		/// <see cref="EMultiPointCalibrationPointUsage"/> (Multipoint-Kalibration sind die Kalibrierpunkte oder Nullpunkte wirksam)
		public EMultiPointCalibrationPointUsage Usage
		{
			get { return m_Usage; }
			set
			{
				// Setting the same value again neither touches the proxies nor marks anything.
				if (value == m_Usage)
					return;

				m_Usage = value;
			    foreach (var proxy in m_Proxies)
			    {
			        // Usage is pushed to every linked proxy so all devices use the same point
			        // usage.
			        proxy.Usage = value;
			    }
			}
		}

		/// <see cref="LordeNo.Contracts.Logic.ILogicMultiPointCalibration.CalibrationPoints"/>
		public IEnumerable<ILogicCalibrationPoint> CalibrationPoints
		{
			get { return m_CalibrationPoints;  }
		}

		/// <see cref="LordeNo.Contracts.Logic.ILogicMultiPointCalibration.AddCalibrationPoint"/>
		public bool AddCalibrationPoint()
		{
			// The new point's display name is its zero-based position, taken before it is added.
			// With three existing points, the new one is named "3".
			int newIndex = m_CalibrationPoints.Count;
			LocalizationInfo calibrationPointNameLocalizationInfo =
					new LocalizationInfo(() => newIndex.ToString());
			var list = new List<CalibrationPointProxy>();

			// A point is added on every linked proxy so the proxies stay in step. If one proxy
			// refuses, the method returns false before the facade is created. Proxies handled
			// earlier in the loop keep their new point.
			foreach (var proxy in m_Proxies)
			{
				var newProxy = proxy.AddCalibrationPoint();
                if (newProxy==null)
					return false;
				list.Add(newProxy);
			}

			var calibrationPointFacade = new CalibrationPointFacade(this,
				calibrationPointNameLocalizationInfo, list);
			m_CalibrationPoints.Add(calibrationPointFacade);
			AddItem(calibrationPointFacade);
			// The count flag is tracked apart from IsChanged. It can be read and reset through
			// IsCalibrationPointsCountChanged.
			m_IsCalibrationPointsCountChanged = true;
			IsChanged = true;

			FireEventHandler(m_NumberOfCalibrationPointsChanged);

			//Reihenfolge wichtig!!
			foreach (var calibrationPointFacade1 in m_CalibrationPoints)
			{
				calibrationPointFacade1.UpdateRules();
			}
			AddAllRules();

			return true;
		}

		/// <see cref="LordeNo.Contracts.Logic.ILogicMultiPointCalibration.RemoveCalibrationPoint"/>
		public bool RemoveCalibrationPoint(ILogicCalibrationPoint calibrationPoint)
		{
			// Only points created by this facade can be removed. Any other ILogicCalibrationPoint
			// implementation yields false and nothing changes.
			var calibrationPointFacade = calibrationPoint as CalibrationPointFacade;
			if (calibrationPointFacade == null) 
                return false;

            foreach (var proxy in m_Proxies)
            {
                var calibrationPointProxy =
                    calibrationPointFacade.CalibrationPointProxies.FirstOrDefault(cp => proxy.CalibrationPoints.Contains(cp));
                if (calibrationPointProxy != null)
                    proxy.RemoveCalibrationPoint(calibrationPointProxy);
            }
		    
            // The point's rules are removed before it leaves the list, so the rebuild below no
            // longer sees it.
            calibrationPointFacade.RemoveRules();
			m_CalibrationPoints.Remove(calibrationPointFacade);
			RemoveItem(calibrationPointFacade);
			m_IsCalibrationPointsCountChanged = true;
			IsChanged = true;

			//wird an DaTa gesendet!!!
			FireEventHandler(m_NumberOfCalibrationPointsChanged);

			//Reihenfolge wichtig!!
			foreach (var calibrationPointFacade1 in m_CalibrationPoints)
			{
				calibrationPointFacade1.UpdateRules();
			}
			AddAllRules();

			return true;
		}

		/// <summary>
		/// .... immer von den MU-Daten genommen!
		/// </summary>
		public ITransmitterValue PipeOuterDiameter
		{
			get { return m_PipeOuterDiameter; }
		}

		/// <summary>
		/// .... immer von den MU-Daten genommen!
		/// </summary>
		public ITransmitterValue PipeWallThickness
		{
			get { return m_PipeWallThickness; }
		}

		/// <summary>
		/// .... immer von den MU-Daten genommen!
		/// </summary>
		public ITransmitterValue PipeLiningThickness
		{
			get { return m_PipeLining; }
		}

		/// <summary>
		/// .... immer von den MU-Daten genommen!
		/// </summary>
		public ITransmitterValue<string> SelectedFluidName
		{
			get { return m_FluidName; }
		}

		#region ... Events ...

		/// <see cref="LordeNo.Contracts.Logic.ILogicMultiPointCalibration.NumberOfCalibrationPointsChanged"/>
		public event EventHandler NumberOfCalibrationPointsChanged
		{
			add { m_NumberOfCalibrationPointsChanged = (EventHandler)Delegate.Combine(m_NumberOfCalibrationPointsChanged, value); }
			remove { m_NumberOfCalibrationPointsChanged = (EventHandler)Delegate.Remove(m_NumberOfCalibrationPointsChanged, value); }
		}

		///<summary>
		/// event handler triggered when the Pipe outer Diameter in the environment changed
		///</summary>
		public event EventHandler EnvironmentPipeOuterDiameterChanged
		{
			add { m_EnvironmentPipeOuterDiameterChanged = (EventHandler)Delegate.Combine(m_EnvironmentPipeOuterDiameterChanged, value); }
			remove { m_EnvironmentPipeOuterDiameterChanged = (EventHandler)Delegate.Remove(m_EnvironmentPipeOuterDiameterChanged, value); }
		}
		
		/// <summary>
		/// event handler triggered when one Pipe Wall in the environment changed
		/// </summary>
		public event EventHandler EnvironmentPipeWallChanged
		{
			add { m_EnvironmentPipeWallChanged = (EventHandler)Delegate.Combine(m_EnvironmentPipeWallChanged, value); }
			remove { m_EnvironmentPipeWallChanged = (EventHandler)Delegate.Remove(m_EnvironmentPipeWallChanged, value); }
		}

		/// <summary>
		/// event handler triggered when the Pipe Lining in the environment changed
		/// </summary>
		public event EventHandler EnvironmentPipeLiningChanged
		{
			add { m_EnvironmentPipeLiningChanged = (EventHandler)Delegate.Combine(m_EnvironmentPipeLiningChanged, value); }
			remove { m_EnvironmentPipeLiningChanged = (EventHandler)Delegate.Remove(m_EnvironmentPipeLiningChanged, value); }
		}

		/// <summary>
		/// event handler triggered when the Selected Fluid in the environment changed
		/// </summary>
		public event EventHandler EnvironmentSelectedFluidChanged
		{
			add { m_EnvironmentSelectedFluidChanged = (EventHandler)Delegate.Combine(m_EnvironmentSelectedFluidChanged, value); }
			remove { m_EnvironmentSelectedFluidChanged = (EventHandler)Delegate.Remove(m_EnvironmentSelectedFluidChanged, value); }
		}
		#endregion
		
		#region ... Methodes ...

		/// <see cref="TransmitterItemContainerBase.AddRules()"/>
		public override void AddRules()
		{
			// The facade-wide rules are built before the base class adds its own rules.
			AddAllRules();
			base.AddRules();
		}

		/// <see cref="TransmitterItemContainerBase.DestroyItems()"/>
		public override void DestroyItems()
		{
			//abmelden an reinen Environment-Daten
			m_FluidFacade.FluidName.ValueChanged -= OnFluidChanged;

			m_PipeFacade.OuterDiameter.ValueChanged -= OnPipeOuterDiameterChanged;
			m_PipeFacade.PipeWall.Thickness.ValueChanged -= OnPipeWallChanged;
			m_PipeFacade.PipeLining1.Thickness.ValueChanged -= OnPipeLiningChanged;
			m_PipeFacade.PipeLining2.Thickness.ValueChanged -= OnPipeLiningChanged;
			m_PipeFacade.PipeLining1.IsEnabled.ValueChanged -= OnPipeLiningChanged;
			m_PipeFacade.PipeLining2.IsEnabled.ValueChanged -= OnPipeLiningChanged;

			// The environment handlers are detached before the proxies are cleared, so a late
			// change event cannot write into cleared proxies.
			Helpers.ClearProxyCollection(m_Proxies);
			base.DestroyItems();
		}
		#endregion

		/// <summary>
		/// Liefert alle Werte außer IsEnabled und der Futterdicke, inkl. der Werte aller Kalibrierpunkte
		/// </summary>
		private IEnumerable<ITransmitterValueBase> GetAllItemsExceptEnabledAndLining()
		{
			// Yields the pipe and fluid values, the mirror mode, and every duty and reference
			// value of each point. IsEnabled is left out because it controls relevance. The lining
			// thickness is yielded here as well.
			yield return PipeOuterDiameter;
			yield return PipeWallThickness;
			yield return PipeLiningThickness;
			yield return SelectedFluidName;
			yield return IsMirrorMode;

			foreach (var calibrationPoint in m_CalibrationPoints)
			{
				yield return calibrationPoint.DutyFactor;
				yield return calibrationPoint.DutyFlowOffset;
				yield return calibrationPoint.DutyFlowVelocity;
				yield return calibrationPoint.DutyVolumeFlow;
				yield return calibrationPoint.DutyVolumeOffset;
				yield return calibrationPoint.ReferenceFlowVelocity;
				yield return calibrationPoint.ReferenceVolumeFlow;
			}
		}

		/// <summary>
		/// Fügt dieser Fassaden-Klasse die einzelnen Rules hizu...
		/// </summary>
		private void AddAllRules()
		{
			//Rule.RemoveAllRules() ohne diese Rule entsteht ein Memgueleak
			//sollte immer an erster Stelle in dieser Methode stehen
			Rule.RemoveAllRules();

			// While multipoint calibration is enabled, every value except IsEnabled and the lining
			// becomes relevant. The lining is handled by the next rule.
			Rule.IfRelevantAndTrue(IsEnabled)
				.SetRelevant(GetAllItemsExceptEnabledAndLining().ToArray());
			
			// The lining thickness only becomes relevant when at least one of the two pipe linings
			// is enabled.
			Rule.IfRelevantAndTrue(IsEnabled)
				.And.IfRelevantAndTrue(
				m_PipeFacade.PipeLining1.IsEnabled, m_PipeFacade.PipeLining2.IsEnabled,
				(lin1, lin2) => lin1.Value || lin2.Value)
				.SetRelevant(m_PipeLining);

			// The spacing check needs at least two points. With zero or one point, no duty error
			// rule exists.
			if (m_CalibrationPoints.Count >=2)
			{
				// Sorting happens each time the rules are rebuilt. So after any add or remove, min
				// and max reflect the current point set. If two points have equal velocities,
				// which one becomes min or max depends on list order.
				var action =
					m_CalibrationPoints.OrderBy(p => p.DutyFlowVelocity.Value);
				var min = action.First();
				var max = action.Last();
				// The duty check compares only the slowest and fastest point. An error is set when
				// the slowest duty velocity is below 3 % of the fastest. For example, with a
				// fastest velocity of 10.0 the error appears once the slowest drops below 0.3. The
				// error is attached to every duty value of both points, so either end can be
				// edited to clear it.
				Rule.IfRelevantAndTrue(min.DutyFlowVelocity, max.DutyFlowVelocity,
					(min1, max1)=> min1.Value < max1.Value*0.03)
                    .SetError(() => UI.SetupViewToolTipErrorCalibrationPointDuty,
                    min.DutyFactor, max.DutyFactor, min.DutyFlowOffset, max.DutyFlowOffset, 
					min.DutyFlowVelocity, max.DutyFlowVelocity, min.DutyVolumeFlow, 
					max.DutyVolumeFlow, min.DutyVolumeOffset, max.DutyVolumeOffset);
			}
		}

		/// <summary>
		/// <para>Die Kennlininen Punkte müssen alle neu berechent werden</para> 
		/// <para>wenn eine geänderung der Durchmesser, Rohrwand oder Futter stattfindet</para>
		/// </summary>
		private void RecalculateVolumeFlowUnits()
		{
			foreach (var calibrationPoint in m_CalibrationPoints)
			{
				//wird in TransmitterUnitTab!!. CalibrationPointsControl verwendet
				calibrationPoint.ReinitializeVolumeFlowValues();
			}
		}

		#region ... EventHandling ...

		/// <summary>
		/// Handlers are invoked with this facade as sender. A null delegate, meaning no
		/// subscribers, is ignored.
		/// </summary>
		private void FireEventHandler(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private void OnPipeOuterDiameterChanged(object sender, EventArgs e)
		{
			m_PipeOuterDiameter.Value = m_PipeFacade.OuterDiameter.Value;
			FireEventHandler(m_EnvironmentPipeOuterDiameterChanged);

			//erst nach der Active-Umschaltung wird DaTa mit DiameterFactor gespeist!
			if (!IsEnabled.Value)
				m_PipeOuterDiameter.Apply();
			// The volume flow values of all points depend on the pipe geometry, so they are
			// recalculated after every geometry change.
			RecalculateVolumeFlowUnits();
		}

		private void OnPipeWallChanged(object sender, EventArgs e)
		{
			m_PipeWallThickness.Value = m_PipeFacade.PipeWall.Thickness.Value;
			FireEventHandler(m_EnvironmentPipeWallChanged);

			//erst nach der Active-Umschaltung wird DaTa mit DiameterFactor gespeist!
			if (!IsEnabled.Value)
				m_PipeWallThickness.Apply();
			RecalculateVolumeFlowUnits();
		}

		private void OnPipeLiningChanged(object sender, EventArgs e)
		{
			// Only enabled linings count toward the total. With lining 1 enabled at 2.0 and lining
			// 2 enabled at 1.5, the mirrored thickness is 3.5. With both disabled it is 0.0.
			double d = 0.0;
			if (m_PipeFacade.PipeLining1.IsEnabled.Value)
			{
				d = m_PipeFacade.PipeLining1.Thickness.Value;
			}
			if (m_PipeFacade.PipeLining2.IsEnabled.Value)
			{
				d += m_PipeFacade.PipeLining2.Thickness.Value;
			}
			m_PipeLining.Value = d;

			FireEventHandler(m_EnvironmentPipeLiningChanged);

			//erst nach der Active-Umschaltung wird DaTa mit DiameterFactor gespeist!
			if (!IsEnabled.Value)
				m_PipeLining.Apply();
			RecalculateVolumeFlowUnits();
		}

		private void OnFluidChanged(object sender, EventArgs e)
		{
			// A fluid change does not recalculate volume flow values. Only the three pipe handlers
			// do that.
			m_FluidName.Value = m_FluidFacade.FluidName.Value;
			FireEventHandler(m_EnvironmentSelectedFluidChanged);

			//erst nach der Active-Umschaltung wird DaTa mit DiameterFactor gespeist!
			if (!IsEnabled.Value)
				m_FluidName.Apply();
		}

		#endregion

		/// <summary>
		/// <para>Proxies werden von LogicConvertor hinzugefügt, nach hinzufügen und entfernen</para> 
		/// <para> handelt es den Neuzustand als 'sich geändert'</para>
		/// </summary>
		/// <param name="proxy"></param>
		internal void AddProxy(MultiPointCalibrationProxy proxy)
		{
			// The proxy is only added to the collection. Existing calibration points and value
			// facades are not extended here.
			m_Proxies.Add(proxy);
		}

		/// <summary>
		/// <para>Proxies werden von LogicConvertor hinzugefügt, nach hinzufügen und entfernen</para> 
		/// <para> handelt es den Neuzustand als 'sich geändert'</para>
		/// </summary>
		/// <param name="proxy"></param>
		internal void RemoveProxy(MultiPointCalibrationProxy proxy)
		{
			m_Proxies.Remove(proxy);
		}

		/// <summary>
		/// <para>Proxies werden von LogicConvertor hinzugefügt, nach hinzufügen und entfernen</para> 
		/// <para> handelt es den Neuzustand als 'sich geändert'</para>
		/// </summary>
		internal bool IsCalibrationPointsCountChanged
		{
			get { return m_IsCalibrationPointsCountChanged; }
			set { m_IsCalibrationPointsCountChanged = value; }
		}
	}
}
