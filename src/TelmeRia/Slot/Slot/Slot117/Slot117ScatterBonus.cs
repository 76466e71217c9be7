/*
 * Drives the wheel-of-fortune scatter bonus. Init records the bet manager and scene scale and
 * builds the popup inside Task.Run. Show places the popup and announces it through the event
 * aggregator. Run waits for the wheel, asks the server for the outcome, plays it, and returns it
 * as a progress bonus result. The calls must come in that order: Show and Run use the popup that
 * Init creates, and Run uses the cancellation source that Show stores.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Helpers;
using Monosyne.Sound;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot117
{
    class Slot117ScatterBonus : ProgressBonus
    {
        /// <summary>
        /// Each Init creates a new source and completes it once the popup exists, so callers can
        /// await it alongside Init.
        /// </summary>
        public TaskCompletionSource<bool> TaskCompletionSource { get; private set; }

        private readonly Vector2D _iPadPositionCorrection = new Vector2D(22, 20);
        private readonly FooterComponent _footerComponent;
        private readonly int _sectors;
        private readonly int _offset;
        private GameFeatureManager _betManager;
        private Slot117ScatterPopup _popup;
        private Vector2D _scale;
        private System.Threading.CancellationTokenSource _cancellationTokenSource;

        public Slot117ScatterBonus(IEventAggregator eventAggregator, int sectorsCount, int offset, FooterComponent footerComponent) : base(eventAggregator)
        {
            _footerComponent = footerComponent;
            _sectors = sectorsCount;
            _offset = offset;
        }

        private Task<Slot117ScatterPopup> CreateScatterPopupAsync() {
            return Task.Run(() => {
                var textNode = _footerComponent.Footer.SlotFooter.WinText;
                var position = textNode.TransformModel.WorldTransform.Position;
                // The fly target is the center of the footer win text. For example, a node at
                // (100, 40) sized 200x30 gives (200, 55), where the popup later moves its prize
                // label.
                var finalFlyPosition = new Vector2D(position.X + textNode.BoundingRect.Width / 2, position.Y + textNode.BoundingRect.Height / 2);
                var result = UiControlFactory.CreateAndInitialize<Slot117ScatterPopup>();
                result.Init(_betManager.TotalFeatureValue, _sectors, _offset, finalFlyPosition, textNode);
                return result;
            });
        }

        public async Task Init(GameFeatureManager betManager, Vector2D scale) {
            _scale = scale;
            _betManager = betManager;
            // It is assigned before the first await, so a caller that reads this property right
            // after starting Init gets the new source rather than the previous one.
            TaskCompletionSource = new TaskCompletionSource<bool>();
            _popup = await CreateScatterPopupAsync();
            TaskCompletionSource.SetResult(true);
        }

        public Task Show(TaskCompletionSource<bool> source, System.Threading.CancellationTokenSource cancellationTokenSource) {
            // When the scene scale's X differs from 1, (22, 20) is subtracted from the popup's
            // position.
            if (_scale.X != 1) {
                _popup.TransformModel.Position -= _iPadPositionCorrection;
            }
            _cancellationTokenSource = cancellationTokenSource;
            EventAggregator.SendMessageAsync(new SlotEvents.ShowPopupV3Event(_popup, _popup.PopupCompletionSource));
            return _popup.Show(source);
        }
        
        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            var choose = await _popup.WaitForResult(_cancellationTokenSource);
            var response = await MiniGameRequestor.SendScatterRequestAsync(choose);
            // A null response becomes OperationCanceledException, which the scatter selector
            // catches and treats like a cancellation.
            if (response == null) {
                throw new OperationCanceledException("response is null");
            }
            // response.Choose picks the winning entry among ScatterInfos, and the same index
            // positions the wheel in ShowResult.
            var scatter = response.ScatterInfos[response.Choose];
            await _popup.ShowResult(response.Choose, scatter.Bonus, (long)response.ProgressivePrize);
            _popup.Close();
            return new ProgressBonusResult {
                ScatterInfo = scatter,
                ProgressivePrize = response.ProgressivePrize
            };
        }
    }
}
