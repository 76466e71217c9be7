/*
 * Switches a background sound node between on and off by sending events to its state machine,
 * after finding that node by id when components are initialized.
 */
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Tweens;
using Monosyne.Tweens.Interpolation.Impl;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [DynamicSceneResource(path: "TreasureHunt/Boards/SoundBg{1}.object")]
    public class BgSoundUiControl : UiControl
    {
        public static class States
        {
            public const string On = "on";
            public const string Off = "off";
        }
        
        protected ControlNode _soundBg;
        
        public BgSoundUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        /// <summary>
        /// Sends "on", the same value as States.On, and returns without waiting; like SoundBg_Off
        /// it needs InitializeComponents to have set _soundBg first.
        /// </summary>
        public void SoundBg_On()
        {
            _soundBg.StateMachine.SendEvent("on");
        }
        
        public void SoundBg_Off()
        {
            _soundBg.StateMachine.SendEvent("off");
        }
        
        protected override void InitializeComponents()
        {
            // The lookup comes before the base call, so the field is already set when base
            // initialization continues.
            _soundBg = _sceneObject.FindById<ControlNode>("soundBg");

            base.InitializeComponents();
        }
    }
}
