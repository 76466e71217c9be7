/*
 * Adapts the regular-spin animation for this slot: the stop action is built with the slot config
 * and jackpot helper, and win-line animations are replaced during the coins minigame. In that mode
 * both the manual and the auto-spin line hooks return the StopAnticipationAction from
 * GetStopAction instead of drawing winning lines. The first registered anticipator activator, or
 * null if there is none, is passed to both the stop action and the anticipation-ending action.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Anticipators;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using Monosyne.Actions.Interval;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;

namespace TelmeRia.Slot.Slot.Slot134.Animation
{
   internal class Slot134RegularSpinAnimationComponent : RegularSpinAnimationComponent 
   {
      private readonly Slot134Config _slotConfig;
      private readonly IBaseJackpotHelper _jackpotHelper;

      public Slot134RegularSpinAnimationComponent(Slot134Config slotConfig, IBaseJackpotHelper jackpotHelper)
      {
         _slotConfig = slotConfig;
         _jackpotHelper = jackpotHelper;
      }

      protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
      {
         // Combines the regular spin config and sound model with the slot config and jackpot
         // helper that Slot134SlotStopAction takes.
         return new Slot134SlotStopAction(MachineEnvironment.ReelEngine,
                         r.ViewReels,
                         GetRegularSpinConfig(),
                         MachineEnvironment.GameConfig.AnticipationConfig,
                         GetRegularSoundModel(),
                         MachineEnvironment.AnticipatorActivator.FirstOrDefault(), _slotConfig, _jackpotHelper);
      }

      protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
      {
         if (!Slot134Helper.IsCoinsMinigame(response.freeSpinModeId))
         {
            // Outside the coins minigame, winning lines animate in "repeated" mode, using the
            // wild, bonus and scatter icon indexes held by the base component.
            return new RegularSpinLineAction(MachineEnvironment.ReelEngine,
                            response.ViewReels,
                            response.WinLines,
                            MachineEnvironment.LineModel,
                            MachineEnvironment.LineRenderObject,
                            GetRegularSpinConfig(),
                            "repeated",
                            _wildsIconsIndexes,
                            _bonusIconsIndexes,
                            _scatterIconsIndexes,
                            soundModelFactory.GetWinSound());
         }
         return GetStopAction();
      }

      protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
      {
         if (!Slot134Helper.IsCoinsMinigame(response.freeSpinModeId))
         {
            // The auto-spin variant passes the free-spin config instead of the spin config and
            // view reels.
            return new AutoSpinLineAction(MachineEnvironment.ReelEngine,
                            response.WinLines,
                            MachineEnvironment.LineModel,
                            MachineEnvironment.LineRenderObject,
                            MachineEnvironment.GameConfig.FreeSpinConfig,
                            soundModelFactory.GetWinSound());
         }
         return GetStopAction();
      }

      protected AbstractIntervalAction GetStopAction()
      {
         // Ends the anticipation on the reel engine; returned in place of line animation during
         // the coins minigame.
         return new StopAnticipationAction(MachineEnvironment.ReelEngine,
                                          MachineEnvironment.AnticipatorActivator.FirstOrDefault(),
                                          MachineEnvironment.GameConfig.AnticipationConfig);
      }
   }
}
