/*
 * Adds mystery wilds to the slot 101 spin stop transitions. When the stop response shows any
 * symbol equal to the subclass's WildIndex, the usual stop animation is wrapped in a series:
 * controls are disabled, a fade and notification popup are shown, looping background sound starts,
 * and a wait action's Beginning event hands control to the subclass's wild animation before the
 * fade hides and controls return. The calls run in order: Load stores the scenes and sizes the
 * wild grid, ProcessEnvironment builds the actions and sounds, OnSlotStarted moves the popup into
 * the game scene, and Initialize hooks the transitions and adds the fader and overlay icon node.
 * Subclasses read wild cells through GetWildsInReel and make them sticky with StickyAnimation,
 * which records each cell. Run turns the recorded cells into drawable index 14 and clears the
 * sticky state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot101.MysteryWilds
{
	internal abstract class Slot101BaseMysteryWildsComponent : StickyIconComponent, IRunnerComponent
	{
		private const string MysteryPopupPattern = "mystery_popup";

		/// <summary>
		/// Reel and row pairs made sticky since the last Run. StickyAnimation adds to it, and Run
		/// reads and then clears it.
		/// </summary>
		private readonly List<Tuple<int, int>> _stickyPositions = new List<Tuple<int, int>>();

		protected GameComponent SlotScene;
		protected GameComponent GameScene;
		protected GameComponent SoundsScene;
		protected SlotStateProvider SlotState;
		protected IGraphicsSlotParams SlotParams;
		protected CancellationTokenSource CancellationTokenSource;

		private FuncIntervalAction _disableControlsAction;
		private FuncIntervalAction _enableControlsAction;
		private ReelEngine _reelEngine;
		private Core.Sounds.IReelSoundModel _regularSpinSoundModel;
		private FaderSceneNode _fader;
		private IconsNode _stickyIconsNode;
		private ControlNode _notification;
		private ContainerNode _iconsHolder;
		private GameComponent _stickyIcon;
		private ControlNode _freeSpinsBgContainer;

		private ISoundPlayerWrapper _notificationSound;

		protected ISoundPlayerWrapper BgSound;
		protected ISoundPlayerWrapper NextBgSound;

		/// <summary>
		/// Step in the wrapped series where the subclass animation runs. Skip is cleared when wilds
		/// are found and set back to true by the base OnWildsAnimationBeginning.
		/// </summary>
		private Core.BaseGame.WaitAction _wildsAction;
		private Vector2D _symbolSize;

		/// <summary>
		/// Indexed [reel, line]. A cell holds 1 where the last scanned view had WildIndex and 0
		/// elsewhere. Load sizes it from ReelCount by LineCount.
		/// </summary>
		private int[,] _wildsPositions;

		private int _stickyIconAnimDuration;

		protected abstract int WildIndex { get; }

		protected Vector2D IconsHolderPosition => _iconsHolder.TransformModel.Position;

		public override void Load(LoadContext context)
		{
			base.Load(context);
			SlotScene = context.Scene;
			GameScene = context.GameScene;
			SoundsScene = context.SoundsScene;
			SlotState = context.SlotState;
			SlotParams = context.SlotParams;
			CancellationTokenSource = context.CancellationTokenSource;
			_wildsPositions = new int[SlotParams.ReelCount, SlotParams.LineCount];
		}

		public override void ProcessEnvironment()
		{
			base.ProcessEnvironment();
			_regularSpinSoundModel = MachineEnvironment.RegularSpinSoundModel;
			_symbolSize = MachineEnvironment.ReelConfig.SymbolSize;
			_reelEngine = MachineEnvironment.ReelEngine;

			_disableControlsAction = new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync<Shared.Slot.Events.SlotEvents.PopupIsOpened>());
			_enableControlsAction = new FuncIntervalAction(() => MachineEnvironment.EventAggregator.SendMessageAsync<Events.ReelsEvents.Decelerate>());
			_wildsAction = new Core.BaseGame.WaitAction();
			_wildsAction.Beginning += OnWildsAnimationBeginning;

			// StickyAnimation waits this many milliseconds, read from an action of icon 15.
			_stickyIconAnimDuration = (int)MachineEnvironment.IconModel.Icon(15).GetActions()[string.Empty].DurationInMilliseconds;
			_freeSpinsBgContainer = SoundsScene.FindById<ControlNode>("fs_bg_sound");
			_notificationSound = SoundsScene.FindById<ControlNode>("mystery_dlg").ToSoundWrapper();
			BgSound = SoundsScene.FindById<ControlNode>("crab_bg").ToSoundWrapper();
			NextBgSound = SoundsScene.FindById<ControlNode>("wild_stop").ToSoundWrapper();
			// Set to loop so it keeps playing after the wild animation until Run stops it.
			NextBgSound.Player.Looping = true;
		}

		public override void OnSlotStarted()
		{
			base.OnSlotStarted();
			// Looks in the slot scene first and falls back to the game scene.
			_notification = SlotScene.FindById<ControlNode>(MysteryPopupPattern) ?? GameScene.FindById<ControlNode>(MysteryPopupPattern);
			_notification.DrawOrder = 999;
			// The popup is moved under the game scene with draw order 999, so it is positioned and
			// drawn there instead of in its old parent.
			_notification.Parent.RemoveChild(_notification);
			GameScene.AddChild(_notification);

			_notification.FindByType<RenderStatesNode>().ForEach(rsNode => rsNode.RenderStates.BlendState = SlotScene.RenderSupport.BlendStatesManager.AlphaBlend);
			_notification.CenterScene();
			_notification.FixSlotCoordinateSystemPosition();
		}

		public override void Initialize()
		{
			base.Initialize();

			// All five stop transitions get the same wrapping.
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopRegularSpin);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBeginFreeSpin);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBonus);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopFreeSpin);
			AddAnimationOnTransition(GameStateMachine.MakeRequestToStopScatter);

			_iconsHolder = SlotScene.FindById<ContainerNode>(SlotParams.ResourceConvention.IconsHolderName);
			var animationIconsHolder = SlotScene.FindById<ContainerNode>(SlotParams.ResourceConvention.AnimIconHolderName);

			var game = SlotScene.Game;
			_fader = new FaderSceneNode(game);
			_iconsHolder.AddChild(_fader);

			_stickyIconsNode = new IconsNode(game);
			animationIconsHolder.AddChild(_stickyIconsNode);
			_stickyIcon = _reelEngine.IconModel.Icon(Slot101GameModule.StickyIndexId);
		}

		/// <summary>
		/// The check is lazy: the factory runs when the transition's animation is requested and
		/// reads the current stop response, so each spin decides from its own reels.
		/// </summary>
		private void AddAnimationOnTransition(Core.BaseGame.GameStateMachine.Transitions.Infra.IResponseTransition<Core.ReelNetAPI.SpinResponse> transition)
		{
			var baseAnimation = transition.TransitionAction;
			transition.SetLazyAnimation(
				() =>
				{
					var viewReels = GameStateMachine.Stop.CurrentResponse.ViewReels;
					if (IsFindWildsPositions(viewReels))
					{
						_wildsAction.Skip = false;
						// The series order matters: controls stop and the fade and popup show
						// before _wildsAction lets the subclass animate. The fade hides and
						// controls return only afterwards, and the original animation runs last.
						return new SeriesAction(new List<AbstractIntervalAction>
							   {
								   _disableControlsAction,
								   Core.BaseGame.ActionPlans.Sounds.Stop(_regularSpinSoundModel.GetStartSpinSound()),
								   new FuncIntervalAction(() => _freeSpinsBgContainer.PostStateMachineEvent("stop_sound")),
								   _fader.GetShowFadeAnimation(),
								   Core.BaseGame.ActionPlans.Sounds.Play(_notificationSound), _notification.PostStateMachineEventAndWait("show"),
								   new FuncIntervalAction(() => _notification.PostStateMachineEvent("default")),
								   Core.BaseGame.ActionPlans.Sounds.PlayLooping(BgSound),
								   _wildsAction,
								   _fader.GetHideFadeAnimation(),
								   _enableControlsAction,
								   baseAnimation
							   });
					}

					// With no wild in view, the original animation is used unchanged.
					return baseAnimation;
				});
		}

		/// <summary>
		/// Every cell is reset to 0 before it is tested, so the grid reflects only this view and no
		/// earlier spin. For example, WildIndex at reel 2, row 1 sets [2,1] to 1 and returns true.
		/// The view must fit within ReelCount by LineCount.
		/// </summary>
		private bool IsFindWildsPositions(IReadOnlyList<List<int>> viewReels)
		{
			var result = false;
			for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
			{
				for (int symbolIndex = 0; symbolIndex < viewReels[reelIndex].Count; symbolIndex++)
				{
					var icon = viewReels[reelIndex][symbolIndex];
					_wildsPositions[reelIndex, symbolIndex] = 0;
					if (icon == WildIndex)
					{
						_wildsPositions[reelIndex, symbolIndex] = 1;
						result = true;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the wild line indices of one reel in ascending order. For example, a reel column
		/// of 0,1,0 gives [1].
		/// </summary>
		protected List<int> GetWildsInReel(int reelIndex)
		{
			var result = new List<int>();
			for (var lineIndex = 0; lineIndex < SlotParams.LineCount; lineIndex++)
			{
				if (_wildsPositions[reelIndex, lineIndex] != 0)
				{
					result.Add(lineIndex);
				}
			}

			return result;
		}

		/// <summary>
		/// Records the cell before waiting, then starts the sticky entity animation and waits its
		/// duration. If cancellation was requested during the wait, it returns true without drawing
		/// the icon or stopping the entity. Otherwise it draws sticky icon 15 in the overlay, stops
		/// the entity and returns false.
		/// </summary>
		protected async Task<bool> StickyAnimation(int reelIndex, int rowIndex)
		{
			var entity = _reelEngine.CreateStickyWildIconEntity(reelIndex, rowIndex, 15);
			_stickyPositions.Add(new Tuple<int, int>(reelIndex, rowIndex));
			_reelEngine.StartAnimation(entity);
			await Monosyne.GameTimer.Wait(_stickyIconAnimDuration);
			if (CancellationTokenSource.IsCancellationRequested)
			{
				return true;
			}

			_stickyIconsNode.DrawableIcons.Add(new IconsInfo
			{
				Icon = _stickyIcon,
				Id = 15,
				Position = PositionInReels(reelIndex, rowIndex)
			});
			_reelEngine.StopAnimation(entity);

			return false;
		}

		/// <summary>
		/// Offset from the icons holder origin. For example, with a 200×150 symbol, reel 2 row 1
		/// gives (400,150).
		/// </summary>
		protected Vector2D PositionInReels(int reelIndex, int rowIndex)
		{
			return new Vector2D(_symbolSize.X * reelIndex, _symbolSize.Y * rowIndex);
		}

		/// <summary>
		/// Sets Skip back to true; subclasses call this after their own animation has finished.
		/// </summary>
		protected virtual void OnWildsAnimationBeginning()
		{
			_wildsAction.Skip = true;
		}

		/// <summary>
		/// Does nothing when no cell is sticky. Otherwise it stops the looping sound and resumes
		/// the free spins background during free or auto spins. It then clears the overlay icons
		/// and gives each recorded stopped entity drawable index 14, skipping cells with no entity.
		/// Finally it removes all sticky entities and empties the list.
		/// </summary>
		public void Run(Awaiter<bool> awaiter)
		{
			if (_stickyPositions.Count > 0)
			{
				NextBgSound.Stop();
				if (SlotState.IsFreespins || SlotState.IsAutospins)
				{
					_freeSpinsBgContainer.PostStateMachineEvent("sound");
				}

				_stickyIconsNode.DrawableIcons.Clear();
				foreach (var stickyPosition in _stickyPositions)
				{
					_reelEngine.GetStopedEntity(stickyPosition.Item1, stickyPosition.Item2)?.AddComponent(ComponentNames.DrawableIndex, 14);
				}

				_reelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
				_stickyPositions.Clear();
			}
		}
	}
}
