/*
 * Activates the scene and reel engine of one mode and deactivates the rest. Initialize must run
 * first. It pairs each scene node "slot_0", "slot_1", and so on with the reel engine of the same
 * index and builds an activation controller that uses the "show" and "default" events.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.Utils;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot286.Switcher
{
	public class Slot286SlotSwitcher : MultiModeSlotSwitcherBase
	{
		private readonly IMultiReelEngine _reelEngines;

		private readonly ISlotSceneProvider _sceneProvider;

		private readonly Slot286SwitcherConfig _switcherConfig;

		public Slot286SlotSwitcher(ISlotSceneProvider sceneProvider, IMultiReelEngine reelEngines, Slot286SwitcherConfig switcherConfig)
		{
			_sceneProvider = sceneProvider;
			_reelEngines = reelEngines;
			_switcherConfig = switcherConfig;
		}

		public override void Initialize()
		{
			for (int i = 0; i < _switcherConfig.EngineSizesCount; i++)
			{
				string id = string.Format(_switcherConfig.SlotObjectNamePattern, i);
				var value= _sceneProvider.SlotScene.FindById<AbstractNode>(id).GetArray();
				ActivationControllers.Add(new SlotActivationController(i, value, _reelEngines.ReelEngines[i].GetArray(), "show", "default"));
			}
		}

		public override void Switch(int mode)
		{
			// Because deactivation comes before activation, an unknown mode leaves every layout
			// off, while CurrentMode is still set to that mode.
			ActivationControllers.Where(x => x.Mode != mode).ForEach(x => x.Deactivate());
			ActivationControllers.Where(x => x.Mode == mode).ForEach(x => x.Activate());
			base.CurrentMode = mode;
		}
	}
}
