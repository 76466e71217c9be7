/*
 * Routes the re-spin lifecycle calls for ReSpinsMode2 either to the five-icons re-spin controller
 * or to the regular Pearls re-spin controller. Two named conditions from the condition provider
 * decide which one. Begin, recovery and pre-process choose by the "active" condition, while
 * process, retrigger and end choose by the "end" condition. Each condition is checked again on
 * every call, so the same instance can take different paths during one round.
 */
namespace TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.FiveIconsRespin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using global::Slots.Common.Helpers;

    using TelmeRia.Core.Conditions;
    using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

    internal class Slot280PFTD5IconsReSpinsConditionalController : ISlot280ReSpinsSlotController
    {
        private readonly Slot280PFTDReSpinsController _reSpinsController;
        private readonly Slot280PFTD5IconsReSpinsController _5IconsReSpinsController;

        private readonly ICondition _5IconsRespinActiveCondition;
        private readonly ICondition _5IconsRespinEndCondition;

        /// <summary>
        /// GetRespinModes yields only ReSpinsMode2, so that is the only mode supported.
        /// </summary>
        public bool IsModeSupported(Slot280GameMode mode)
        {
            return this.GetRespinModes().Contains(mode);
        }

        public Slot280PFTD5IconsReSpinsConditionalController(Slot280PFTDReSpinsController reSpinsController,
            Slot280PFTD5IconsReSpinsController FiveIconsReSpinsController,
            IConditionProvider conditionProvider)
        {
            _reSpinsController = reSpinsController;
            _5IconsReSpinsController = FiveIconsReSpinsController;

            // Both conditions are looked up by name once, here. IsSatisfied is called on them each
            // time a lifecycle method runs.
            _5IconsRespinActiveCondition = conditionProvider.GetCondition<ICondition>("Is5IconsRespinFeatureActive");
            _5IconsRespinEndCondition = conditionProvider.GetCondition<ICondition>("Is5IconsRespinFeatureEnd");
        }

        private IEnumerable<Slot280GameMode> GetRespinModes()
        {
            yield return Slot280GameMode.ReSpinsMode2;
        }

        #region IReSpinsSlotController implementation

        public Task BeginAsync(CancellationToken token)
        {
            return this.IfActiveAsync(() => _5IconsReSpinsController.BeginAsync(token),
                () => _reSpinsController.BeginAsync(token));
        }

        public Task RecoveryAsync(CancellationToken token)
        {
            return this.IfActiveAsync(() => _5IconsReSpinsController.RecoveryAsync(token),
                () => _reSpinsController.RecoveryAsync(token));
        }

        public Task PreProcessAsync(CancellationToken token)
        {
            return this.IfActiveAsync(() => _5IconsReSpinsController.PreProcessAsync(token),
                () => _reSpinsController.PreProcessAsync(token));
        }

        public Task ProcessAsync(CancellationToken token)
        {
            return this.IfEndAsync(() => _5IconsReSpinsController.ProcessAsync(token),
                () => _reSpinsController.ProcessAsync(token));
        }

        /// <summary>
        /// When the end condition holds, retrigger starts the regular re-spins with BeginAsync
        /// instead of retriggering them. Otherwise it runs the regular RetriggerAsync. The
        /// five-icons controller is never called on retrigger.
        /// </summary>
        public Task RetriggerAsync(CancellationToken token)
        {
            return this.IfEndAsync(() => _reSpinsController.BeginAsync(token),
                () => _reSpinsController.RetriggerAsync(token));
        }

        public Task EndAsync(CancellationToken token)
        {
            return this.IfEndAsync(() => _5IconsReSpinsController.EndAsync(token),
                () => _reSpinsController.EndAsync(token));
        }

        #endregion

        /// <summary>
        /// Calls task1 when the active condition is satisfied and task2 otherwise. Only the chosen
        /// delegate is invoked, so the other controller's method is never started. For example,
        /// BeginAsync with the condition unsatisfied runs only the regular BeginAsync.
        /// </summary>
        private Task IfActiveAsync(Func<Task> task1, Func<Task> task2)
        {
            if (!_5IconsRespinActiveCondition.IsSatisfied())
            {
                return task2();
            }

            return task1();
        }

        /// <summary>
        /// Works like IfActiveAsync, but is keyed on the end condition. It is used by process,
        /// retrigger and end.
        /// </summary>
        private Task IfEndAsync(Func<Task> task1, Func<Task> task2)
        {
            if (!_5IconsRespinEndCondition.IsSatisfied())
            {
                return task2();
            }

            return task1();
        }
    }
}
