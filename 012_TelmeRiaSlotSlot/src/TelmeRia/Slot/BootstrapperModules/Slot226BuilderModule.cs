using Autofac;
using TelmeRia.Core.Factory;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Cascading;
using TelmeRia.Shared.Legacy.Logic;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.API;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Shared.Slot.SlotEventSenders;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using MinigameEngine.MultiEngine;
using MinigameEngine.MultiEngine.Builders;
using ReelsEngine;
using ReelsEngine.MultiEngine;
using TelmeRia.Slot.SlotLogic.Hardcode.WildReels;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Features;
using TelmeRia.Shared.MultiEngine;
using TelmeRia.Shared.Slot.Actions.IconsLogic;
using TelmeRia.Shared.Slot.MultiEngine.StateMachine;
using TelmeRia.Shared.Resolution;
using TelmeRia.Slot.Animations.IconsAnimation;
using TelmeRia.Slot.Animations.IconsAnimation.Parameters;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.SlotGeneralShowingAllWins;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Features;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot4.Animations;
using TelmeRia.Slot.Slot.Slot61;
using TelmeRia.Slot.Slot.Slot61.Payments;
using TelmeRia.Slot.Slot.Slot61.SoundCallers;
using TelmeRia.Slot.Slot.Slot140;
using TelmeRia.Slot.Slot.Slot150;
using TelmeRia.Slot.SlotCommon.Adapters.Context;
using TelmeRia.Slot.SlotCommon.Slot223.StateMachines;
using TelmeRia.Slot.SlotCommon.Slot226;
using TelmeRia.Slot.SlotCommon.Slot226.StateMachines.Core;
using TelmeRia.Slot.SlotCommon.Slot231;

namespace TelmeRia.Slot.BootstrapperModules
{
	/// <summary>
	/// Machine 226 takes every registration from Slot150BuilderModule. Only the machine id changes,
	/// which selects the config and content keyed by that id in the base module.
	/// </summary>
	public class Slot226BuilderModule : Slot150BuilderModule
	{
		/// <summary>
		/// Any override of this id must stay unique among machine modules. Config lookups keyed by
		/// MachineId would otherwise load the wrong machine's data.
		/// </summary>
		protected override int MachineId
		{
			get { return 226; }
		}
	}
}
