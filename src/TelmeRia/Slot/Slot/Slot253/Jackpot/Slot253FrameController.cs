/*
 * Shows jackpot frames on the slot scene. PrepareFramesAsync finds the "frame_holder" node and
 * builds the frame control under it. Show and Hide then post state-machine events to that control.
 * Until preparation finishes, Show and Hide do nothing to the frames. Hide also clears the
 * holder's children, but _frames keeps its reference.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253FrameController : IFrameController
    {
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly SlotUiControlFactory _factory;

        private Slot253FrameUiControl _frames;
        private ControlNode _frameHolder;
        public Slot253FrameController(ISlotSceneProvider slotSceneProvider, 
                                      SlotUiControlFactory factory)
        {
            _slotSceneProvider = slotSceneProvider;
            _factory = factory;
        }

        public async Task PrepareFramesAsync()
        {
            _frameHolder = _slotSceneProvider.SlotScene.FindById<ControlNode>("frame_holder");
            // Must complete before Show has any effect, because _frames stays null until this
            // await returns.
            _frames = await _factory.CreateAndInitializeAsync<Slot253FrameUiControl>(_frameHolder);
        }


        public void Show(int frameId)
        {
            // Null-conditional, so a call made before PrepareFramesAsync finishes is silently
            // ignored.
            _frames?.Show(frameId);
        }

        public void Hide()
        {
            _frames?.Hide();
            // Runs after the "default" event. It empties the holder without resetting _frames.
            _frameHolder?.RemoveAllChildren();
        }
    }
    [SlotResource("slot/frames/scene.object")]
    internal class Slot253FrameUiControl : UiControl
    {
        private ControlNode _root;
        public Slot253FrameUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The cast throws InvalidCastException if the loaded scene object is not a
            // ControlNode.
            _root = (ControlNode)_sceneObject;
        }

        public void Show(int frameId)
        {
            // Event name is built from the id; for example, frameId 2 posts "frame_2".
            _root.PostStateMachineEvent($"frame_{frameId}");
        }

        public void Hide()
        {
            _root.PostStateMachineEvent("default");
        }
    }

   
}
