/*
 * Checks which free spins end popup the controller opens: the dynamic assets popup while the
 * current slot's assets count as preloaded, and the plain popup otherwise. Preloading is judged
 * through a condition registrar built on the slot id storage. A temporary folder on disk
 * represents the preloaded assets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.BlockingAction;
using Slots.Common.Slot.DynamicAssets;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Conditions;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot276FreeSpinsEndTests
    {
        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous { get; set; }
        }

        private class PopupManager : IMachineOpenPopupManager
        {
            /// <summary>
            /// Holds the controller type of the last popup opened; no popup is actually shown.
            /// </summary>
            public Type Opened;

            public Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(TParameters parameters, CancellationToken token,
                BlockingActionCommandType commandType, bool isUnique) where TController : Slots.Common.Controllers.ControllerWithResultBase<TResult>
            {
                Opened = typeof(TController);
                // The result is the default value, so ShowPopupAsync finishes at once.
                return Task.FromResult(default(TResult));
            }
        }

        [Fact]
        public async Task EndOfFreeSpinsOpensTheDynamicAssetsPopupOnlyOnceTheCurrentSlotsAssetsArePreloaded()
        {
            var slotId = new CurrentSlotIdStorage { CurrentSlotId = 9276 };
            // The registrar reads the current slot id from the same storage the test changes
            // further down.
            var registrar = new PreloadingCompletedConditionRegistrar(new SlotDynamicAssetsProvider(), slotId);
            var responses = new Responses { Current = new SpinResponse { ProgressiveStates = new List<ProgressiveState> { new ProgressiveState() } } };
            var manager = new PopupManager();
            // The condition provider sees only this one registrar, which is supplied lazily.
            var controller = new Slot276FreeSpinsEndController(manager, new Slot276EndFreeSpinsDataProvider(responses), new EventAggregator(),
                responses, new ConditionProvider(new Lazy<IEnumerable<IConditionRegistrar>>(() => new[] { registrar })));

            // The folder is created relative to the working directory, and its name carries the
            // slot id 9276.
            Directory.CreateDirectory(Path.Combine("game9276_common", "Particles"));
            try
            {
                await controller.ShowPopupAsync(CancellationToken.None);
                Assert.Equal(typeof(FreeSpinsEndPopupDynamicAssetsController), manager.Opened);

                // No folder exists for 9277, so the same controller falls back to the plain popup.
                slotId.CurrentSlotId = 9277;
                await controller.ShowPopupAsync(CancellationToken.None);
                Assert.Equal(typeof(FreeSpinsEndPopupController), manager.Opened);
            }
            finally
            {
                // The folder and its contents are removed even if an assert fails, so later runs
                // start without it.
                Directory.Delete("game9276_common", true);
            }
        }
    }
}
