/*
 * Resolves a unit by GPP, by selection mode, or by GPP for a given channel, and raises an event
 * when a unit changes.
 */
using System;

using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ITransmitterUnitSelector
	{
		IUnit GetUnit(GPP gpp);
		IUnit GetUnit(EUnitSelectionMode mode);
		IUnit GetUnit(GPP gpp, string channelId);
		event EventHandler UnitChanged;
	}
}
