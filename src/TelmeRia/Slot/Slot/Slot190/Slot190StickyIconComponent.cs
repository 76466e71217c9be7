/*
 * Keeps sticky icons on the regular reel engine in step with the spin responses. Stickies apply
 * only while the response lists sticky indexes, has respins left and lacks the STACKED_ICONS
 * feature. On the first entry into InitGame they are restored from the response. After that, each
 * Run either adds the newly listed positions or, when the condition fails, clears them all.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot190
{
    internal class Slot190StickyIconComponent : MultiEngineStickyIconComponent, IRunnerComponent
    {
        private readonly int _reelCount;
        private readonly int _stickyIconId;
        private Slot190StickyIconController _stickyIconController;

        private IEnumerable<IconIndex> CurrentSticky
        {
            // Positions come from FromStickyIndexes applied to the current response with
            // _reelCount.
            get { return CurrentResponse.FromStickyIndexes(_reelCount); }
        }

        private bool IsStickyActive
        {
            get
            {
                SpinResponse response = CurrentResponse;
                return response.StickyIndexes.Count > 0 && response.ReSpinCount > 0 && !response.IsFeatureExists("STACKED_ICONS");
            }
        }

        public Slot190StickyIconComponent(int stickyIconId, int reelCount, params int[] staticEngineIndexes) : base(staticEngineIndexes)
        {
            _stickyIconId = stickyIconId;
            _reelCount = reelCount;
        }

        public override void Initialize()
        {
            base.Initialize();
            _stickyIconController = new Slot190StickyIconController(MachineEnvironment.ReelEngine, _stickyIconId);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Entered += OnInitGame;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.InitGame.Entered -= OnInitGame;
            base.Unsubscribe();
        }

        private void OnInitGame()
        {
            // Detaching inside the handler limits it to the first InitGame entry. The later
            // removal in Unsubscribe is then a no-op.
            GameStateMachine.InitGame.Entered -= OnInitGame;

            if (IsStickyActive)
            {
                _stickyIconController.Synchronize(CurrentSticky);
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            if (IsStickyActive)
            {
                _stickyIconController.Synchronize(CurrentSticky);
                return;
            }

            _stickyIconController.Clear();
        }
    }
}
