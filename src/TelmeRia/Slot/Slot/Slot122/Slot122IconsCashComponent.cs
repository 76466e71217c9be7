/*
 * Shows jackpot values, based on the bet, on the cash icons. Initialize wraps each listed cash
 * icon in a JekyllsJackpotIconsValueProvider, taking the icon from the first model that has both a
 * static and an animated version. It then subscribes to InitGame and MakeRequest, so each provider
 * receives the current bet times a multiplier. The multiplier depends on the icon's position in
 * four Slot122Helper lists. ProcessEnvironment must run first, because Initialize reads the icon
 * models it stores.
 */
namespace TelmeRia.Slot.Slot.Slot122
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Core.ReelNetAPI;
    using Monosyne.Components;
    using ReelsEngine;
    using Shared.Slot.MultiEngine;
    using EnvironmentComponents;
    using MultiEngine;
    using Core.BaseGame;
    using SlotCommon.Slot122;
    using Slot77;

    internal class Slot122IconsCashComponent : EnvironmentComponent
    {
        private readonly List<int> _cashIcons;

        private MultiEngineSlotParams _multiSlotParams;
        private ReadOnlyCollection<IIconModel> _iconModels;
        /// <summary>
        /// Holds one provider per cash icon index; an icon missing from every model has no provider
        /// and is never updated.
        /// </summary>
        private Dictionary<int, JekyllsJackpotIconsValueProvider> _icons;

        /// <summary>
        /// Multipliers by list position: the first listed icon in any of the four lists gets 1, the
        /// second 2, the third 5 and the fourth 10.
        /// </summary>
        private readonly int[] multipliers = new[] { 1, 2, 5, 10 };

        public Slot122IconsCashComponent(List<int> cashIcons)
        {
            _cashIcons = cashIcons;
        }

        public override void ProcessEnvironment()
        {
            var machineEnvironment = MachineEnvironment as MultiEngineMachineEnvironment;
            _iconModels = machineEnvironment.MultiIconModels;
            _multiSlotParams = machineEnvironment.MultiSlotParams;
        }

        public override void Initialize()
        {
            _icons = new Dictionary<int, JekyllsJackpotIconsValueProvider>();

            for (int i = 0; i < _iconModels.Count; i++)
            {
                for (int j = 0; j < _cashIcons.Count; j++)
                {
                    var icon = _iconModels[i].Icon(_cashIcons[j], animated: false);
                    var iconAnimated = _iconModels[i].Icon(_cashIcons[j], animated: true);
                    // The key check keeps the first model's icons when several models contain the
                    // same cash icon.
                    if (icon != null && iconAnimated != null && !_icons.ContainsKey(_cashIcons[j]))
                    {
                        _icons.Add(_cashIcons[j], new JekyllsJackpotIconsValueProvider(icon, iconAnimated));
                    }
                }
            }

            // The handlers are attached here, in Initialize, and Unsubscribe removes both.
            GameStateMachine.MakeRequest.ParamedExited += MakeRequestOnParamedExited;
            GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntered;
        }

        private int GetMultiplier(int icon)
        {
            var multiplierIndex = 0;
            // The lists are checked in order: left progressive, left empty, right progressive,
            // right empty, and the first list that holds the icon decides. Example: an icon at
            // index 2 of RightSlotProgressiveIcons, and in no earlier list, gets 5. An icon in
            // none of the lists gets 1.
            multiplierIndex = Slot122Helper.LeftSlotProgressiveIcons.IndexOf(icon);

            if (multiplierIndex != -1)
            {
                return multipliers[multiplierIndex];
            }
            
            multiplierIndex = Slot122Helper.LeftSlotProgressiveEmptyIcons.IndexOf(icon);

            if (multiplierIndex != -1)
            {
                return multipliers[multiplierIndex];
            }

            multiplierIndex = Slot122Helper.RightSlotProgressiveIcons.IndexOf(icon);

            if (multiplierIndex != -1)
            {
                return multipliers[multiplierIndex];
            }

            multiplierIndex = Slot122Helper.RightSlotProgressiveEmptyIcons.IndexOf(icon);

            if (multiplierIndex != -1)
            {
                return multipliers[multiplierIndex];
            }

            return multipliers[0];
        }

        /// <summary>
        /// Обновление иконок после InitGame - для того,
        /// чтобы показать значения джекпотов.
        /// </summary>
        private void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            foreach (var icon in _icons)
            {
                // Example: a bet of 20 with multiplier 5 gives a value of 100. Both handlers use
                // the same formula, so the values follow the bet from game start and after every
                // request.
                icon.Value.SetValue(current.Bet.Value * GetMultiplier(icon.Key));
            }
        }

        /// <summary>
        /// Обновление иконок после запроса - для того, чтобы показать
        /// значения джекпотов для текущей ставки.
        /// </summary>
        private void MakeRequestOnParamedExited(SpinResponse current, SpinResponse previous)
        {
            foreach (var icon in _icons)
            {
                icon.Value.SetValue(current.Bet.Value * GetMultiplier(icon.Key));
            }
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedExited -= MakeRequestOnParamedExited;
                GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntered;
            }

            base.Unsubscribe();
        }
    }
}
