/*
 * Runs on each spin as a runner. On the spin that starts respins, it plays the win lines, then
 * animates every cell holding symbol 20 with its sound, then sends a Win message with zeros. The
 * awaiter stays held until all of that is done. When respins have just finished, it sends
 * PopupIsClosed instead. Respin counts come from the response provider, and the animation length
 * comes from the icon model.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using Monosyne;
using Monosyne.Actions.AnimateTo;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    public class Slot231RespinComponent : SlotComponent, IRunnerComponent
    {
        private readonly ISlot231ResponseProvider _responseProvider;
        private readonly IIconModel _iconModel;
        /// <summary>
        /// Looked up in Initialize, which must run before Run.
        /// </summary>
        private ISoundPlayerWrapper _hammerWinSound;

        public Slot231RespinComponent(ISlot231ResponseProvider responseProvider, IIconModel iconModel)
        {
            _responseProvider = responseProvider;
            _iconModel = iconModel;
        }

        public override void Initialize()
        {
            base.Initialize();
            _hammerWinSound = MachineEnvironment.SoundsScene
                .FindById<GameComponent>("icon_20_sound")
                .ToSoundWrapper();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (_responseProvider.Current.RespinsCount > 0)
            {
                // Only the spin where respins begin qualifies. Later respin spins, and a missing
                // previous response (null == 0 is false), skip the animation.
                if (_responseProvider.Previous?.RespinsCount == 0)
                {
                    // Run is async void and returns at its first await, so this reference keeps
                    // the awaiter pending until the whole chain ends.
                    awaiter.AddRef();
                    await PlayWinLinesAsync();
                    await PlayWinOnHammersAsync();
                    MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(0, 0));
                    awaiter.Release();
                }
            }
            else if (_responseProvider.Previous?.RespinsCount > 0 && _responseProvider.Current.RespinsCount == 0)
            {
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
        }
        
        private async Task PlayWinLinesAsync()
        {
            // The launcher is disposed once the sequence has finished.
            using (var actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse,
                MachineEnvironment.CancellationTokenSource))
            {
                var lineAction = BuildReSpinLineAction(CurrentResponse, MachineEnvironment.GameConfig.RegularSpinConfig);
                var clearLinesAction = new ClearLinesAction(MachineEnvironment.LineRenderObject);
                // Lines play first, then the clear action removes them before the symbol animation
                // starts.
                var combinedAction = new SequenceInterval(new AbstractIntervalAction[] {lineAction, clearLinesAction});
                await actionLauncher.StartActionAsync(combinedAction);
            }
        }

        private AbstractIntervalAction BuildReSpinLineAction(Core.ReelNetAPI.SpinResponse response,
            Core.BaseGame.Config.ISpinConfig spinConfig)
        {
            var gameEnvironment = (GameEnvironment) MachineEnvironment;
            return new FreeSpinLineAction(
                gameEnvironment.ReelEngine,
                response.WinLines,
                gameEnvironment.LineModel,
                gameEnvironment.LineRenderObject,
                spinConfig,
                gameEnvironment.FreeSpinSoundModel.GetWinSound());
        }

        private async Task PlayWinOnHammersAsync()
        {
            // A null "anim" entry gives a duration of 0, so the wait below ends at once.
            var animDuration = _iconModel.Icon(20).GetActions()["anim"]?.DurationInMilliseconds ?? 0f;
            _hammerWinSound.Stop();

            // Scans a fixed 5 by 3 grid, with ViewReels indexed by reel and then by row.
            for (var reel = 0; reel < 5; reel++)
            {
                for (var row = 0; row < 3; row++)
                {
                    if (_responseProvider.Current.ViewReels[reel][row] == 20)
                    {
                        // Each cell holding 20 gets a substitute entity that plays the "anim"
                        // action.
                        MachineEnvironment.ReelEngine.SubstituteEntity(reel, row, 20, 20, true, "anim");
                    }
                }
            }
            _hammerWinSound.Play();

            await GameTimer.Wait((int) animDuration);
            // After the animation time, the substitute entities are removed by their marker.
            MachineEnvironment.ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
