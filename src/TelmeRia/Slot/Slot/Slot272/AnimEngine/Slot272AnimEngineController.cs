/*
 * Switches display between one reel engine used for win animations and the diagonal-strip engines
 * that spin. The controller copies the current response's view reels onto that engine. It wraps
 * animation actions so the engine is turned on before them and off after them, and each switch
 * happens only when the current response has win lines. The runner component does the copy and the
 * turn-on during its run.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Actions;
using ReelsEngine.Components;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot272.AnimEngine {
    public class Slot272AnimEngineController : ISlot272AnimEngineController {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly IMultiReelEngine _reelEngine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot272AnimEngineController(ISlot272RegularConfig regularConfig, IMultiReelEngine reelEngine, IResponseProvider<SpinResponse> responseProvider) {
            _regularConfig = regularConfig;
            _reelEngine = reelEngine;
            _responseProvider = responseProvider;
            // Both lookups wait until the first use of .Value, so the engine list is read then and
            // not at construction.
            _animEngine = new Lazy<ReelEngine>(() => reelEngine.ReelEngines[regularConfig.AnimEngineIndex]);
            _rotationEngines = new Lazy<IReadOnlyList<ReelEngine>>(GetReelEngines);
        }
        /// <summary>
        /// False when there is no current response, no win-lines list or an empty one, because a
        /// null count compared with 0 is false.
        /// </summary>
        public bool IsAvailable => _responseProvider.Current?.WinLines?.Count > 0;
        private AbstractIntervalAction DisableAnimEngine => GetEnableAnimEngineAction(false);
        private AbstractIntervalAction EnableAnimEngine => GetEnableAnimEngineAction(true);
        private AbstractIntervalAction GetEnableAnimEngineAction(bool isEnabled) {
            return new FuncIntervalAction(() => {
                // Checked when the action runs, not when it is built, so it reflects the response
                // that is current at playback.
                if (IsAvailable) {
                    SetAnimEngineActive(isEnabled);
                }
            }, true);
        }
        private IReadOnlyList<ReelEngine> GetReelEngines() {
            // Example: a strip of [[1,2],[3,1]] flattens to [1,2,3,1] and selects the engines at
            // positions 1, 2 and 3, each once and in engine order.
            List<int> stripEngines = _regularConfig.DiagonalEngineStrip.SelectMany(x => x).ToList();
            return _reelEngine.ReelEngines.Where((v, i) => stripEngines.Contains(i)).ToList();
        }
        private readonly Lazy<ReelEngine> _animEngine;
        private readonly Lazy<IReadOnlyList<ReelEngine>> _rotationEngines;
        public void SetViewReels() {
            List<List<int>> viewReels = _responseProvider.Current.ViewReels;
            var drawableIndComponent = _animEngine.Value.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            for (int i = 0; i < viewReels.Count; i++) {
                for (int j = 0; j < viewReels[i].Count; j++) {
                    // Entity (i, j) gets the icon id viewReels[i][j], and positions with no
                    // stopped entity are skipped.
                    _animEngine.Value.GetStopedEntity(i, j)?.Set(drawableIndComponent, viewReels[i][j]);
                }
            }
        }
        public void SetAnimEngineActive(bool enable) {
            _animEngine.Value.Active = enable;
            // The flags are always opposite: showing the animation engine hides every strip
            // engine, and hiding it shows them all.
            _rotationEngines.Value.ForEach(x => { x.Active = !enable; });
        }
        public AbstractIntervalAction GetEngineLazyAction(Func<AbstractIntervalAction> action) {
            // The factory is not called here, so the wrapped animation is produced by
            // OnceFactoredLazyAction, which sits between the enable and disable steps.
            return new SeriesAction(
                EnableAnimEngine,
                new OnceFactoredLazyAction(action),
                DisableAnimEngine
            );
        }
    }

    
    internal class Slot272AnimReelEngineComponent : EnvironmentComponent, IRunnerComponent {
        private readonly ISlot272AnimEngineController _animEngineController;
        public Slot272AnimReelEngineComponent(ISlot272AnimEngineController animEngineController) {
            _animEngineController = animEngineController;
        }
        public void Run(Awaiter<bool> awaiter) {
            if (_animEngineController.IsAvailable) {
                _animEngineController.SetViewReels();
                _animEngineController.SetAnimEngineActive(true);
            }
        }
    }
}
