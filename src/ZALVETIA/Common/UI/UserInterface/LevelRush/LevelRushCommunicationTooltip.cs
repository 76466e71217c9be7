/*
 * Wraps a scene object loaded from the tooltip resource and shows how many levels remain and a
 * jackpot amount. InitializeComponents resolves the nested nodes by id before the base
 * initialization runs. The setters and state methods rely on those fields, so they work only after
 * that step. Visual changes are made by sending event names from States to the state machines of
 * the toolTip and contentTooltip nodes.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.LevelRush
{
    [SceneResource("LevelRush/XpBar/communicationTooltip.object", SceneAspect.Default)]
    public class LevelRushCommunicationTooltip : UiControl
    {
        public ControlNode Node => _toolTip;

        protected ControlNode _toolTip;
        protected ControlNode _contentTooltip;
        protected MultilineBitmapTextNode _levelText;
        protected BitmapTextNode _coinText;

        public LevelRushCommunicationTooltip(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Picks the singular or plural content state before writing the number. For example, 2
        /// sends "levels", while 1, 0 or a negative value sends "level".
        /// </summary>
        public void SetLevelsLeft(int levelsLeft)
        {
            if (levelsLeft > 1)
            {
                ContentTooltip_Levels();
            }
            else
            {
                ContentTooltip_Level();
            }

            
            _levelText.TextRenderer.Text = levelsLeft.ToString();
        }
        
        public void SetJackpot(long jackpot)
        {
            // The jackpot is written as text on the coin node, formatted by the
            // ToCommaSeparatedString extension.
            _coinText.TextRenderer.Text = jackpot.ToCommaSeparatedString();
        }

        public void ToolTip_Default() => _toolTip.StateMachine.SendEvent(States.Default);

        public void ToolTip_Show() => _toolTip.StateMachine.SendEvent(States.Show);

        public void ToolTip_Hide() => _toolTip.StateMachine.SendEvent(States.Hide);

        public void ContentTooltip_Level() => _contentTooltip.StateMachine.SendEvent(States.Level);

        public void ContentTooltip_Levels() => _contentTooltip.StateMachine.SendEvent(States.Levels);

        /// <summary>
        /// Lookups are scoped. contentTooltip is searched under toolTip, and levelText and coinText
        /// are searched under contentTooltip, so the scene hierarchy has to nest them that way.
        /// </summary>
        protected override void InitializeComponents()
        {
            _toolTip = _sceneObject.FindById<ControlNode>("toolTip");
            _contentTooltip = _toolTip.FindById<ControlNode>("contentTooltip");
            _levelText = _contentTooltip.FindById<MultilineBitmapTextNode>("levelText");
            _coinText = _contentTooltip.FindById<BitmapTextNode>("coinText");

            base.InitializeComponents();
        }

        /// <summary>
        /// Event names passed unchanged to SendEvent. Default, Show and Hide go to the toolTip
        /// node, and Level and Levels go to the contentTooltip node.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Level = "level";
            public const string Levels = "levels";

        }
    }
}
