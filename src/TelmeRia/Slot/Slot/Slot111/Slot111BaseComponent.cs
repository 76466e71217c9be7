/*
 * Base for Slot111 environment components; it gathers shared references at different stages of the
 * component lifecycle. Load stores the reels game and scene. ProcessEnvironment caches the entity
 * engine, icon model, reel config and icon renderer. OnGameSceneLoaded finds the animation
 * placeholder node. Initialize reads the drawable component index through ReelsGame, so it needs
 * Load to have run first. Subscribe wires EndMakeRequest to a virtual hook for subclasses. One
 * ActionActivator is created lazily and reused by later calls, and Unload stops and clears it. Run
 * does nothing here and is left for subclasses to override.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Sounds;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using static TelmeRia.Slot.SlotCommon.GraphicsSlotGame;

namespace TelmeRia.Slot.Slot.Slot111
{
	internal class Slot111BaseComponent : EnvironmentComponent, IRunnerComponent
	{
		protected BaseReelsGame ReelsGame;

		protected Engine Engine;

		protected IIconModel IconModel;

		protected ActionActivator ActionActivator;

		protected GameComponent GameScene;

		protected IReelsConfig ReelConfig;

		protected IReelsIconsObject IconRendererObject;

		protected ContainerNode AnimationHolder;

		protected Index DrawableIndex;

		/// <summary>
		/// Needs Load to have set GameScene to a GraphicsSlotGame; otherwise the cast or member
		/// access throws.
		/// </summary>
		protected bool IsFreeSpins => ((GraphicsSlotGame)GameScene).SlotStateListener.IsFreeSpins;

		public override void ProcessEnvironment()
		{
			Engine = MachineEnvironment.ReelEngine.EntitiesEngine;
			IconModel = MachineEnvironment.IconModel;
			ReelConfig = MachineEnvironment.ReelEngine.ReelConfig;
			IconRendererObject = MachineEnvironment.IconRenderObject;
		}

		public override void OnGameSceneLoaded(GameComponent scene)
		{
			base.OnGameSceneLoaded(scene);
			AnimationHolder = scene.FindById<ContainerNode>("animation_placeholder");
		}

		public override void Initialize()
		{
			base.Initialize();
			// Reads through ReelsGame, so Load must have set it before Initialize runs.
			DrawableIndex = ReelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
		}

		public override void Subscribe()
		{
			base.Subscribe();
			ReelsGame.EndMakeRequest += OnEndMakeRequest;
		}

		public override void Unsubscribe()
		{
			base.Unsubscribe();
			// ReelsGame is null if Load never ran, so the handler is only removed when there is a
			// game to remove it from.
			if (ReelsGame != null)
			{
				ReelsGame.EndMakeRequest -= OnEndMakeRequest;
			}
		}

		public override void Load(LoadContext context)
		{
			ReelsGame = context.ReelsGame;
			GameScene = context.GameScene;
		}

		public override void Unload(LoadContext context)
		{
			base.Unload(context);
			if (ActionActivator != null)
			{
				// The activator is stopped before it is dropped, and clearing the field makes the
				// next GetActionActivator create a new one.
				ActionActivator.Stop();
				ActionActivator = null;
			}
		}

		protected virtual void OnEndMakeRequest()
		{
		}

		/// <summary>
		/// The first call creates the activator with the given action, even when that action is
		/// null. Later calls keep the same activator and swap in the action only when one is
		/// passed; a null argument leaves the current action in place.
		/// </summary>
		protected ActionActivator GetActionActivator(AbstractAction action = null)
		{
			if (ActionActivator == null)
			{
				ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, action);
			}
			else if (action != null)
			{
				ActionActivator.Action = action;
			}
			return ActionActivator;
		}

		public virtual void Run(TelmeRia.Core.Awaiter<bool> awaiter = null)
		{
		}
	}
}
