/*
 * Extends the shared wild reel component with a 10-reel layout, a reel sound node and feature
 * tracking, where the Start and End messages switch IsFeatureActive on and off. After the base
 * handles a request, the sound shows if any position is marked to hide. Before the base hides the
 * indicators, the sound hides if any mark is still set.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot188;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214WildReelComponent : Slot188WildReelComponent, IListener<Start>, IListener<End>
    {
        private AbstractNode _reelSounds;
        protected override int ReelCount => 10;

        public Slot214WildReelComponent(int wildIconId)
            : base(wildIconId)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            
            _reelSounds = MachineEnvironment.SlotScene.FindById<AbstractNode>("tall_sound");
        }

        public void Handle(Start message)
        {
            IsFeatureActive = true;
        }

        public void Handle(End message)
        {
            IsFeatureActive = false;
        }
        
        protected override void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            base.OnMakeRequest(current, previous);

            // Runs after the base call, so it sees any marks set for this request.
            if (NeedToHide.Any(x => x))
            {
                _reelSounds.PostStateMachineEvent("show");
            }
        }
        
        protected override void HideWildIndicatorsIcons()
        {
            if (NeedToHide.Any(x => x))
            {
                _reelSounds.PostStateMachineEvent("hide");
            }

            base.HideWildIndicatorsIcons();
        }
    }
}
