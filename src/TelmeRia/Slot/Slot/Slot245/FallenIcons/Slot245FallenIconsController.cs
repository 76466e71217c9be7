/*
 * Builds the fallen-icons model from the current spin response and runs it through the
 * fallen-icons processor, for a normal spin or for recovery. A normal spin yields one item per
 * iteration, each with the shared win multiplier. An item also gets a lock-it-link model when a
 * jackpot win's trigger row equals its index. Recovery builds one item from the sticky icons set
 * over a grid of empty icons, with no removed icons and multiplier 1. Release, which Dispose also
 * calls, clears the icons, the lock-it-link display and the footer total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using TelmeRia.Slot.Slot.Slot245.LockItLink;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Jackpot;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsController : IDisposable
    {
        #region Fields

        private readonly IIconMovementController _movementController;
        private readonly Slot245FallenIconsProcessor _processor;
        private readonly Slot245LockItLinkController _lockItLinkController;
        private readonly IFooterFreeSpinsTotalWinController _animationController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IJackpotDataProvider _jackpotDataProvider;
        private readonly ISlot245JackpotMultiplierDataProvider _multiplierDataProvider;
        private readonly int _emptyIconId;

        #endregion

        #region Ctors

        public Slot245FallenIconsController ( IIconMovementController movementController ,
            Slot245FallenIconsProcessor processor ,
            Slot245LockItLinkController lockItLinkController ,
            IFooterFreeSpinsTotalWinController animationController ,
            IResponseProvider<SpinResponse> responseProvider ,
            IJackpotDataProvider jackpotDataProvider ,
            ISlot245JackpotMultiplierDataProvider multiplierDataProvider ,
            int emptyIconId )
        {
            _movementController = movementController;
            _processor = processor;
            _lockItLinkController = lockItLinkController;
            _animationController = animationController;
            _responseProvider = responseProvider;
            _jackpotDataProvider = jackpotDataProvider;
            _multiplierDataProvider = multiplierDataProvider;
            _emptyIconId = emptyIconId;
        }

        #endregion

        #region Methods

        public Task ProcessAsync ( CancellationToken token )
        {
            return ProcessAsync (CreateModel ( ), token);
        }

        public Task ProcessRecoveryAsync ( CancellationToken token )
        {
            return ProcessAsync (CreateRecoveryModel ( ), token);
        }

        /// <summary>
        /// OperationCanceledException is also caught here, so a cancelled run ends without an
        /// exception reaching the caller.
        /// </summary>
        private async Task ProcessAsync ( Slot245FallenIconsModel model,
            CancellationToken token )
        {
            try
            {
                await _processor.ProcessAsync (model, token);
            }
            catch ( OperationCanceledException ) { }
        }

        private Slot245FallenIconsModel CreateModel ( )
        {
            var items = new List<Slot245FallenIconsItemModel> ( );
            var iterations = _responseProvider.Current.GetFallenIconsFeature ( );
            var jackpot = _responseProvider.Current.GetJackpotWinFeature ( );
            // When the WIN_MULTIPLIER feature is missing, the multiplier defaults to 1, which
            // leaves payouts unchanged. The same value is used for every iteration.
            if ( !_responseProvider.Current.TryGetFeatureValue ("WIN_MULTIPLIER",
                     r => r.GetWonMultiplierFeature ( ).MultiplierValue, out var winMultiplier) )
                winMultiplier = 1;

            for ( var iteration = 0; iteration < iterations.Count; iteration++ )
            {
                var fallenIcon = iterations[iteration];
                var lockItLink = Slot245LockItLinkModel.Empty;
                // A jackpot win belongs to the iteration whose index equals its trigger row id;
                // for example, RowId 2 attaches to the third iteration. Only the first match is
                // used, and an iteration with no match gets the empty lock-it-link model.
                var jackpotWin = jackpot.FirstOrDefault (m => m.TriggerMessage.RowId == iteration);

                if ( jackpotWin != null )
                    lockItLink = CreateLockItLinkModel (jackpotWin.WinMessage, jackpotWin.MultiplierWinMessage);

                var item = new Slot245FallenIconsItemModel (fallenIcon, lockItLink, winMultiplier);
                items.Add (item);
            }

            return new Slot245FallenIconsModel (items);
        }

        private Slot245FallenIconsModel CreateRecoveryModel ( )
        {
            var stickyIcons = _responseProvider.Current.FromStickyIndexes ( );
            var columns = _responseProvider.Current.ViewReels.Count;
            var rows = _responseProvider.Current.ViewReels[0].Count;

            // A columns-by-rows grid filled with the empty icon id is generated, then changed by a
            // modifier built from the sticky icons.
            var generatedReels = ViewReelsExtensions.Generate (columns, rows, _emptyIconId);
            generatedReels.ApplyModifier (new UpdateViewReelsModifier (stickyIcons));

            // An empty removed-icon array means the multiplier processor changes no icon during
            // recovery.
            var items = new[]
            {
                new Slot245FallenIconsItemModel (new FallenIconsItemModel (generatedReels, Array.Empty<int>()), Slot245LockItLinkModel.Empty, 1)
            };

            return new Slot245FallenIconsModel (items);
        }

        private Slot245LockItLinkModel CreateLockItLinkModel ( JackpotItemMessage winItem,
            MultiplierItem winMultiplier )
        {
            // Creates one item for every jackpot-and-multiplier pair, jackpots in the outer loop;
            // for example, 4 jackpots and 3 multipliers give 12 items. The winning item is the
            // last pair whose jackpot id and multiplier both match the won ones.
            var items = new List<Slot245LockItLinkItemModel> ( );
            Slot245LockItLinkItemModel winningItem = null;

            foreach ( var jackpotItem in _jackpotDataProvider.Items )
            foreach ( var multiplierItem in _multiplierDataProvider.JackpotPrizeMultipliers )
            {
                var item = new Slot245LockItLinkItemModel (jackpotItem, multiplierItem);
                items.Add (item);

                if ( item.JackpotId == winItem.Id &&
                     item.JackpotMultiplier.Multiplier == winMultiplier.Multiplier )
                    winningItem = item;
            }

            // Throws when no listed pair matches the won jackpot and multiplier.
            if ( winningItem == null )
                throw new InvalidOperationException ( );

            return new Slot245LockItLinkModel (items, winningItem);
        }

        public void Release ( )
        {
            // Icons are removed first, then the lock-it-link controller is released, then the
            // footer's running total is reset, so the next feature starts a fresh total.
            _movementController.RemoveIcons ( );
            _lockItLinkController.Release ( );
            _animationController.ResetCurrentTotalWin ( );
        }

        public void Dispose ( )
        {
            Release ( );
        }

        #endregion
    }
}
