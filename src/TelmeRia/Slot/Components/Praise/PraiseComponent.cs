/*
 * Plays a praise animation on request. Load keeps the game scene and Initialize creates the
 * animation and adds it to that scene, so Load must run first. Each ShowPraiseEvent plays the
 * animation and releases the event only once playback ends. Dispose removes the animation from the
 * scene.
 */
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Components.Praise
{
    public class PraiseComponent : ListenerSlotComponent, IListener<PraiseEvents.ShowPraiseEvent>
    {
        private GameComponent _gameScene;

        protected PraiseAnimation Animation;

        public override void Load(SlotCommon.LoadContext context)
        {
            base.Load(context);

            _gameScene = context.GameScene;
        }

        public override void Initialize()
        {
            base.Initialize();

            CreateAnimation();
        }

        protected virtual void CreateAnimation()
        {
            Animation = MachineEnvironment.SlotUiControlFactory
                .CreateAndInitialize<PraiseAnimation>();
            _gameScene.AddChild(Animation);
        }

        public async void Handle(PraiseEvents.ShowPraiseEvent message)
        {
            await Animation.PlayAsync();
            message.Release();
        }

        public override void Dispose()
        {
            Animation?.RemoveFromParentAndDispose();
            base.Dispose();
        }
    }
}
