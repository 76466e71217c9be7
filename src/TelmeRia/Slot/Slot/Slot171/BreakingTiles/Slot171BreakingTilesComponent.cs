/*
 * Adds tiers to the breaking-tiles feature. A level is derived from the progressive state with id
 * 3 and applied to both the tile set and the progress bar. A "broken/20" counter text is refreshed
 * after each break animation. Initialization finds the border-effect and counter nodes, applies
 * the level, turns the feature on and unlocks it. A reset reapplies the level and shows a zero
 * count. After a bonus is cancelled or finished, the border effect is restored and the tiles play
 * a flash for the new level, if the feature can run.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using TelmeRia.Slot.Components.BreakingTiles;
using Monosyne.Ext;
using Monosyne.Actions.Interval;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Actions;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    internal class Slot171BreakingTilesComponent : Slot154BreakingTilesComponent
    {
        /// <summary>
        /// Falls back to the start-game spin response while there is no current spin response, for
        /// example on load before any spin.
        /// </summary>
        protected SpinResponse Response
        {
            get { return CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse; }
        }

        private const string BorderEffect = "border_effect";

        private BitmapTextNode _tilesProgress;
        private ControlNode _borderEffect;
        private readonly ITileItemsWithLevel _progressTiles;
        private readonly IProgressBarItemWithLevel _progressBarWithLevel;

        public Slot171BreakingTilesComponent(IBreakingTilesParameters parameters, ITileItemsWithLevel tiles,
            IProgressBarItemWithLevel progressBar)
            : base(parameters, tiles, progressBar)
        {
            _progressTiles = tiles;
            _progressBarWithLevel = progressBar;
        }
        protected override void InitBreakingTilesFeature()
        {
            base.InitBreakingTilesFeature();
            // Both node lookups must come before UpdateProgress, which writes to the counter text.
            _borderEffect = _gameScene.FindById<ControlNode>(BorderEffect);

            _tilesProgress = _gameScene.FindById<BitmapTextNode>("points_txt");

            // The level is computed once and applied to the tiles and the bar together, so both
            // show the same tier.
            var level = GetCurrentTilesLevel();
            _progressTiles.SetLevel(level);
            _progressBarWithLevel.SetLevel(level);

            _isFeatureOn = true;
            UnlockFeature();
            UpdateProgress();
        }

        protected override void ResetFeature()
        {
            var level = GetCurrentTilesLevel();
            _progressTiles.SetLevel(level);
            _progressBarWithLevel.SetLevel(level);

            // Passing true shows "0/20" whatever the broken count is. Because 0 is below 20, the
            // bar also plays its hit animation.
            UpdateProgress(true);
            _progressBarWithLevel.Reset();
        }

        protected override List<AbstractIntervalAction> GetAction(IList<ITileItem> processTiles)
        {
            var actions = base.GetAction(processTiles);
            // The delay is the duration of the first base action, or 0 when there are none. The
            // appended sequence waits that long before it refreshes the counter.
            var delay = actions.FirstOrDefault()?.DurationInMilliseconds ?? 0;
            actions.Add(new SequenceInterval(
                new DelayAction(delay),
                new Monosyne.Actions.FuncIntervalAction(() => { UpdateProgress(); })));
            return actions;
        }

        private void UpdateProgress(bool reset = false)
        {
            var broken = Response.BrokenTilesPosition;
            // The bar's hit animation plays only while the count is under 20. A count of 19 shows
            // "19/20" with a hit; a count of 20 shows "20/20" without one.
            var count = reset ? 0 : broken.Count;
            _tilesProgress.TextRenderer.Text = $"{count}/20";
            if (count < 20)
                _progressBarWithLevel.OnBreak();
        }

        private int GetCurrentTilesLevel()
        {
            // First throws InvalidOperationException if no progressive state has id 3.
            var progressiveState = Response.ProgressiveStates
                .First(i => i.id == 3);
            // Each 20 points of progress is one tier, and a full progressive goes back to tier 1.
            // With a size of 60, progress 45 gives 45/20 = 2 and so level 3, progress 0 gives
            // level 1, and progress 60 also gives level 1.
            return (progressiveState.currentProgress == progressiveState.progressiveSize
                       ? 0
                       : progressiveState.currentProgress / 20) + 1;
        }

        #region Overrides

        public override void Handle(SlotEvents.OnBonus message)
        {
            base.Handle(message);
            _isTilesBonus = true;
        }

        private void HighlightOnNewLevel()
        {
            // The level is read again from the response at this point, so the flash shows the tier
            // after the bonus. The action is started without waiting for it to finish.
            if (!CanRunFeature)
                return;
            _borderEffect.PostStateMachineEvent("restore");
            var action = _progressTiles.GetNewLevelAnimation(GetCurrentTilesLevel());
            _actionLauncher.StartActionAsync(action);
        }

        public override void Handle(SlotEvents.BonusCanceled message)
        {
            base.Handle(message);
            HighlightOnNewLevel();
        }

        public override void Handle(SlotEvents.BonusFinished message)
        {
            base.Handle(message);
            HighlightOnNewLevel();
        }

        #endregion
    }
}
