/*
 * Declares one game mode's slot configuration: engine indexes, graphics params, reel mappings,
 * icon enumerators, icon model and icon configs, and reel copiers, all as read-only lists. It also
 * carries the mode itself and the switcher settings.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot280.SlotConfiguration.Configurations
{
	internal interface ISlot280SlotConfiguration
	{
		Slot280GameMode Mode { get; }
		IReadOnlyList<int> EngineIndexes { get; }
		IReadOnlyList<IGraphicsSlotParams> Params { get; }
		IReadOnlyList<MultiEngineReelMapping> ReelMappings { get; }
		IReadOnlyList<IIconEnumerator> IconEnumerators { get; }
		IReadOnlyList<Slot280IconModelConfiguration> IconModelsConfig { get; }
		IReadOnlyList<Slot280IconsConfiguration> IconsConfig { get; }
		IReadOnlyList<ISlot280ReelCopier> ReelCopiers { get; }
		Slot280SwitcherConfiguration SwitcherConfig { get; }
	}
}
