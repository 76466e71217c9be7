/*
 * Shows a wild indicator over each wild icon in a request's reels and plays a sound once if any
 * appear. It remembers which of the 30 positions were shown, and Run hides exactly those and
 * clears the marks. It overrides the base wild reel component with a 10-reel layout and its own
 * scene nodes.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot188;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214RandomWildComponent : Slot188WildReelComponent, IRunnerComponent
    {
        private AbstractNode _wildSound;
        private const int PositionsCount = 30;

        protected override int ReelCount => 10;

        public Slot214RandomWildComponent(int wildIconId)
            : base(wildIconId)
        {
        }

        public override void Initialize()
        {
            // One flag per position: 30 positions over 10 reels gives three lines.
            NeedToHide = new bool[PositionsCount];

            var wildHolder = MachineEnvironment.SlotScene.FindById("wild_holder");
            // These nodes are indexed below by position id, from 0 up to 29.
            WildIndicators = Shared.Utils.FindAllByPattern(wildHolder, "icon_{0}");
            _wildSound = MachineEnvironment.SlotScene.FindById<AbstractNode>("wild_sound");
        }

        protected override void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            var icons = current.FindIcons(WildIconId);
            foreach (var icon in icons)
            {
                var positionId = icon.Line * ReelCount + icon.Reel;
                WildIndicators[positionId].PostStateMachineEvent("show");
                NeedToHide[positionId] = true;
            }

            if (!icons.IsNullOrEmpty())
            {
                _wildSound.PostStateMachineEvent("play");
            }
        }

        protected override void HideWildIndicatorsIcons()
        {
            for (var i = 0; i < PositionsCount; i++)
            {
                if (!NeedToHide[i])
                {
                    continue;
                }

                NeedToHide[i] = false;
                WildIndicators[i].PostStateMachineEvent("default");
            }
        }

        public void Run(TelmeRia.Core.Awaiter<bool> awaiter)
        {
            HideWildIndicatorsIcons();
        }
    }
}
