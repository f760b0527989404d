/*
 * Groups a device's display settings and its global units under one container node. The
 * constructor wraps the edit-and-show and main-mode sources in a DisplayAndEdits child and the
 * unit source in a GlobalUnits child. It registers both children with the base container, and the
 * two interface properties hand them out typed as their logic interfaces.
 */
using System.Diagnostics;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    [DebuggerDisplay("Logic ({Name,nq})")]
    public class DeviceDisplay : TransmitterItemContainerBase, ILogicDeviceDisplay
    {
        private readonly DisplayAndEdits m_DisplayAndEdits;
        private readonly GlobalUnits m_GlobalUnits;


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDisplay"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The name localization info.</param>
        /// <param name="editAndShows">The edit and shows.</param>
        /// <param name="mainModes">The MainModes.</param>
        /// <param name="totalizer">The totalizer.</param>
        /// <param name="units">The units.</param>
        public DeviceDisplay(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IEditAndShows editAndShows,
            IMainModes mainModes,
            ITotalizer totalizer,
            IGlobalUnits units)
            : base(container, nameLocalizationInfo, true)
        {
            // Each child is given this instance as its container. DisplayAndEdits needs both the
            // edit-and-show and the main-mode sources because its values come from both.
            m_DisplayAndEdits = new DisplayAndEdits(
                this,
                Localization.DeviceDisplayParameterContainerDisplayAndEdits,
                editAndShows,
                mainModes);
            m_GlobalUnits = new GlobalUnits(
                this,
                Localization.DeviceDisplayParameterContainerGlobalUnits,
                units);
               
            // Both children are registered only after both are fully built, display settings first
            // and units second.
            AddItem(m_DisplayAndEdits);
            AddItem(m_GlobalUnits);
        }

        #endregion


        #region ILogicDeviceDisplay

        public ILogicDisplayAndEdits DisplayAndEdits
        {
            get { return m_DisplayAndEdits; }
        }

        public ILogicGlobalUnits GlobalUnits
        {
            get { return m_GlobalUnits; }
        }

        #endregion
    }
}
