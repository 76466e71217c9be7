/*
 * Tests the free-spins start controller that can re-trigger. It uses conditions that
 * FreeSpinsReTriggerConditionRegistrar registers over the previous and current spin responses to
 * choose between the plain start popup and the re-trigger popup. The re-trigger popup opens
 * through the machine popup manager. The fakes only count or record what was shown, so one
 * controller instance can be driven through both cases by swapping the responses between calls.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Conditions;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Popups.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using Xunit;

namespace BrivaRix.Tests.Respins
{
    public class FreeSpinsReTriggerTests
    {
        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous { get; set; }
        }

        private class Conditions : IConditionProvider
        {
            /// <summary>
            /// A repeated key overwrites the earlier condition. An unknown key throws
            /// KeyNotFoundException, and a condition of the wrong type throws InvalidCastException
            /// on the cast.
            /// </summary>
            private readonly Dictionary<string, IConditionBase> _all = new Dictionary<string, IConditionBase>();

            public void RegisterCondition(string key, IConditionBase condition) => _all[key] = condition;

            public ICondition<T> GetGenericCondition<T>(string key) => (ICondition<T>)_all[key];

            public TCondition GetCondition<TCondition>(string key) where TCondition : IConditionBase => (TCondition)_all[key];
        }

        private class PopupManager : IMachineOpenPopupManager
        {
            public object Opened;
            public object Parameters;

            /// <summary>
            /// Records the controller type and parameters and returns a completed default result,
            /// so the popup counts as closed at once.
            /// </summary>
            public Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(TParameters parameters, CancellationToken token,
                BlockingActionCommandType commandType, bool isUnique) where TController : Slots.Common.Controllers.ControllerWithResultBase<TResult>
            {
                Opened = typeof(TController);
                Parameters = parameters;
                return Task.FromResult(default(TResult));
            }
        }

        private class StartPopup : IFreeSpinStartController
        {
            public int Shown;

            /// <summary>
            /// Only counts calls and completes immediately.
            /// </summary>
            public Task ShowPopupAsync(CancellationToken token)
            {
                Shown++;
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// freeSpins sets FreeSpins.Count, total sets TotalFreeSpins, and scatter sets IsScatter.
        /// </summary>
        private static SpinResponse Spin(int freeSpins, int total, bool scatter) =>
            new SpinResponse { IsScatter = scatter, TotalFreeSpins = total, FreeSpins = new FreeSpin { Count = freeSpins } };

        [Fact]
        public async Task AScatterInsideFreeSpinsShowsTheReTriggerPopupWithTheSpinsItAddsAndOneOutsideTheStartPopup()
        {
            // The previous response has no free spins, so this scatter starts free spins. Only the
            // start popup is shown, and the popup manager stays untouched.
            var responses = new Responses { Previous = Spin(0, 0, false), Current = Spin(10, 10, true) };
            var conditions = new Conditions();
            new FreeSpinsReTriggerConditionRegistrar(responses).RegisterConditions(conditions);
            var popups = new PopupManager();
            var start = new StartPopup();
            var controller = new FreeSpinsStartWithReTriggerController(start,
                new FreeSpinsReTriggerController(popups, new EventAggregator(), responses), conditions);

            await controller.ShowPopupAsync(CancellationToken.None);
            Assert.Equal(1, start.Shown);
            Assert.Null(popups.Opened);

            // This scatter falls inside free spins. The re-trigger popup gets the spins it adds:
            // the current total of 15 minus the previous total of 10 gives 5, not the current
            // count of 8. The start popup count stays at 1.
            responses.Previous = Spin(4, 10, false);
            responses.Current = Spin(8, 15, true);
            await controller.ShowPopupAsync(CancellationToken.None);
            Assert.Equal(1, start.Shown);
            Assert.Equal(typeof(FreeSpinsReTriggerPopupController), popups.Opened);
            Assert.Equal(5, ((FreeSpinStartDto)popups.Parameters).FreeSpinsAmount);
        }
    }
}
