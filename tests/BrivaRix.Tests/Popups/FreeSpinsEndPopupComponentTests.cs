/*
 * Checks that a free-spins end message makes the subscribed popup component open the end popup
 * controller, with a DTO carrying the message's amount, total spins and mode id. It also checks
 * that the same message opens nothing once the component has unsubscribed. A settable response
 * provider and a recording popup manager take the machine's place. The manager stores the
 * controller type and parameters of the last open call and completes at once with the default
 * result, so the test runs synchronously and no popup is drawn.
 */
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using Xunit;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace BrivaRix.Tests.Popups
{
    public class FreeSpinsEndPopupComponentTests
    {
        /// <summary>
        /// Settable on both sides so the test can put any spin response in as the current one.
        /// </summary>
        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous { get; set; }
        }

        private class PopupManager : IMachineOpenPopupManager
        {
            /// <summary>
            /// Holds the controller type, not an instance, so it can be compared with typeof of the
            /// expected controller.
            /// </summary>
            public object Opened;
            public object Parameters;

            public Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(TParameters parameters, CancellationToken token,
                BlockingActionCommandType commandType, bool isUnique) where TController : Slots.Common.Controllers.ControllerWithResultBase<TResult>
            {
                Opened = typeof(TController);
                Parameters = parameters;
                // An already completed task with the default result, so the component's await
                // carries on at once.
                return Task.FromResult(default(TResult));
            }
        }

        [Fact]
        public void EndOfFreeSpinsOpensTheEndPopupWithTheSpinsCoinsAndSpins()
        {
            var events = new EventAggregator();
            // The current response carries the same 2500, 15 and 2 as the message, so the
            // assertion holds whichever of the two the listener reads.
            var responses = new Responses { Current = new SpinResponse { FreeSpinsAmount = 2500, TotalFreeSpins = 15, freeSpinModeId = 2 } };
            var manager = new PopupManager();
            var component = new FreeSpinsEndPopupComponent(new FreeSpinEndMessageListener(events, responses), manager, events);

            component.Subscribe();
            events.SendMessage(new FreeSpins.End(null, 2500, 15, 2));

            var dto = Assert.IsType<EndFreeSpinDto>(manager.Parameters);
            Assert.Equal(typeof(FreeSpinsEndPopupController), manager.Opened);
            // The amount is compared as a double, so the DTO field holds 2500.0 while the spin
            // counts and mode id stay integers.
            Assert.Equal((2500.0, 15, 2), (dto.FreeSpinsAmount, dto.TotalFreeSpins, dto.FreeSpinModeId));
            component.Unsubscribe();
            // Clearing the recorded parameters means a null afterwards proves that the second
            // message caused no open call at all.
            manager.Parameters = null;
            events.SendMessage(new FreeSpins.End(null, 2500, 15, 2));
            Assert.Null(manager.Parameters);
        }
    }
}
