/*
 * Drives the Slot240 free-spins scene by posting state-machine events to nodes that Initialize
 * looks up by id, so Initialize must run before any other member. Turning free spins on or off
 * waits a fixed delay, then switches the background, rapid panel and icons panel between "fs" and
 * "default". Recovery switches to "fs" straight away. A counter update plays a scatter fly
 * animation, rewrites one icon on reel 4, refreshes the counter text and waits out the win
 * animation. Symbol states toggle ten symbol nodes, and win lines play through an action launcher,
 * followed by a clear; every wait uses the shared cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot223;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot240.FreeSpins
{
    public class Slot240FreeSpinsAnimator : SlotComponent, IFreeSpinsAnimator
    {
        /// <summary>
        /// Milliseconds waited before the on and off scene switches.
        /// </summary>
        private const int PopupAppearDelay = 500;

        private AbstractNode _background;
        private AbstractTextRendererNode _counterText;
        private List<AbstractNode> _symbols;
        private Dictionary<int, AbstractNode> _scatters;
        private AbstractNode _rapidPanel;
        private AbstractNode _fsIconsPanel;
        private AbstractNode _counterEffect;

        public override void Initialize()
        {
            base.Initialize();

            _background = MachineEnvironment.SlotScene.FindById<AbstractNode>("reel_bg_0");
            _rapidPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("rapid_panel");
            _fsIconsPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>("disappear_panel");
            _counterText = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("fs_counter");
            _counterEffect = MachineEnvironment.SlotScene.FindById<AbstractNode>("fs_counter_update");
            _symbols = new List<AbstractNode>();

            // Ten symbol nodes, symbol_0 to symbol_9; SetSymbolStatesAsync indexes them in this
            // order.
            for (int i = 0; i < 10; ++i)
            {
                _symbols.Add(MachineEnvironment.SlotScene.FindById<AbstractNode>($"symbol_{i}"));
            }

            _scatters = new Dictionary<int, AbstractNode>();

            // One scatter node per configured line, keyed 0 to LineCount-1;
            // UpdateFreeSpinsCountAsync looks up its row here, so a row outside that range throws
            // KeyNotFoundException.
            for (int i = 0; i < MachineEnvironment.ReelConfig.LineCount; ++i)
            {
                _scatters.Add(i, MachineEnvironment.SlotScene.FindById<AbstractNode>($"scatter_{i}"));
            }
        }

        /// <summary>
        /// async void, so a cancelled wait is caught here, as no caller could catch it.
        /// </summary>
        public virtual async void TurnOnFreeSpins()
        {
            try
            {
                await GameTimer.Wait(PopupAppearDelay, null, MachineEnvironment.CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            // Reached only after the full delay, so a cancelled wait leaves the scene unchanged.
            RecoverFreeSpinsScene();
        }

        /// <summary>
        /// Switches to the free-spin scene at once with no delay; the free-spins component calls it
        /// on recovery.
        /// </summary>
        public void RecoverFreeSpinsScene()
        {
            _background.PostStateMachineEvent("fs");
            _rapidPanel.PostStateMachineEvent("fs");
            _fsIconsPanel.PostStateMachineEvent("fs");
        }

        public virtual async void TurnOffFreeSpins()
        {
            try
            {
                await GameTimer.Wait(PopupAppearDelay, null, MachineEnvironment.CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            // A cancelled wait returns before this point, leaving the free-spin scene in place.
            _background.PostStateMachineEvent("default");
            _rapidPanel.PostStateMachineEvent("default");
            _fsIconsPanel.PostStateMachineEvent("default");
        }

        public void SetFreeSpinsCount(int count)
        {
            _counterText.TextRenderer.Text = count.ToString();
        }

        public virtual async Task UpdateFreeSpinsCountAsync(int count, int row)
        {
            // The duration is read before posting so that the wait below matches this row's
            // scatter fly animation.
            float animationDuration = _scatters[row].GetAnimation("fly").DurationInMilliseconds;
            _scatters[row].PostStateMachineEvent("fly");
            
            await GameTimer.Wait((int) animationDuration, null, MachineEnvironment.CancellationTokenSource.Token);

            // After the fly, the entity at reel 4 and the given row gets its drawable index
            // component set to 14, changing the icon drawn there.
            var entity = MachineEnvironment.ReelEngine.GetForceStopedEntity(4, row);
            var iconIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            entity.Set(iconIndex, 14);

            // The counter effect and the new count appear only after the fly wait; a cancelled
            // wait throws out of the method before reaching them.
            _counterEffect.PostStateMachineEvent("anim");
            SetFreeSpinsCount(count);
            
            // Holds the caller for the length of this scatter's win animation; the win animation
            // itself is not posted here.
            await GameTimer.Wait((int) _scatters[row].GetAnimation("win").DurationInMilliseconds, null, MachineEnvironment.CancellationTokenSource.Token);
        }

        public void EnableAllSymbols()
        {
            _symbols.ForEach(s => s.PostStateMachineEvent("on"));
        }

        public virtual Task SetSymbolStatesAsync(IList<bool> isActive)
        {
            // isActive needs at least as many entries as there are symbol nodes (ten); extra
            // entries are ignored.
            for (var i = 0; i < _symbols.Count; i++)
            {
                var state = isActive[i] ? "on" : "off";
                _symbols[i].PostStateMachineEvent(state);
            }
            
            // The wait length always comes from the first symbol's off animation, whatever states
            // were posted.
            float animationDuration = _symbols[0].GetAnimation("off").DurationInMilliseconds;

            return GameTimer.Wait((int) animationDuration, null, MachineEnvironment.CancellationTokenSource.Token);
        }

        public async Task PlayWinLinesAsync(List<Line> winLines)
        {
            // The launcher is disposed once the sequence finishes or throws.
            using (var actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource))
            {
                var clearAction = new ClearLinesAction(MachineEnvironment.LineRenderObject);

                var showAction = BuildFreeSpinLineAction(winLines, MachineEnvironment.GameConfig.FreeSpinConfig);

                // Lines are shown first, then cleared from the line renderer.
                var action = new SequenceInterval(showAction, clearAction);

                await actionLauncher.StartActionAsync(action);
            }
        }

        AbstractIntervalAction BuildFreeSpinLineAction(
            List<Line> winLines, ISpinConfig spinConfig)
        {
            // A plain FreeSpinLineAction built with the free-spin config and the free-spin win
            // sound.
            return new FreeSpinLineAction(
                MachineEnvironment.ReelEngine,
                winLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                spinConfig,
                MachineEnvironment.FreeSpinSoundModel.GetWinSound());
        }
    }
}
