/*
 * Plays a separate small win sound when a lock-it-link stack item covers a single cell, and
 * otherwise defers to the base decorator's win sound. The sound node's name is stored at
 * construction, but the node is looked up in the sounds scene only in Initialize, so GetWinSound
 * relies on Initialize having run first.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Monosyne;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.LockItLink.Config;
using TelmeRia.Slot.Components.CommonInterfaces;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190AnimationStateControllerDecoratorComponent : RectAnimationStateControllerDecoratorComponent
    {
        private readonly string _winSoundSmallName;
        private AbstractNode _winSoundSmall;

        public Slot190AnimationStateControllerDecoratorComponent(
            RectBoundleResourceManager resourceManager, 
            IRectStackItemAnimationControllerFactory controllerFactory, 
            IStateController<RectLockItLinkStackItem> stateController, 
            IEqualityComparer<RectLockItLinkStackItem> comparer, 
            IReelsEffect winEffect, 
            IRectLockItLinkConfig config,
            string winSoundSmallName = "lockitlink_win_small") 
            : base(
            resourceManager, 
            controllerFactory, 
            stateController, comparer, 
            winEffect, 
            config)
        {
            _winSoundSmallName = winSoundSmallName;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Resolved once here, and GetWinSound reuses this node for every single-cell win.
            _winSoundSmall = MachineEnvironment.SoundsScene.FindById<AbstractNode>(_winSoundSmallName);
        }

        protected override AbstractIntervalAction GetWinSound(IRectStackItemAnimationController controller)
        {
            // Stack bounds are measured in cells, so only a stack one column wide and one row high
            // gets the small sound. A 2x1 or 3x3 stack falls through to the base sound.
            var size = controller.Stack.Bounds.Size();
            if (size.Height == 1 && size.Width == 1)
            {
                return new Actions.Sounds.PlaySoundAction(ReelsEngine.V2ToV3Migration.SoundPlayerWrapperBuilder.ToSoundWrapper(_winSoundSmall));
            }

            return base.GetWinSound(controller);
        }
    }
}
