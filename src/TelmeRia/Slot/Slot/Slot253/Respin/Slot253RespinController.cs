/*
 * Builds the action sequences for the respin phase. Start plays a coin fly, then the start popup.
 * Win shows the jackpot popup, then resets that item's pool to zero. Finish shows the end popup.
 * The coin fly pairs each dynamic icon sitting on a sparkle position with a same-valued icon
 * elsewhere. It then verifies the prizes before showing the reel cover, sticky icons and
 * separate-icon animation together. Each action receives the stage cancellation token that is
 * current when it is built.
 */
using Autofac;
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public class Slot253RespinController : ISlot253RespinController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStickyIconsController _iconsController;
        private readonly SlotStagePopupController _popupController;
        private readonly ICoinsValuesProvider _valuesProvider;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IStickyUiControl _controller;
        private readonly IReelCoverController _cover;

        private readonly IStageHolder _stage;

        /// <summary>
        /// Read anew on each access, but actions capture the value at build time, so they cancel
        /// with the stage current then.
        /// </summary>
        private CancellationToken Token => _stage.CurrentStage.StageCancellationToken;

        /// <summary>
        /// Keys are cell positions, values sparkle ids; for example, an icon at position 9 gets
        /// sparkle Id 1.
        /// </summary>
        private readonly IDictionary<int, int> _sparklesMapping = new Dictionary<int, int>
        {
            { 4, 0 },
            { 9, 1 },
            { 14, 2 },
        };

        public Slot253RespinController(IResponseProvider<SpinResponse> responseProvider,
            SlotStagePopupController popupController, IStickyUiControl controller, ICoinsValuesProvider valuesProvider,
            IReelCoverController cover, IStageHolder stage, IJackpotDataProvider dataProvider, IStickyIconsController iconsController)
        {
            _responseProvider = responseProvider;
            _popupController = popupController;
            _iconsController = iconsController;
            _valuesProvider = valuesProvider;
            _dataProvider = dataProvider;
            _controller = controller;
            _cover = cover;
            _stage = stage;
        }

        public AbstractIntervalAction GetStartAnimations()
        {
            // The coin fly is built immediately from the current response, while the popup reads
            // its response only when it runs.
            return new SequenceInterval(
                GetCoinsFlyAnimation(),
                new LazyTaskAction(ShowStartPopupAsync, Token)
            );
        }

        public AbstractIntervalAction GetWinAnimations(int jackpotId)
        {
            return new LazyTaskAction(async token =>
            {
                await ShowJackpotPopupAsync(jackpotId);
                var jackpotItem = _dataProvider.GetJackpotItemById(jackpotId);
                // Runs after the popup has read WinAmount. It keeps the multiplier and total bet
                // but sets the pool to 0.
                jackpotItem.Recalculate(jackpotItem.Multiplier, 0, jackpotItem.TotalBet);
            }, Token);
        }

        public AbstractIntervalAction GetFinishAnimations()
        {
            return new LazyTaskAction(ShowFinishPopupAsync, Token);
        }

        private AbstractIntervalAction GetCoinsFlyAnimation()
        {
            var dynamicIcons = GetFixedDynamicIcons(_responseProvider.Current);
            // No icon on any sparkle position gives an empty action, so no cover or sticky icons
            // are shown.
            if (dynamicIcons.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            var infos = new List<SeparateIconInfo>();
            foreach (var icon in dynamicIcons)
            {
                // From is the sparkle position stored in id and To the paired icon's position.
                // Value is converted by the values provider.
                var info = new SeparateIconInfo
                       {
                           From = icon.id,
                           To = icon.position,
                           Id = _sparklesMapping[icon.id],
                           Value = _valuesProvider.GetValue(icon.value)
                       };
                infos.Add(info);
            }


            // Wraps the synchronous sticky-icon call so it can run inside the parallel group.
            var action = new FuncIntervalAction(() => _iconsController.ShowStickyIcons());
            // Prize verification must finish before the cover, sticky icons and separate animation
            // start together.
            return new SequenceInterval(
                new LazyTaskAction(t => _controller.VerifyIconPrizeAsync(infos, t), Token),
                new ParallelInterval(
                    _cover.Show(),
                    action,
                    _controller.GetSeparateAction(infos)
                )
            );
        }

        private IList<DynamicIcon> GetFixedDynamicIcons(SpinResponse response)
        {
            // Matched icons are removed from this list, so one icon is never paired twice.
            var icons = response.GetDynamicIcons();
            var fixedIcons = new List<DynamicIcon>();
            foreach (var position in _sparklesMapping.Keys)
            {
                var icon = icons.FirstOrDefault(x => x.position == position);
                if (icon != null)
                {
                    var doubleIcon = new DynamicIcon();
                    doubleIcon.id = position;
                    doubleIcon.value = icon.value;
                    icons.Remove(icon);
                    // Pairs with the first remaining same-valued icon off the sparkle positions;
                    // for example, value 50 at position 4 plus value 50 at 7 gives id 4, position
                    // 7. First throws if no such icon remains.
                    var secondIcon = icons.First(x => x.value == doubleIcon.value && !_sparklesMapping.Keys.Contains(x.position));
                    doubleIcon.position = secondIcon.position;
                    icons.Remove(secondIcon);
                    fixedIcons.Add(doubleIcon);
                }
            }

            return fixedIcons;
        }

        private Task ShowStartPopupAsync(CancellationToken token)
        {
            var spins = _responseProvider.Current.ReSpinCount;
            // The same count is passed as both Init arguments.
            return _popupController.ShowNewPopupV3Async<StartReSpinPopup>(p => p.Init(spins, spins), token);
        }

        public Task ShowJackpotPopupAsync(int jackpotId)
        {
            // WinAmount is read when this method is called, before GetWinAnimations resets the
            // pool.
            var jackpotAmount = _dataProvider.GetJackpotItemById(jackpotId).WinAmount;
            Action<Slot253JackpotPopup> onInit = p =>
            {
                p.SetWinAmount(jackpotAmount);
                p.SetJackpot(jackpotId);
            };
            // The popup type is inferred from onInit. It uses the Token property rather than a
            // caller-supplied token.
            return _popupController.ShowNewPopupV3Async(onInit, Token);
        }

        private Task ShowFinishPopupAsync(CancellationToken token)
        {
            // The end popup is told whether free spins are awarded, that is, a positive
            // TotalFreeSpins.
            var isFreeOnSpins = _responseProvider.Current.TotalFreeSpins > 0;
            var winAmount = _responseProvider.Current.WinAmount;
            return _popupController.ShowNewPopupV3Async<Slot253EndReSpinsPopup>(p => p.Init(winAmount, isFreeOnSpins), token);
        }

    }
}
