/*
 * Registers machine 233 by inheriting all of Slot189BuilderModule's registrations and overriding
 * only MachineId to return 233; no services are added or replaced.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using ReelsEngine;

using Newtonsoft.Json.Linq;

using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot233BuilderModule : Slot189BuilderModule
	{
		protected override int MachineId
		{
			get { return 233; }
		}
	}
}
