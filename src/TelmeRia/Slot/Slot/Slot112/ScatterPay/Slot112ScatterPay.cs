/*
 * Runs the scatter-pay progress bonus. It asks the mini-game requestor for a scatter reply and
 * adds every possible win in that reply to the spin's collapsing win. It then writes the total and
 * the reply's proceed flag back onto the spin result. InitializeData captures the cancellation
 * token, so it must run before Run.
 */
using System.Threading.Tasks;
using Slots.Common;
using System.Threading;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot112.ScatterPay
{
    internal class Slot112ScatterPay : ProgressBonus
    {
        private CancellationToken _cancellationToken;

        public Slot112ScatterPay(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        public override void InitializeData(MachineEnvironment machineEnvironment)
        {
            base.InitializeData(machineEnvironment);
            _cancellationToken = machineEnvironment.CancellationTokenSource.Token;
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            // A cancelled machine gets a zero win, and no scatter request is sent.
            if(_cancellationToken.IsCancellationRequested)
            {
                return new ProgressBonusResult
                {
                    Win = 0
                };
            }

            var response = await MiniGameRequestor.SendScatterRequestAsync(0);

            // Cancellation during the await throws rather than returning, so a late reply is never
            // applied to the spin result.
            _cancellationToken.ThrowIfCancellationRequested();

            if (response == null)
            {
                return new ProgressBonusResult
                {
                    Win = 0
                };
            }

            // Worked example: a collapsing win of 100 with possible wins [20, 30] gives 150.
            var win = spinResult.collapsingWinAmount;
            response.PossibleWins.ForEach(x => win += x);
            var progressBonusResult = new ProgressBonusResult
            {
                Win = win
            };

            // Writing the flag and the total back lets later evaluation of this spin see the
            // combined win and whether to continue.
            spinResult.proceedEvaluation = response.ProceedEvaluation;
            spinResult.collapsingWinAmount = win;

            return progressBonusResult;
        }
    }
}
