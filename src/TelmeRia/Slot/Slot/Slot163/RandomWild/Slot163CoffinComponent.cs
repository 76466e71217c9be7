/*
 * Runs the random-wild feature on reel engine 0. When a stopped spin has a reel filled entirely
 * with the configured wild-reel icon, a coffin is shown over that reel, and icons in the
 * random-wild id range are turned into the replacement icon under coin animations. Five stop
 * transitions get a lazily built sequence that hides the previous coffin, shows the new one and
 * then runs the transition's own animation. Run later plays the substitutions and the coffin
 * animation, holding the awaiter until they end, and moves the reel index into
 * _oldCoffinReelIndex. The next Accelerate hides that old coffin, and each exit of MakeRequest
 * makes all entities visible again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot163;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;

namespace TelmeRia.Slot.Slot.Slot163.RandomWild
{
	internal class Slot163CoffinComponent : ListenerSlotComponent, IListener<SlotEvents.PopupIsClosed>, IListener<ReelsEvents.Accelerate>, IRunnerComponent
	{
		private readonly IIconReplaceRule _iconReplaceRule;
		private readonly Slot163Config _config;
		private readonly AbstractIntervalAction _disableControllsAction;
		private readonly AbstractIntervalAction _enableControllsAction;
		private readonly List<GameComponent> _wildObjects = new List<GameComponent>();
		/// <summary>
		/// Shared wait step that a stop sequence waits on while the previous coffin hides. Skip
		/// true means there is nothing to wait for, and the hide animation's completion callback
		/// sets it back to true.
		/// </summary>
		private readonly WaitAction _coffinHideWaitAction = new WaitAction();

		private Slot125ActionActivatorProvider _actionActivatorProvider;
		private ReelEngine _reelEngine;
		private GameComponent _wildHolder;
		private Vector2D _symbolSize;
		private Index _drawableIndex;
		private GameComponent _coffin;
		private ISoundPlayerWrapper _substituteSound;

		/// <summary>
		/// Marks "no coffin reel". _coffinReelIndex is set when a stop animation is built and
		/// consumed by Run. _oldCoffinReelIndex then holds it until the next stop sequence is
		/// built, so the coffin can be hidden on the following spin.
		/// </summary>
		private const int WrongCoffinReelIndex = -1;
		private int _coffinReelIndex = WrongCoffinReelIndex;
		private int _oldCoffinReelIndex = WrongCoffinReelIndex;

		public Slot163CoffinComponent(IIconReplaceRule iconReplaceRule, Slot163Config config)
		{
			_iconReplaceRule = iconReplaceRule;
			_config = config;
			_coffinHideWaitAction.Skip = true;
			// Controls are blocked by sending PopupIsOpened and freed by sending Decelerate. These
			// two shared actions bracket the coffin steps in every stop sequence that has any.
			_disableControllsAction = new FuncIntervalAction(()=> MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>(), true);
			_enableControllsAction = new FuncIntervalAction(()=> MachineEnvironment.EventAggregator.SendMessage<ReelsEvents.Decelerate>(), true);
		}

		public override void Unload(LoadContext context)
		{
			_actionActivatorProvider?.Stop();
			base.Unload(context);
		}

		public override void Initialize()
		{
			base.Initialize();
			MultiEngineMachineEnvironment multiEngineMachineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
			// Only the first reel engine is used for entities, sizes and positions.
			_reelEngine = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines[0];
			_wildHolder = MachineEnvironment.SlotScene.FindById("coins_random_wild_icon_holder");
			_actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
			_symbolSize = multiEngineMachineEnvironment.MultiReelEngines.ReelEngines[0].ReelConfig.SymbolSize;
			_drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			_coffin = MachineEnvironment.SlotScene.FindById("coffin");
			_substituteSound = Shared.Utils.GetSoundWrapper(MachineEnvironment.SoundsScene.FindById("change_icon_effect"));

			// Each transition keeps its original animation but wraps it, so the coffin steps run
			// before it on every kind of stop.
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopRegularSpin);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBeginFreeSpin);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBonus);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopFreeSpin);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopScatter);
		}

		public override void Subscribe()
		{
			base.Subscribe();
			// Leaving MakeRequest clears the previous spin's substitutions before new reels are
			// shown.
			GameStateMachine.MakeRequest.Exited += ShowAllEntities;
			MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.MakeRequest.Exited -= ShowAllEntities;
			}

			MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
			base.Unsubscribe();
		}

		private void OnActiveChanged(GameComponent pulser)
		{
			// The action provider is paused while the game scene is inactive, so coffin and wild
			// animations freeze with it.
			_actionActivatorProvider?.Pause(!pulser.Active);
		}

		public void Handle(SlotEvents.PopupIsClosed message)
		{
			// Only while a coffin reel found at stop has not yet been consumed by Run is the
			// footer put back into busy spin after a popup closes.
			if (_coffinReelIndex != WrongCoffinReelIndex)
			{
				MachineEnvironment.Footer.ToBusySpin();
			}
		}

		public void Handle(ReelsEvents.Accelerate message)
		{
			StartCoffinHideAnimation();
		}

		private void ShowAllEntities()
		{
			// Substitute marker entities are removed first, then every remaining entity is made
			// visible again.
			_reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
			foreach (Entity entity in _reelEngine.EntitiesEngine.GetAllEntities().Array)
			{
				_reelEngine.SetVisible(entity, true);
			}
		}

		private void LoadWildObject()
		{
			GameComponent wildObject = Shared.Utils.Load(MachineEnvironment.ResourceFactory, "slot/wildCoins.object");
			_wildHolder.AddChild(wildObject);
			_wildObjects.Add(wildObject);
		}

		private AbstractIntervalAction GetSubstituteAction(IconIndex icon)
		{
			// The stopped icon id is read when the action is built. The lambda that substitutes it
			// runs later, during playback.
			int drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);
			var changeIconAction = new FuncIntervalAction(() =>
			{
				int replaceTo = _iconReplaceRule.GetReplacedWildIcon(drawId);
				_reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, replaceTo, false, "");
				_reelEngine.GetStopedEntity(icon.Reel, icon.Line).Set(_drawableIndex, replaceTo);
				_substituteSound.Play();
			}, true);
			// After the substitution, the marker entities stay for SubstituteRemoveDelay and are
			// then removed.
			return new SequenceInterval(
				changeIconAction,
				new DelayAction((float)_config.RandomWild.SubstituteRemoveDelay),
				new FuncIntervalAction(()=> _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker), true));
		}

		private AbstractIntervalAction CreateAnimationActions(List<IconIndex> icons)
		{
			if (icons.Count == 0)
			{
				return new EmptyIntervalAction(0);
			}

			List<AbstractIntervalAction> reelActions = new List<AbstractIntervalAction>();
			// The coin objects are pooled and only grow. For example, 3 wild icons with 1 pooled
			// object loads 2 more, and later spins reuse them.
			while (icons.Count > _wildObjects.Count)
			{
				LoadWildObject();
			}

			for (int i = 0; i < icons.Count; i++)
			{
				IconIndex iconIndex = icons[i];
				GameComponent wildObject = _wildObjects[i];

				AbstractIntervalAction changeIconAnimation = wildObject.GetAnimation("bang0");
				AbstractIntervalAction wildAnimation = wildObject.GetAnimation("empty");
				SequenceInterval changeIcon = new SequenceInterval(
					new DelayAction(changeIconAnimation.DurationInMilliseconds / 3f),
					GetSubstituteAction(iconIndex));
				var totalReelAction = new ParallelInterval(changeIconAnimation, changeIcon);
				wildObject.GetTransformModel().Position = new Vector2D(iconIndex.Reel * _symbolSize.X, iconIndex.Line * _symbolSize.Y);
				reelActions.Add(new SequenceInterval(totalReelAction, wildAnimation));
			}

			// All cells animate in parallel after one shared DelayBeforeReplaceIcons.
			return new SequenceInterval(
				new DelayAction((float)_config.RandomWild.DelayBeforeReplaceIcons),
				new ParallelInterval(reelActions));
		}

		private List<IconIndex> GetWildIcons(SpinResponse response)
		{
			List<IconIndex> wildIcons = new List<IconIndex>();
			List<List<int>> viewReels = response.ViewReels;
			for (int i = 0; i < viewReels.Count; i++)
			{
				for (int j = 0; j < viewReels[i].Count; j++)
				{
					int iconId = viewReels[i][j];
					if (_iconReplaceRule.IsRandomWildIcon(iconId))
					{
						wildIcons.Add(new IconIndex(i, j, iconId, true));
					}
				}
			}

			return wildIcons;
		}

		private int GetWildReelIndex(SpinResponse current)
		{
			List<List<int>> viewReels = current.ViewReels;
			for (int i = 0; i < viewReels.Count; i++)
			{
				// A reel counts only if every icon equals WildReelIconId. A reel with no icons
				// also counts. The first such reel wins.
				bool isWildReel = true;
				for (int j = 0; j < viewReels[i].Count; j++)
				{
					if (viewReels[i][j] != _config.RandomWild.WildReelIconId)
					{
						isWildReel = false;
					}
				}

				if (isWildReel)
				{
					return i;
				}
			}

			return WrongCoffinReelIndex;
		}

		private void SetCoffinPosition(int reel)
		{
			Vector2D position = _coffin.GetTransformModel().Position;
			// Only X moves to the reel column; the coffin keeps its Y.
			position.X = _symbolSize.X * reel;
			_coffin.GetTransformModel().Position = position;
		}

		private AbstractIntervalAction GetCoffinShowAnimation(int reel)
		{
			return new SequenceInterval(
				new FuncIntervalAction(()=> SetCoffinPosition(reel), true),
				_coffin.GetAnimation("show"));
		}

		private AbstractIntervalAction GetCoffinHideAnimation(int reel)
		{
			return new SequenceInterval(
				new DelayAction((float)(reel * _config.RandomWild.CoffinHideDelayPerReel)),
				_coffin.GetAnimation("hide"));
		}

		private void StartCoffinHideAnimation()
		{
			// No coffin was left from the previous spin, so the shared wait step stays skipped and
			// the stop sequence passes it at once.
			if (_oldCoffinReelIndex == WrongCoffinReelIndex)
			{
				_coffinHideWaitAction.Skip = true;
				return;
			}

			_coffinHideWaitAction.Skip = false;
			_actionActivatorProvider.StartAction(GetCoffinHideAnimation(_oldCoffinReelIndex),
				() =>
				{
					_coffinHideWaitAction.Skip = true;
				});
		}

		private AbstractIntervalAction CreateCoffinShowActions(SpinResponse current, SpinResponse previous, AbstractIntervalAction baseAnimation)
		{
			List<AbstractIntervalAction> animationActions = new List<AbstractIntervalAction>();
			_coffinReelIndex = GetWildReelIndex(current);
			// Controls are blocked if there is an old coffin to wait for or a new one to show.
			if (_oldCoffinReelIndex != WrongCoffinReelIndex || _coffinReelIndex != WrongCoffinReelIndex)
			{
				animationActions.Add(_disableControllsAction);
			}

			if (_oldCoffinReelIndex != WrongCoffinReelIndex)
			{
				animationActions.Add(_coffinHideWaitAction);
			}

			if (_coffinReelIndex != WrongCoffinReelIndex)
			{
				WaitAction coffinShowWaitAction = new WaitAction();
				// The show animation runs through the action provider rather than inside this
				// sequence. The sequence waits on coffinShowWaitAction, which its completion
				// callback releases.
				animationActions.Add(new FuncIntervalAction(()=>
				{
					_actionActivatorProvider.StartAction(GetCoffinShowAnimation(_coffinReelIndex),
						() =>
						{
							coffinShowWaitAction.Skip = true;
						});
				}, true));
				animationActions.Add(coffinShowWaitAction);
			}

			// The list is non-empty here only when the disable action was added, so enabling
			// always pairs with disabling.
			if (animationActions.Count > 0)
			{
				animationActions.Add(_enableControllsAction);
			}

			animationActions.Add(baseAnimation);
			// The old index is cleared once its hide wait is in the sequence, so a later stop
			// without Run does not wait on it again.
			_oldCoffinReelIndex = WrongCoffinReelIndex;
			return new SequenceInterval(animationActions);
		}

		private void AddAnimationOnTransition(IResponseTransition<SpinResponse> transition)
		{
			AbstractIntervalAction baseAnimation = transition.TransitionAction;
			// The responses are read when the transition requests its animation, not when
			// Initialize runs.
			transition.SetLazyAnimation(()=> CreateCoffinShowActions(GameStateMachine.Stop.CurrentResponse, GameStateMachine.Stop.PreviousResponse,
				baseAnimation));
		}

		public void Run(Awaiter<bool> awaiter)
		{
			// With no coffin reel, Run returns at once and never touches the awaiter.
			if (_coffinReelIndex == WrongCoffinReelIndex)
			{
				return;
			}

			SpinResponse current = GameStateMachine.Stop.CurrentResponse;
			List<IconIndex> wildIcons = GetWildIcons(current);
			if (wildIcons.Count > 0)
			{
				AbstractIntervalAction action1 = CreateAnimationActions(wildIcons);
				AbstractIntervalAction action2 = _coffin.GetAnimation("anim");
				// The reference is taken before starting, and the completion callback releases it,
				// so the caller waits for both the coin animations and the coffin "anim".
				awaiter.AddRef();
				var animation = new ParallelInterval(action1, action2);
				_actionActivatorProvider.StartAction(animation, ()=> awaiter.Release());
			}

			// The shown coffin becomes the old one, so the next Accelerate hides it and the next
			// stop sequence waits for that.
			_oldCoffinReelIndex = _coffinReelIndex;
			_coffinReelIndex = WrongCoffinReelIndex;
		}
	}
}
