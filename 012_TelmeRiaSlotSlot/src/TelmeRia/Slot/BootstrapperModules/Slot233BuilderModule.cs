using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.API;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using ReelsEngine;

using MinigameEngine.MultiEngine;
using MinigameEngine.MultiEngine.Builders;
using ReelsEngine.MultiEngine;
using Newtonsoft.Json.Linq;

using TelmeRia.Shared.Animations;
using TelmeRia.Shared.Slot.Actions.IconsLogic;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Core.Icons;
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
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot233;
using TelmeRia.Slot.Slot.Slot233.Features;
using TelmeRia.Slot.Slot.Slot233.Payments;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotLogic;
using TelmeRia.Shared.Slot.Actions.Paytables.ReelAnimatorComponents;
using TelmeRia.Shared.Slot.Actions.Paytables;

namespace TelmeRia.Slot.BootstrapperModules
{
	/// <summary>
	/// Machine 233 reuses Slot189BuilderModule entirely. Only the machine id differs, and the base
	/// uses it to pick the config and content.
	/// </summary>
	public class Slot233BuilderModule : Slot189BuilderModule
	{
		protected override int MachineId
		{
			get { return 233; }
		}
	}
}
