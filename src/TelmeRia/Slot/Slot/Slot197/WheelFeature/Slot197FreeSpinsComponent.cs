/*
 * Handles the free-games wheel item. TriggerAsync does nothing. Run checks the current or
 * restart-game response for a won FreeGames prize and returns at once if there is none. If there
 * is one, it first waits for the runner's awaiter and then for the autoplay game to finish.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using System.Linq;
    using System.Threading.Tasks;

    using Slots.Common.API.Model.Machine;

    using Components;

    using Core;
    using Core.Extensions;
    using Core.ReelNetAPI;


    using Minigame;
    using Slots.Common;
    using WheelFeature;
    using PrizeType = Slots.Common.API.Model.Machine.PrizeType;

    internal class Slot197FreeSpinsComponent : Slot197WheelFeatureItemBase, IRunnerComponent
    {
        private readonly IAutoPlayGameAwaiter _awaiter;

        public Slot197FreeSpinsComponent(
            IAutoPlayGameAwaiter awaiter) : base(Slots.Common.API.Model.Machine.RandomFeatureType.FreeGames)
        {
            _awaiter = awaiter;
        }

        public override Task TriggerAsync()
        {
            return Task.FromResult(0);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (!IsFreeSpinsWin())
            {
                return;
            }
            
            // Run waits for the runner's awaiter before the game-finish wait, so the game-finish
            // wait starts only after the runner's awaiter completes.
            await awaiter.Task;
            await _awaiter.WaitForGameFinishAsync();
        }

        private bool IsFreeSpinsWin()
        {
            var wheelFeature = (CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse)
                .GetWheelFeature(); 
            return wheelFeature
                .Any(x => x.Won && x.Type == PrizeType.FreeGames);
        }
    }
}
