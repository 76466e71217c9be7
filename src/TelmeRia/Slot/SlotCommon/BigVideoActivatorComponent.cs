using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Plays a big video over a super stack (a block of wild icons, at least a square of the line count,
    /// as Slot114's detector) in the big_video_holder of the slot scene before a spin's line animation,
    /// as BigVideoActionPlanBuilder does for the action plan builders: the video (with the icon's sound
    /// unless told not to) and the wilds outside the block looping, for the video's length, then stopped.
    /// </summary>
    internal class BigVideoActivatorComponent : SlotComponent
    {
        private const string BIG_VIDEO_HOLDER = "big_video_holder";
        private const string ADDITIONAL_ICON_ANIMATION = "repeated";

        private readonly bool _playSound;
        private LoadContext _context;
        private BigVideoActivator _activator;
        private BaseStackDetector _stackDetector;

        public BigVideoActivatorComponent(bool playSound = true)
        {
            _playSound = playSound;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _context = context;
        }

        public override void Initialize()
        {
            base.Initialize();
            _activator = GetBigVideoActivator(_context, _context.Scene.FindById<GameComponent>(BIG_VIDEO_HOLDER));
            IGraphicsSlotParams slotParams = MachineEnvironment.SlotParams;
            _stackDetector = GetStackDetector(new Size(slotParams.LineCount, slotParams.LineCount), new Size(slotParams.ReelCount, slotParams.LineCount));
        }

        public override void Deinitialize()
        {
            _activator?.Deinitialize();
            base.Deinitialize();
        }

        protected virtual BigVideoActivator GetBigVideoActivator(LoadContext context, GameComponent bigVideoHolder)
        {
            return new BigVideoActivator(MachineEnvironment.ReelEngine, context, bigVideoHolder);
        }

        protected virtual ViewReelsSuperStackDetector GetStackDetector(Size minStackSize, Size reelAreaSize)
        {
            return new ViewReelsSuperStackDetector(minStackSize, reelAreaSize, MachineEnvironment.SlotParams.WildIcons.Select(i => i.IconIndex).ToList());
        }

        /// <summary>
        /// The line animation, after the big video when the response shows a super stack; the sound given
        /// to stop (the start-spin sound of a regular or scatter spin) is stopped before the video.
        /// </summary>
        public AbstractIntervalAction WithBigVideo(SpinResponse response, AbstractIntervalAction lineAnimation, ISoundPlayerWrapper soundToStop = null)
        {
            SuperStackDescription superStack = _stackDetector.GetSuperStack(response);
            if (!superStack.IsValid)
            {
                return lineAnimation;
            }

            var actions = new List<AbstractIntervalAction>();
            if (soundToStop != null)
            {
                actions.Add(ActionPlans.Sounds.Stop(soundToStop));
            }

            actions.Add(GetSuperStackAction(superStack));
            actions.Add(lineAnimation);
            return new SequenceInterval(actions);
        }

        /// <summary>
        /// The animation number is Width * 10 + Height, which BigVideoActivator turns into the video's path.
        /// </summary>
        private AbstractIntervalAction GetSuperStackAction(SuperStackDescription superStack)
        {
            int x = superStack.Position.X;
            int y = superStack.Position.Y;
            int animationNum = superStack.Size.Width * 10 + superStack.Size.Height;
            var playActions = new List<AbstractIntervalAction>();
            var stopActions = new List<AbstractIntervalAction>();

            foreach (IconInfo additionalIcon in superStack.AdditionalIcons)
            {
                playActions.Add(ActionPlans.Line.StartAnimationOnIcon(MachineEnvironment.ReelEngine, additionalIcon.ReelId, additionalIcon.RowId, ADDITIONAL_ICON_ANIMATION));
                stopActions.Add(ActionPlans.Line.StopAnimationOnIcon(MachineEnvironment.ReelEngine, additionalIcon.ReelId, additionalIcon.RowId, ADDITIONAL_ICON_ANIMATION));
            }

            if (_playSound)
            {
                playActions.Add(ActionPlans.Sounds.Play(MachineEnvironment.IconModel.GetIconSound(superStack.IconId)));
                stopActions.Add(ActionPlans.Sounds.Stop(MachineEnvironment.IconModel.GetIconSound(superStack.IconId)));
            }

            return new SequenceInterval(
                new ParallelInterval(playActions).OnBeginning(() => _activator.Start(x, y, superStack.IconId, animationNum)),
                ActionPlans.Delay(_activator.AnimationDuration(x, y, superStack.IconId, animationNum)),
                new ParallelInterval(stopActions).OnBeginning(() => _activator.Stop(x, y, superStack.IconId, animationNum)));
        }
    }
}
