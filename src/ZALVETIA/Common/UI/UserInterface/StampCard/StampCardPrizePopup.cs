/*
 * Drives a prize popup whose scene holds a board with a close button and a value text, plus a
 * separate sound panel. InitializeComponents resolves the nodes parent-first. SetValue writes the
 * prize amount into the text, and the paired methods send named events to each node's state
 * machine. Close plays the board's hide transition and waits for it before handing over to the
 * base close.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.StampCard
{
    [SceneResource("StampCard/StampCardPrizePopup/stampCardScreen.object", SceneAspect.Generic)]
    public class StampCardPrizePopup : PopupV3Layout<Unit>
    {
        protected ControlNode _boardContent;
        protected ControlNode _soundContent;
        protected ContainerNode _content;
        protected ContainerNode _sound;
        protected RenderStatesNode _value;
        protected ButtonNode _closeBtn;
        protected MultilineBitmapTextNode _txt;

        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
            public const string On = "on";
            public const string Off = "off";
        }

        public StampCardPrizePopup(ContainerNode node) : base(node)
        {
        }

        public void SetValue(long value)
        {
            // Formats the amount through the ToCommaSeparatedString extension before display. The
            // text node is set only after InitializeComponents has resolved it.
            _txt.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public override async void Close()
        {
            // Awaiting the posted hide event lets the board's hide state finish before the base
            // class closes the popup, so the exit transition stays visible.
            await HideAsync();
            base.Close();
        }

        public Task HideAsync() =>
            _boardContent.PostStateMachineEventAsync(States.Hide, default(CancellationToken));

        public void BoardContent_Show() =>
            _boardContent.StateMachine.SendEvent(States.Show);

        public void BoardContent_Hide() =>
            _boardContent.StateMachine.SendEvent(States.Hide);

        public void CloseBtn_Up() =>
            _closeBtn.StateMachine.SendEvent(States.Up);

        public void SoundContent_On() =>
            _soundContent.StateMachine.SendEvent(States.On);

        public void SoundContent_Off() =>
            _soundContent.StateMachine.SendEvent(States.Off);

        protected override void InitializeComponents()
        {
            // Each lookup searches under a node found earlier, so the order is required: board and
            // sound roots first, then content, value and finally the text.
            _boardContent = _sceneObject.FindById<ControlNode>("boardContent");
            _soundContent = _sceneObject.FindById<ControlNode>("soundContent");
            _content = _boardContent.FindById<ContainerNode>("content");
            _sound = _soundContent.FindById<ContainerNode>("sound");
            _value = _content.FindById<RenderStatesNode>("value");
            _closeBtn = _content.FindById<ButtonNode>("CloseBtn");
            _txt = _value.FindById<MultilineBitmapTextNode>("txt");

            base.InitializeComponents();
        }
    }
}
