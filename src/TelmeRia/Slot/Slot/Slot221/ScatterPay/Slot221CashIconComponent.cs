using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Slot.Components;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    /// <summary>
    /// Registers the cash icons of the config, each with its inactive duplicate (the icon id plus
    /// InactiveCashIconIdDuplicateInterval, shown while the feature bet is off) at the same paytable
    /// price; after a spin that lands active cash icons it plays their pay animation (the free-spin
    /// one during free spins) before the runner goes on.
    /// </summary>
    public class Slot221CashIconComponent : CashIconsComponent<ICashIconsController<Slot221CashIconItem>>, IRunnerComponent
    {
        private readonly ISlot221CashIconConfig _config;
        private readonly ISlot221CashIconAnimationController _regularAnimationController;
        private readonly ISlot221CashIconAnimationController _freeSpinAnimationController;

        public Slot221CashIconComponent(ICashIconsController<Slot221CashIconItem> cashIconsController, ISlot221CashIconConfig config,
            ISlot221CashIconAnimationController regularAnimationController, ISlot221CashIconAnimationController freeSpinAnimationController)
            : base(cashIconsController, config.CashIconIds)
        {
            _config = config;
            _regularAnimationController = regularAnimationController;
            _freeSpinAnimationController = freeSpinAnimationController;
        }

        protected override void InitializeCashIcon(int iconId, int iconIndex)
        {
            var price = GetIconPrice(iconId);
            CashIconsController.RegisterIcon(MachineEnvironment.IconModel, iconId, price);
            CashIconsController.RegisterIcon(MachineEnvironment.IconModel, iconId + _config.InactiveCashIconIdDuplicateInterval, price);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            var models = GetAnimationModels();
            if (models.Count == 0)
            {
                return;
            }

            awaiter.AddRef();
            var controller = MachineEnvironment.SlotState.IsFreespins ? _freeSpinAnimationController : _regularAnimationController;
            await MachineEnvironment.Game.FramePulse.StartActionAsync(controller.CreateAnimation(models));
            awaiter.Release();
        }

        /// <summary>
        /// One model per active cash icon id the reels show: its cells and the cash each pays.
        /// </summary>
        private IList<Slot221CashIconAnimationModel> GetAnimationModels()
        {
            var models = new List<Slot221CashIconAnimationModel>();
            foreach (var item in CashIconsController.Icons.Where(i => CashIconIds.Contains(i.IconId)))
            {
                var icons = CurrentResponse.FindIcons(item.IconId);
                if (icons.Count > 0)
                {
                    models.Add(new Slot221CashIconAnimationModel(icons, item.TotalWin, icons.Count));
                }
            }
            return models;
        }
    }
}
