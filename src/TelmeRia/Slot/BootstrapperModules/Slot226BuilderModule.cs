/*
 * Registers machine 226 by inheriting every registration of Slot150BuilderModule unchanged. The
 * only difference is the MachineId override, so anything the base module derives from MachineId
 * now gets 226.
 */
using Autofac;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Shared.Slot.SlotEventSenders;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using ReelsEngine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot61;
using TelmeRia.Slot.Slot.Slot140;
using TelmeRia.Slot.Slot.Slot150;
using TelmeRia.Slot.SlotCommon.Slot231;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot226BuilderModule : Slot150BuilderModule
	{
		protected override int MachineId
		{
			get { return 226; }
		}
	}
}
