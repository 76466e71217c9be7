using Autofac;
using TelmeRia.Shared;
using TelmeRia.Core.Factory;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.API;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot;
using TelmeRia.Slot.BootstrapperModules;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using MinigameEngine.MultiEngine;
using MinigameEngine.MultiEngine.Builders;
using ReelsEngine;
using ReelsEngine.MultiEngine;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.Cascading;
using TelmeRia.Shared.MultiEngine;
using TelmeRia.Shared.Slot.Actions.IconsLogic;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Resolution;
using TelmeRia.Slot.Actions.IconsAnimatorComponents.BehaviourComponents;
using TelmeRia.Slot.Animations.IconsAnimation.Parameters;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.SlotGeneralShowingAllWins;
using TelmeRia.Slot.EnvironmentComponents.PreScatterCoins;
using TelmeRia.Slot.Features;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Resolution;
using TelmeRia.Slot.Slot.Slot77;
using TelmeRia.Slot.Slot.Slot77.Features;
using TelmeRia.Slot.Slot.Slot_XXX.Payments;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot219;
using TelmeRia.Slot.Slot.Slot227;
using TelmeRia.Slot.Slot.Slot227.Features;

namespace TelmeRia.Slot.BootstrapperModules
{
	/// <summary>
	/// Machine 227 reuses Slot178BuilderModule unchanged except for the machine id. Any change to
	/// the Slot178 registrations therefore also changes this machine.
	/// </summary>
	public class Slot227BuilderModule : Slot178BuilderModule
	{
		/// <summary>
		/// The base module reads this id when it loads per-machine config.
		/// </summary>
		protected override int MachineId 
		{
			get { return 227; }
		}
	}
}
