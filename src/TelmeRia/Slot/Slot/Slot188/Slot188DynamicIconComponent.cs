/*
 * Finds the dynamic icon in each response as the MakeRequest state is entered. It writes the
 * icon's value into every registered text node and then announces the icon as a Slot188
 * DynamicIconReceived event. The icon id to register comes from the slot variable config at
 * Initialize, so Initialize must run before any response is handled.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot188.Bingo;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot188;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot188
{
    internal class Slot188DynamicIconComponent : SlotComponent
    {
        private Slot188DynamicIconValueProvider _dynamicIconValueProvider;
        
        public override void Initialize()
        {
            base.Initialize();
            
            _dynamicIconValueProvider = new Slot188DynamicIconValueProvider();
            // The normal and alternate views of the configured dynamic icon are registered
            // together with the fly object in the scene.
            _dynamicIconValueProvider.RegisterIcon(MachineEnvironment.IconModel, GameSystemsProvider.Instance.SlotConfigProvider.GetConfig<ISlotVariableConfig>().DynamicIconId, MachineEnvironment.SlotScene);
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
            }
            
            base.Unsubscribe();
        }

        private void MakeRequestOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            var dynamicIcon = current.GetDynamicIcon();
            // A response without a dynamic icon updates no text and sends no event.
            if (dynamicIcon is not null)
            {
                DynamicIconReceived(dynamicIcon);
            }
        }

        private void DynamicIconReceived(DynamicIcon icon)
        {
            // The text is updated before the event is sent, so listeners such as the bingo
            // component receive an icon whose value is already on screen.
            UpdateIconText(icon.value);
            
            MachineEnvironment.EventAggregator.SendMessage(new Slot188Events.DynamicIconReceived(icon));
        }
        
        /// <summary>
        /// This method is public, so other code can change the shown value without sending an
        /// event.
        /// </summary>
        public void UpdateIconText(int value)
        {
            _dynamicIconValueProvider.UpdateText(value);
        }
    }
}
