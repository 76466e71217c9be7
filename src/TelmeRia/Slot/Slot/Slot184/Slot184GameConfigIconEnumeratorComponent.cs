/*
 * Supplies the icon enumerator with reel strips whose placeholder icons are swapped per game
 * stage. PrepareReels builds three regular and three free-spin variants, one for each stage 0 to
 * 2, and picks the pair for the current stage. ProcessEnvironment records the stage before base
 * setup. After the reels stop, OnSlotStopped switches to the new stage's strips only when the
 * stage has changed. Free spins take their strip from the stage given in the spin response
 * instead.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class Slot184GameConfigIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        private readonly Slot184Config _config;

        private int _gameStage;
		private readonly List<List<List<int>>> _stagesRegularSpinFakeReels = new List<List<List<int>>>();
		private readonly List<List<List<int>>> _stagesFreeSpinFakeReels = new List<List<List<int>>>();

		public Slot184GameConfigIconEnumeratorComponent(Slot184Config config)
			: base(null)
		{
			this._config = config;
        }

        public override void ProcessEnvironment()
        {
            _gameStage = SpinResult.gameStage;
            base.ProcessEnvironment();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.ReelEngine.SlotsStoped += OnSlotStopped;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            MachineEnvironment.ReelEngine.SlotsStoped -= OnSlotStopped;
        }

        private void OnSlotStopped()
        {
            // Skips the work while the stage is unchanged; any stage read here must be 0 to 2,
            // because only three variants exist.
            if (_gameStage == SpinResult.gameStage)
                return;

            _gameStage = SpinResult.gameStage;
            _freeSpinReels = _stagesFreeSpinFakeReels[_gameStage];
            _regularSpinReels = _stagesRegularSpinFakeReels[_gameStage];
            _iconEnumerator.SetSpinedReels(_regularSpinReels);
        }

        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
            var reels = _stagesFreeSpinFakeReels[spinResponse.GameStage];
            _iconEnumerator.SetSpinedReels(reels);
        }

        protected override void PrepareReels()
        {
            for (var i = 0; i <= 2; i++)
            {
                // Each stage calls PrepareReels afresh, because SwapFakeReels rewrites the list it
                // receives in place and returns that same list.
                _stagesRegularSpinFakeReels.Add(SwapFakeReels(_reelsPreparer.PrepareReels(_gameConfig.StaticConfig.SpinedReels, _slotParams), i));
                _stagesFreeSpinFakeReels.Add(SwapFakeReels(_reelsPreparer.PrepareReels(_gameConfig.FreeSpinConfig.SpinedReels, _slotParams), i));
            }

            _regularSpinReels = _stagesRegularSpinFakeReels[SpinResult.gameStage];
            _freeSpinReels = _stagesFreeSpinFakeReels[SpinResult.gameStage];
        }

        private List<List<int>> SwapFakeReels(List<List<int>> defaultReels, int stageId)
        {
            var fakeReels = defaultReels;
            for (var i = 0; i < fakeReels.Count; i++)
            {
                for (var j = 0; j < fakeReels[i].Count; j++)
                {
                    // Example: if row 0 of FakeReelsIcons is [a, b] and row 2 is [c, d], every b
                    // on a stage-2 strip becomes d; icons absent from row 0 stay as they are.
                    if (_config.FakeReelsIcons[0].Contains(fakeReels[i][j]))
                    {
                        var indexOfIcon = _config.FakeReelsIcons[0].IndexOf(fakeReels[i][j]);
                        var icon = _config.FakeReelsIcons[stageId][indexOfIcon];
                        fakeReels[i][j] = icon;
                    }
                }
            }
            return fakeReels;
        }
    }
}
