/*
 * Represents material selection: the selected material's descriptor, name and sound speed as
 * transmitter values, a settable selected entry drawn from an available list, and separate events
 * for changes to the selection and to that list.
 */
using System;
using System.Collections.Generic;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicMaterial : IEditState
	{
		ITransmitterValue<ushort> SelectedMaterialDescriptor { get; }
		ITransmitterValue<string> SelectedMaterialName { get; }
		ITransmitterValue<double> SelectedMaterialSoundspeed { get; }
		ILogicSelectableMaterial SelectedMaterial { get; set; }
		IEnumerable<ILogicSelectableMaterial> AvailableMaterials { get; }
		event EventHandler SelectedMaterialChanged;
        event EventHandler AvailableMaterialsChanged;
		void CreateNewOtherMaterial();
	}
}
