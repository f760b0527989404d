/*
 * Exposes multifunctional outputs through BinaryOutputsViewModel unchanged, passing the logic
 * outputs, measurement tasks and mode straight to its constructor.
 */
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class MultiFunctionalOutputsViewModel : BinaryOutputsViewModel
    {
        public MultiFunctionalOutputsViewModel(IEnumerable<ILogicBinaryOutput> logicOutputs, ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode) : base(logicOutputs, measurementTasks, hpiMode)
        {
        }
    }
}
