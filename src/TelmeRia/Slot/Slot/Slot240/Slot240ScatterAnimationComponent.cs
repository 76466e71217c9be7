/*
 * Extends the base scatter animation component for this slot. Initialize loads the anticipation
 * sound and the upper area node. The scatter line animation runs the base animation alongside
 * posting "freespins" to that area, but only when the previous response had no free spins.
 * Otherwise it returns a zero-length empty action.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot163.Animations;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot240
{
    internal class Slot240ScatterAnimationComponent : Slot163ScatterAnimationComponent
    {
        private AbstractNode _animArea;

        public Slot240ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
            : base(landingAnimators)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // Overwrites the inherited anticipation sound after base initialization has run.
            _anticipationSound = SoundPlayerWrapperBuilder.ToSoundWrapper(MachineEnvironment.SoundsScene.FindById<GameComponent>("anticipationStart"));
            _animArea = MachineEnvironment.SlotScene.FindById<AbstractNode>("upper_area_anim");
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {

            // With no previous response the comparison is null against 0, which is false, so the
            // empty action is returned.
            if (PreviousResponse?.FreeSpins.Count == 0)
            {
                return new ParallelInterval(base.BuildScatterLineAnimation(response),
                    new FuncIntervalAction(() => { _animArea.PostStateMachineEvent("freespins"); }));
            }

            return new EmptyIntervalAction(0);
        }
    }
}
