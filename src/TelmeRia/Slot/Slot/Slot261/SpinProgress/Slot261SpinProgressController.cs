/*
 * Keeps per-bet spin progress and sticky icons in a model and shows the current bet's entry on the
 * progress panel and the reels. UpdateModel rebuilds the model from two per-bet data providers.
 * SetBetStateAsync switches the current bet and places that bet's sticky icons without animation.
 * UpdateStateAsync animates in new icons; once the bet's progress reaches 10 it transits every
 * sticky icon out, drops the bet's entry and resets the panel to zero. All reads use the last bet
 * passed to SetBetStateAsync, which is 0 until one is set.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Progress;
using TelmeRia.Shared.Slot.StickyIcons;

namespace TelmeRia.Slot.Slot.Slot261.SpinProgress
{
    public class Slot261SpinProgressController
    {
        private readonly Slot261SpinProgressPanelController _panelController;
        private readonly StickyIcons.Slot261StickyIconsController _stickyIconsController;
        private readonly IStickyIconsByBetDataProvider _stickyIconsDataProvider;
        private readonly IProgressByBetDataProvider _progressByBetDataProvider;
        /// <summary>
        /// Ten steps complete a bet's progress, and IsCompleted compares against this exact value.
        /// </summary>
        private readonly Slot261SpinProgressModel _model = new Slot261SpinProgressModel(10);
        private double _currentBetValue;
        
        public Slot261SpinProgressController(
            Slot261SpinProgressPanelController panelController,
            StickyIcons.Slot261StickyIconsController stickyIconsController,
            IStickyIconsByBetDataProvider stickyIconsDataProvider,
            IProgressByBetDataProvider progressDataProvider)
        {
            _panelController = panelController;
            _stickyIconsController = stickyIconsController;
            _stickyIconsDataProvider = stickyIconsDataProvider;
            _progressByBetDataProvider = progressDataProvider;
        }

        public void SetEnabled(bool isEnabled)
        {
            _panelController.SetEnabled(isEnabled);
        }

        public Task SetBetStateAsync(double betValue, CancellationToken token)
        {
            _currentBetValue = betValue;
            return UpdateStateAsync(true, token);
        }
        
        public async Task UpdateStateAsync(CancellationToken token)
        {
            // Completion is checked only after the newly added icons have finished their
            // transit-in.
            await UpdateStateAsync(false, token);
            if (!_model.IsCompleted(_currentBetValue))
                return;
            await _stickyIconsController.RemoveIconsAsync(token);
            // The entry is removed after the icons leave, so a later Get for this bet returns the
            // default, with progress 0 and no icons, until UpdateModel writes the bet again.
            _model.Remove(_currentBetValue);
            _panelController.UpdateProgress(0);
        }

        public void UpdateModel()
        {
            var stickyIconsCollection = _stickyIconsDataProvider.GetData();
            var progressCollection = _progressByBetDataProvider.GetData();
            // The union covers bets that have only sticky icons or only progress; for example,
            // bets {1, 2} and {2, 5} yield 1, 2 and 5, and each is written once into the model.
            var betValues = stickyIconsCollection.ItemsBets.Union(progressCollection.ItemsBets).ToList();
            foreach (var betValue in betValues)
            {
                // A missing progress entry counts as 0, and a missing sticky entry counts as an
                // empty icon list.
                var progressValue = progressCollection.TryGetItem(betValue, out var progressItem) ? progressItem.Value : 0;
                var stickyIconItemModel = stickyIconsCollection.TryGetItem(betValue, out var stickyIconItem) ? stickyIconItem : new StickyIconsByBetItemModel(betValue, new System.Collections.Generic.List<IconIndex>());
                var item = new Slot261SpinProgressItemModel(betValue, progressValue, stickyIconItemModel.IconIndexes);
                _model.Set(item);
            }
        }

        private Task UpdateStateAsync(bool isBetChanged, CancellationToken token)
        {
            var spinProgressItem = _model.Get(_currentBetValue);
            _panelController.UpdateProgress(spinProgressItem.ProgressValue);
            // A bet change replaces the whole icon set at once; otherwise only icons at positions
            // not yet shown are added, with a transit animation.
            return isBetChanged?  _stickyIconsController.SetIconsAsync(spinProgressItem.StickyIndexes, token) : _stickyIconsController.UpdateIconsAsync(spinProgressItem.StickyIndexes, token);
        }
    }
}
