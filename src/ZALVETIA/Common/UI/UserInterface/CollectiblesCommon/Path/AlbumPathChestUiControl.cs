/*
 * Wraps one chest on the album path as a reward point that a caller drives only through named
 * state-machine events and two number displays. InitializeComponents finds three state-machine
 * nodes in the chest scene and two text nodes nested inside them, and each public method sends one
 * event to one of those nodes. Steps and Multiplier write straight into the text renderers, so
 * they can only be set after InitializeComponents has run, while the fields are no longer null.
 * Coins is only stored here and is not shown by any node.
 */
using System;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path
{
    [NotUniquePerMoment(14)]
    [DynamicSceneResource("{CalroVio}/Path/chest.object")]
    public class AlbumPathChestUiControl : UiControl, IAlbumPathPointReward
    {
        /// <summary>
        /// Event names sent to the chest, tooltip and badge state machines; each string has to
        /// match an event defined in the loaded scene object.
        /// </summary>
        public static class States
        {
            public const String Active = "active";

            public const String Done = "done";

            public const String Init = "init";

            public const String Show = "show";

            public const String Hide = "hide";
            
            public const String Off = "off";

            public const String On = "on";
        }

        protected ControlNode _chestStates;

        protected ControlNode _chestsTooltip;

        protected ControlNode _multiplierBadge;

        protected MultilineBitmapTextNode _stepsValue;

        protected BitmapTextNode _multiplier;
        
        
        /// <summary>
        /// Hands out the control itself as its scene node, which is how users of
        /// IAlbumPathPointReward reach the node.
        /// </summary>
        public AbstractNode Scene => this;
        
        /// <summary>
        /// Write-only; the number goes to the text inside the tooltip, not to the badge.
        /// </summary>
        public Int32 Steps { set => _stepsValue.TextRenderer.Number = value; }
        
        public Int64 Coins { get; set; }
        
        /// <summary>
        /// Write-only; sets the badge text, while whether the badge is visible is switched
        /// separately through ShowMultiplierBadge and HideMultiplierBadge.
        /// </summary>
        public Int32 Multiplier { set => _multiplier.TextRenderer.Number = value; }

        public AlbumPathChestUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void ShowMultiplierBadge()
        {
            MultiplierBadge_On();
        }
        
        public void HideMultiplierBadge()
        {
            MultiplierBadge_Off();
        }

        /// <summary>
        /// Marks the point's reward as taken by moving the chest to its done state;
        /// ChestStates_Active is the only other chest event shown.
        /// </summary>
        public void PointRewardAsReceived()
        {
            ChestStates_Done();
        }

        public void ShowTooltip()
        {
            ChestsTooltip_Show();
        }

        public void InitTooltip()
        {
            ChestsTooltip_Init();
        }

        public void ChestStates_Active()
        {
            _chestStates.StateMachine.SendEvent(States.Active);
        }

        public void ChestStates_Done()
        {
            _chestStates.StateMachine.SendEvent(States.Done);
        }

        public void ChestsTooltip_Init()
        {
            _chestsTooltip.StateMachine.SendEvent(States.Init);
        }

        public void ChestsTooltip_Show()
        {
            _chestsTooltip.StateMachine.SendEvent(States.Show);
        }

        public void ChestsTooltip_Hide()
        {
            _chestsTooltip.StateMachine.SendEvent(States.Hide);
        }
        
        public void MultiplierBadge_Off()
        {
            _multiplierBadge.StateMachine.SendEvent(States.Off);
        }

        public void MultiplierBadge_On()
        {
            _multiplierBadge.StateMachine.SendEvent(States.On);
        }

        /// <summary>
        /// Order matters: stepsValue is searched inside chestsTooltip and multiplier inside
        /// multiplierBadge, so both parents must be found first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _chestStates = _sceneObject.FindById<ControlNode>("chestStates");
            _chestsTooltip = _sceneObject.FindById<ControlNode>("chestsTooltip");
            _multiplierBadge = _sceneObject.FindById<ControlNode>("multiplierBadge");
            _stepsValue = _chestsTooltip.FindById<MultilineBitmapTextNode>("stepsValue");
            _multiplier = _multiplierBadge.FindById<BitmapTextNode>("multiplier");
            
            base.InitializeComponents();
        }
    }
}
