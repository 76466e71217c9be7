using Autofac;
using Slots.Common.BlockingAction;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.SuperWin;

namespace TelmeRia.Shared.Popups.MegaWin.StateMachine
{
    /// <summary>
    /// The extra win popups of a machine on the game state machine: each celebration state shows
    /// its popup (BigWin the big win, MegaWin the mega win, SuperWin the super win), and the free
    /// double XP and rate-us popups follow the spin's stop.
    /// </summary>
    public class StateMachineExtraWinPopupModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterGeneric(typeof(ShowExtraWinPopupController<>));
            builder.RegisterType<ExtraWinController>().As<IExtraWinController>().InstancePerLifetimeScope();

            RegisterPopupComponent<BigWinPopup>(builder, "BigWin", BlockingActionCommandType.BigWin);
            RegisterPopupComponent<MegaWinPopup>(builder, "MegaWin", BlockingActionCommandType.MegaWin);
            RegisterPopupComponent<SuperWinPopup>(builder, "SuperWin", BlockingActionCommandType.SuperWin);

            builder.RegisterType<StateMachineFreeDoubleXpComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StateMachineRateUsComponent>().InstancePerLifetimeScope();
        }

        private static void RegisterPopupComponent<TPopup>(ContainerBuilder builder, string stateName,
            BlockingActionCommandType commandType) where TPopup : ZALVETIA.Common.UI.UserInterface.Popups.PopupV3Layout<Monosyne.Unit>
        {
            builder.RegisterType<StateMachineShowExtraWinPopupComponent<TPopup>>()
                .WithParameter(TypedParameter.From(stateName))
                .WithParameter(TypedParameter.From(commandType))
                .InstancePerLifetimeScope();
        }
    }
}
