using System.Collections.Generic;
using Monosyne.Scene.V3;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot188
{
    /// <summary>
    /// The wild reels of slot 188 (and of 214 and 235, which build on Slot188WildReelComponent): while the
    /// feature is active, each reel that the requested spin fills with the wild icon shows its wild indicator
    /// (the "wild_holder" node's "icon_{reel}"); HideWildIndicatorsIcons puts back to default the indicators
    /// that were shown.
    /// </summary>
    internal class WildReelComponent : ListenerSlotComponent
    {
        private const string IndicatorsHolderName = "wild_holder";
        private const string IndicatorNamePattern = "icon_{0}";

        protected int WildIconId { get; }

        protected virtual int ReelCount => 5;

        protected bool IsFeatureActive { get; set; }

        /// <summary>
        /// One flag per indicator: shown on this spin, so to be hidden.
        /// </summary>
        protected bool[] NeedToHide { get; set; }

        protected List<AbstractNode> WildIndicators { get; set; }

        public WildReelComponent(int wildIconId)
        {
            WildIconId = wildIconId;
        }

        public override void Initialize()
        {
            base.Initialize();
            NeedToHide = new bool[ReelCount];
            WildIndicators = Shared.Utils.FindAllByPattern(MachineEnvironment.SlotScene.FindById(IndicatorsHolderName), IndicatorNamePattern);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }

            base.Unsubscribe();
        }

        protected virtual void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (!IsFeatureActive)
            {
                return;
            }

            for (var reel = 0; reel < ReelCount && reel < current.ViewReels.Count; reel++)
            {
                if (!current.ViewReels.IsReelFullOf(reel, WildIconId))
                {
                    continue;
                }

                WildIndicators[reel].PostStateMachineEvent("show");
                NeedToHide[reel] = true;
            }
        }

        protected virtual void HideWildIndicatorsIcons()
        {
            for (var i = 0; i < NeedToHide.Length; i++)
            {
                if (!NeedToHide[i])
                {
                    continue;
                }

                NeedToHide[i] = false;
                WildIndicators[i].PostStateMachineEvent("default");
            }
        }
    }
}
