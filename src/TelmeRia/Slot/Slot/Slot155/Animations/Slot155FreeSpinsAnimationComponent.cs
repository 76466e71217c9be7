/*
 * Drives the free-spin and respin presentation of a multi-engine slot. It builds the line, scatter
 * and stop animations that the base free-spin component asks for, and, as a runner, reacts to each
 * stop by starting, retriggering or ending the respin feature. Run compares the respin counts of
 * the current and previous responses and picks one branch. Entering respins rewrites the stopped
 * view reels so only symbols on the feature lines stay, pushes them into the respin engines, and
 * plays cover and counter animations through the action launcher. Ending respins shows a win
 * popup, hides the respin slot and sets a flag so the next MakeRequest entry clears the line
 * border once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.GameAPI;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using TelmeRia.Slot.Slot.Slot155.Animations.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Delegate;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using SlotParams = TelmeRia.Shared.Slot.SlotParams;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot155.Animations
{
   internal class Slot155FreeSpinsAnimationComponent: MultiEngineFreeSpinAnimationComponent, IRunnerComponent
   {
      /// <summary>
      /// Scene loaded for the popup that reports the total respin win when the feature ends.
      /// </summary>
      private const string EndRespinsPopupScenePath = "slot/popups/lock_it_link/scene.object";

      private readonly Slot137Config _slotConfig;
      private readonly IList<ILandingAnimator> _landingAnimators;

      /// <summary>
      /// Shared generator behind GetRandomIcon, used to fill cleared positions with random low
      /// icons.
      /// </summary>
      private readonly Random _random = new Random();
      private readonly Slot155LineBorderComponent _lineBorderComponent;
      private readonly Slot155IconsCashComponent _iconCashComponent;
      private readonly Slot155StickyIconComponent _stickyIconComponent;
      private readonly Slot137AnimReelEngineComponent _animReelEngineComponent;

      private Index _drawIndex;
      /// <summary>
      /// Set when respins finish and consumed by ClearLine, so the line border is cleared only on
      /// the first MakeRequest after the feature ends.
      /// </summary>
      private bool _isRespinEnd;
      private Slot155SlotSwitcher _slotSwitcher;
      private Slot155FeatureTransitionHelper _transitionHelper;
      private ActionLauncher _actionLauncher;
      private ISoundPlayerWrapper _anticipationSound;

      private SlotPopupController _slotPopupController;
      private IRespinsStateMachine<SpinResponse> _stateMachine;

      public Slot155FreeSpinsAnimationComponent(Slot137AnimReelEngineComponent animReelEngineComponent, IList<ILandingAnimator> landingAnimators,
                                               Slot137Config slotConfig, Slot155LineBorderComponent lineBorderComponent,
                                               Slot155IconsCashComponent iconCashComponent, Slot155StickyIconComponent stickyIconComponent)
      {
         _slotConfig = slotConfig;
         _lineBorderComponent = lineBorderComponent;
         _stickyIconComponent = stickyIconComponent;
         _animReelEngineComponent = animReelEngineComponent;
         _iconCashComponent = iconCashComponent;
         _landingAnimators = landingAnimators;
      }

      /// <summary>
      /// _stateMachine is only assigned here, so Subscribe's use of it depends on this having run
      /// first.
      /// </summary>
      protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
      {
         return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
      }
      public override void Subscribe()
      {
         base.Subscribe();
         MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
         _stateMachine.MakeRequest.Entering += ClearLine;
      }

      public override void Unsubscribe()
      {
         // The guard keeps Unsubscribe from throwing when no state machine was ever resolved.
         if (GameStateMachine != null)
         {
            GameStateMachine.MakeRequest.Entering -= ClearLine;
         }

         MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

         base.Unsubscribe();
      }

      private void OnActiveChanged(Monosyne.Components.GameComponent pulser)
      {
         // Pauses queued animations while the scene is inactive and resumes them when it becomes
         // active again.
         _actionLauncher.Pause = !pulser.Active;
      }

      protected override AbstractIntervalAction CreateFreeSpinAnimation(SpinResponse response)
      {
         // Free-spin lines always use the free-spin config of the first game config in the
         // multi-engine list.
         return BuildFreeSpinLineAction(response, ((MultiEngineMachineEnvironment)MachineEnvironment).MultiGameConfigs.First().FreeSpinConfig);
      }

      protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
      {
         // The anim reel engine is disabled only after the line action has finished, because
         // SeriesAction runs its parts in order.
         return new SeriesAction(new Slot155FreeSpinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                                              MachineEnvironment.LineRenderObject, spinConfig, MachineEnvironment.FreeSpinSoundModel.GetWinSound()),
                                 _animReelEngineComponent.DisableAnimEngine);
      }

      protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
      {
         return new SeriesAction(new Slot137ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels,
                                                             response.WinLines, MachineEnvironment.LineModel,
                                                             MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated",
                                                             GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(),
                                                             MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList()),
                                 _animReelEngineComponent.DisableAnimEngine);
      }

      protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
      {
         // Landing animators are fed the Stop state's response before any stop action is built, so
         // they know what is landing.
         BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

         // Factory for one engine's stop action; engine i gets its own reel engine, sub view reels
         // and anticipation config, while all engines share the landing animators and anticipation
         // sound.
         Func<int, AbstractIntervalAction> createAction = i => new Slot137SlotStopAction(i, _reelEngines[i],
                                                                                        _responseHolder.SubViewReels[i],
                                                                                        spinConfig,
                                                                                        _gameConfigs[i].AnticipationConfig,
                                                                                        soundModel, MachineEnvironment.AnticipatorActivator[i],
                                                                                        _landingAnimators, true, _anticipationSound);

         // Combines the per-engine stop actions into one parallel action that includes
         // anticipation across all engines.
         return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, createAction);
      }

      private AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
      {
         // Used when respins are restored: the popup-opened and respin-start events go out before
         // the respin slot, counter and engine are shown together.
         MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
         MachineEnvironment.EventAggregator.SendMessage<RespinEvents.Start>();
         return new ParallelInterval(_slotSwitcher.GetShowRespinSlotAnimation(true, false),
                                    _slotSwitcher.GetShowRespinCounterAnimation(current.ReSpinCount, true),
                                    _slotSwitcher.GetEnableRespinEngineAnimation(true));
      }

      private AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
      {
         _slotSwitcher.StartRespinStepAnimation();
         _slotSwitcher.UpdateRespinCounter(current.ReSpinCount);
         return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
      }

      private AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current)
      {
         return CreateSlotStopAction(current, GetRegularSpinConfig(), GetRegularSoundModel());
      }

      private AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
      {
         return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
      }

      private AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current, SpinResponse previous)
      {
         // Free-spin config and sound are used only when the free-spin sequence continued
         // uninterrupted; otherwise the regular spin config and sound are used.
         var freeSpinWasNotInterrupted = FreeSpinWasNotInterrupted(current, previous);

         ISpinConfig spinConfig = freeSpinWasNotInterrupted ? MachineEnvironment.GameConfig.FreeSpinConfig : GetRegularSpinConfig();
         IReelSoundModel soundModel = freeSpinWasNotInterrupted ? (IReelSoundModel)MachineEnvironment.FreeSpinSoundModel : GetRegularSoundModel();
         return CreateSlotStopAction(current, spinConfig, soundModel);
      }

      private AbstractIntervalAction StopToRespinsAnimation(SpinResponse current)
      {
         return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
      }

      /// <summary>
      /// Plays the respin entry: restored icons decide the feature lines, the cover and rose
      /// animations run in three awaited stages, and the view reels are then rewritten before the
      /// respin engine is enabled.
      /// </summary>
      private async Task StartRespins(int count)
      {
         var restoredIcons = SpinResult.FindRestoredIcons();
         var lines = restoredIcons.Select(item => item.Line).Distinct().ToList();
         // Only feature icons already on the view reels that sit on those lines are kept for
         // positioning and replacement.
         var restoredIconsOnReels = _transitionHelper.GetFeatureIcons(SpinResult.viewReels).Where(item => lines.Contains(item.Line)).ToList();
         _transitionHelper.SetRosesPositons(restoredIconsOnReels, lines);

         _lineBorderComponent.InitLine(SpinResult);

         _slotSwitcher.InitCover();
         // The cover animation starts 800 ms after the roses win animation, and both run in
         // parallel.
         await _actionLauncher.StartActionAsync(new ParallelInterval(_transitionHelper.GetRosesWinAction(lines),
                                                                     new SequenceInterval(new EmptyIntervalAction(800f), _slotSwitcher.GetStartCoverAnimation())));

         MachineEnvironment.EventAggregator.SendMessage<RespinEvents.Start>();

         // The respin slot is shown in a mode that depends on whether the stopped response still
         // has free spins left.
         await _actionLauncher.StartActionAsync(new ParallelInterval(_transitionHelper.GetRosesMoveAction(restoredIcons, restoredIcons.Count),
                                                                     _slotSwitcher.GetShowRespinSlotAnimation(false, GameStateMachine.Stop.CurrentResponse.FreeSpins.Count > 0)));
         await _actionLauncher.StartActionAsync(new ParallelInterval(_transitionHelper.GetRosesTransformAction(restoredIcons.Count),
                                                                     _slotSwitcher.GetInitRespinCounterAnimation(count)));

         // The reels are rewritten and the respin holders made visible before the cover transform
         // plays, so the respin engines already hold their final symbols while it runs.
         _lineBorderComponent.DrawLine();
         ReplaceViewReels(restoredIcons, restoredIconsOnReels, lines);
         SetRespinHolderVisible();
         await _actionLauncher.StartActionAsync(_slotSwitcher.GetTransformCoverAnimation());

         await _actionLauncher.StartActionAsync(_slotSwitcher.GetShowRespinCounterAnimation(count, false));

         // Sticky icons are switched into run mode and started only after the counter animation
         // has finished.
         _stickyIconComponent.SetRunMode(true);
         _stickyIconComponent.Run(null);

         _slotSwitcher.EnableRespinEngine(true);

         // Rose states are reset last, after the respin engine is enabled.
         _transitionHelper.ResetRosesStates();
      }

      /// <summary>
      /// Sends the end event first, then plays the completion, engine-disable and hide animations
      /// strictly one after another.
      /// </summary>
      private async Task StopRespinsAsync()
      {
         MachineEnvironment.EventAggregator.SendMessage<RespinEvents.End>();

         await _actionLauncher.StartActionAsync(GetRespinsFinalAnimation());

         await _actionLauncher.StartActionAsync(_slotSwitcher.GetEnableRespinEngineAnimation(false));

         await _actionLauncher.StartActionAsync(_slotSwitcher.GetHideRespinSlotAnimation(GameStateMachine.Stop.CurrentResponse.FreeSpins.Count > 0));
      }

      /// <summary>
      /// Clears the border only once per feature end; on every other MakeRequest entry it returns
      /// without doing anything.
      /// </summary>
      private void ClearLine()
      {
         if (!_isRespinEnd)
         {
            return;
         }

         _isRespinEnd = false;
         _lineBorderComponent.ClearLine();
      }

      /// <summary>
      /// A retrigger only animates the counter to the new count; reels and engines are left as they
      /// are.
      /// </summary>
      private Task RetriggerRespins(int count)
      {
         return _actionLauncher.StartActionAsync(_slotSwitcher.GetUpdateRespinCounterAnimation(count));
      }

      private AbstractIntervalAction GetRespinsFinalAnimation()
      {
         return _slotSwitcher.GetRespinCompleteAnimation();
      }

      private bool IsMegaJackpotWin()
      {
         // Returns true only when ProgressiveStates is a List whose entries include at least one
         // with checkpoints; any other collection type, or none, gives false.
         if (GameStateMachine.Stop.CurrentResponse.ProgressiveStates is List<ProgressiveState> progressiveState)
         {
            return (progressiveState.Any(x => x.checkpoints != null));
         }

         return false;
      }


      /// <summary>
      /// Makes both the icon and the anim-icon render objects visible for each engine that
      /// Slot155Helper marks as a respin engine.
      /// </summary>
      private void SetRespinHolderVisible()
      {
         var multiEngineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
         for (var i = 0; i < _reelEngines.Count; i++)
         {
            if (Slot155Helper.IsRespinEngine(i))
            {
               var renderObject = multiEngineEnvironment.MultiIconRenderObjects[i] as Monosyne.Components.GameComponent;
               var renderAnimObject = multiEngineEnvironment.MultiAnimIconRenderObjects[i] as Monosyne.Components.GameComponent;
               TelmeRia.Shared.Utils.SetVisibility(renderObject, true);
               TelmeRia.Shared.Utils.SetVisibility(renderAnimObject, true);
            }
         }
      }

      /// <summary>
      /// Rewrites the Stop response's view reels in place, then copies each respin engine's mapped
      /// sub view into its stopped entities.
      /// </summary>
      private void ReplaceViewReels(List<IconIndex> restoredIcons, List<IconIndex> iconsOnReel, List<int> lines)
      {
         var viewReels = GameStateMachine.Stop.CurrentResponse.ViewReels;
         var multiEngineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
         RemoveNotFeatureRoses(viewReels, lines);
         CorrectViewReels(restoredIcons, iconsOnReel, lines, viewReels);

         for (var i = 0; i < _reelEngines.Count; i++)
         {
            if (Slot155Helper.IsRespinEngine(i))
            {
               var reelEngine = _reelEngines[i];
               // The reel mapping cuts the full view reels down to engine i's own reels and rows,
               // indexed [reel][row].
               var mappedReels = multiEngineEnvironment.MultiSlotParams.ReelMappings[i].ExtractSubViewReels(viewReels);

               for (var j = 0; j < mappedReels.Count; j++)
               {
                  for (var k = 0; k < mappedReels[j].Count; k++)
                  {
                     var entity = reelEngine.GetStopedEntity(j, k);
                     // Entities that the engine does not return are skipped by the
                     // null-conditional set.
                     entity?.Set(_drawIndex, mappedReels[j][k]);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Any sticky icon whose row is not a feature line is replaced with a random low icon; view
      /// reels are indexed [reel][row].
      /// </summary>
      private void RemoveNotFeatureRoses(List<List<int>> viewReels, List<int> lines)
      {
         for (var i = 0; i < viewReels.Count; i++)
         {
            for (var j = 0; j < viewReels[i].Count; j++)
            {
               // j is the row index here, so lines holds row numbers.
               if (Slot155Helper.AllStickyIconsIds.Contains(viewReels[i][j]) && !lines.Contains(j))
               {
                  viewReels[i][j] = GetRandomIcon();
               }
            }
         }
      }

      /// <summary>
      /// For each feature line, restored icon positions get the matching drawable from the icons on
      /// the reels, and every other reel on that row gets a random low icon.
      /// </summary>
      private void CorrectViewReels(List<IconIndex> restoredIcons, List<IconIndex> iconsOnReel, List<int> lines, List<List<int>> viewReels)
      {
         for (var i = 0; i < lines.Count; i++)
         {
            var icons = restoredIcons.FindAll(icon => icon.Line == lines[i]);
            // Restored icons and on-reel icons on the same line are paired by list position, so
            // both lists must hold the same count in matching order.
            var iconsReels = iconsOnReel.FindAll(icon => icon.Line == lines[i]).ToList();
            for (var j = 0; j < viewReels.Count; j++)
            {
               if (icons.Exists(icon => icon.Reel == j))
               {
                  var restoredIcon = icons.Find(icon => icon.Reel == j);
                  // The index within the restored icons of this line selects the paired on-reel
                  // icon.
                  var index = icons.IndexOf(restoredIcon);
                  viewReels[j][lines[i]] = iconsReels[index].DrawableIndex;
                  // SpinResult's view reels are indexed [row][reel], the transpose of the
                  // response's view reels, so both are written with swapped indices.
                  SpinResult.viewReels[lines[i]][j] = iconsReels[index].DrawableIndex;
               }
               else
               {
                  viewReels[j][lines[i]] = GetRandomIcon();
               }
            }
         }
      }

      /// <summary>
      /// Picks uniformly from Slot155Helper.LowIcons.
      /// </summary>
      private int GetRandomIcon()
      {
         return Slot155Helper.LowIcons[_random.Next(Slot155Helper.LowIcons.Length)];
      }

      /// <summary>
      /// Runner entry point: AddRef is taken before any await and Release comes after the chosen
      /// branch completes, so the caller waits for the whole respin transition.
      /// </summary>
      public async void Run(Awaiter<bool> awaiter)
      {
         var current = GameStateMachine.Stop.CurrentResponse;
         var previous = GameStateMachine.Stop.PreviousResponse;

         awaiter.AddRef();

         // Counts 0 to 3 start respins; 2 to 3 or 3 to 3 retrigger; 3 to 0 shows the popup and
         // ends the feature; 3 to 2, or 0 to 0, matches no branch and only releases the awaiter.
         if (previous.ReSpinCount == 0 && current.ReSpinCount > 0)
         {
            await StartRespins(current.ReSpinCount);
         }
         else if (current.ReSpinCount > 0 && current.ReSpinCount >= previous.ReSpinCount)
         {
            await RetriggerRespins(current.ReSpinCount);
         }
         else if (previous.ReSpinCount > 0 && current.ReSpinCount == 0)
         {
            await ShowPopupAsync(current.WinAmount);

            await StopRespinsAsync();
            // The flag is set only after the hide animation is done, so the line border stays
            // until the next request.
            _isRespinEnd = true;
         }

         awaiter.Release();
      }

      private async Task ShowPopupAsync(long winAmount)
      {
         // The popup is created and initialized from the scene path before the win is set and it
         // is shown.
         var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupWithSkipV3>(EndRespinsPopupScenePath);
         popup.SetWin(winAmount);

         await _slotPopupController.ShowAsyncV3(popup);
      }

      public override void Dispose()
      {
         // The launcher is disposed before the base dispose; the null check covers a launcher that
         // was never created.
         _actionLauncher?.Dispose();
         
         base.Dispose();
      }

      /// <summary>
      /// Builds the respin step from the current Stop response, which also updates the counter and
      /// starts the step animation as a side effect.
      /// </summary>
      private AbstractIntervalAction CreateRespinStepAnimation()
      {
         return RespinsToMakeRequestAnimation(_stateMachine.Stop.CurrentResponse);
      }
   }
}
