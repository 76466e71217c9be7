/*
 * Registers machine 227 by inheriting every registration of Slot178BuilderModule unchanged. The
 * only difference is the MachineId override, so anything the base module derives from MachineId
 * now gets 227.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.BootstrapperModules;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using ReelsEngine;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot77;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot219;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot227BuilderModule : Slot178BuilderModule
	{
		protected override int MachineId 
		{
			get { return 227; }
		}
	}
}
