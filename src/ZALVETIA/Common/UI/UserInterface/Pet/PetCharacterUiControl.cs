/*
 * Controls the main pet character scene object. It exposes holders for the level character, the
 * feed button and the wash overlay, and it drives several state machines for accessory rewards,
 * clouds, level-up, coin bonus and tooltip animations. OnInitialize turns scene events into C#
 * events: the pet button's click becomes PetClicked, and the level-up animation's changePetObject
 * and endAnimation events become StartChangeCharacter and AnimationEnded. In the belly bonus flow,
 * a startCounter filter is registered and bellyBonus is sent; when the scene raises startCounter,
 * a counter animates the coin text from the base reward to the total reward. The node lookups in
 * InitializeComponents must come before every other call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.API.Model;
using Slots.Common.Screen;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen.Widgets;
using Monosyne.Events.Filters;
using Monosyne.Events;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.API.Model.Pet;
using ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe;
using Monosyne.Ext.Utils;
using Monosyne.Components;
using Monosyne.Scene.V3.Widgets.Skeleton;
using static Slots.Common.Screen.UiControl;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/Character/pet.object")]
    [NotUniquePerMoment]
    public class PetCharacterUiControl : UiControl
    {
        /// <summary>
        /// None of the three events carries arguments; all three are wired in OnInitialize, and
        /// each fires only when its scene event or button click arrives.
        /// </summary>
        public event Action PetClicked;
        public event Action StartChangeCharacter;
        public event Action AnimationEnded;

        /// <summary>
        /// These properties expose internal nodes so callers can place the level character and the
        /// feed button inside this scene, and can reach the text that the coin counter writes to.
        /// </summary>
        public ContainerNode CharacterHolder => _petHolder;
        public BitmapTextNode CoinsAmountText => _coinsAmountText;
        public ControlNode FeedBtnHolder => _feedBtnHolder;

        protected ControlNode _petHolder;
        protected ControlNode _accessoryReceiveStates;
        protected ControlNode _feedBtnHolder;
        protected ButtonNode _petButton;
        protected ControlNode _levelUpAnimStates;
        protected ControlNode _cloudStates;
        protected ControlNode _coinsAnimationStates;
        protected ControlNode _starsWashHolder;
        protected ContainerNode _levelUpAnimation;
        protected BitmapTextNode _coinsAmountText;
        protected ControlNode _petBonusState;
        protected ControlNode _tooltip;
        protected IReadOnlyCollection<ControlNode> _coinsAnimationStatesparticlesState;

        public static class States
        {
            public const string Empty = "empty";
            public const string Intro = "intro";
            public const string IntroDelay = "introDelay";
            public const string Outro = "outro";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Off = "off";
            public const string On = "on";
            public const string NoCloud = "noCloud";
            public const string LeftCloudIntro = "leftCloudIntro";
            public const string CenterCloudIntro = "centerCloudIntro";
            public const string RightCloudIntro = "rightCloudIntro";
            public const string LeftCloudOutro = "leftCloudOutro";
            public const string CenterCloudOutro = "centerCloudOutro";
            public const string RightCloudOutro = "rightCloudOutro";
            public const string LeftCloudIntroDelay = "leftCloudIntroDelay";
            public const string CenterCloudIntroDelay = "centerCloudIntroDelay";
            public const string RightCloudIntroDelay = "rightCloudIntroDelay";
            public const string BellyBonus = "bellyBonus";
            public const string Default = "default";
            public const string Happines = "happines";
            public const string Accessory = "accessory";
            public const string Together = "together";
            public const string Appear = "appear";
        }

        public PetCharacterUiControl(AbstractNode rootNode) : base(rootNode)
        {
            
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The handler is attached here once; the null-conditional invoke makes a click with no
            // subscriber do nothing.
            _petButton.Clicked += () => PetClicked?.Invoke();

            // Both filters are added alongside any already on the level-up node, and each forwards
            // one named scene event to its C# event.
            _levelUpAnimation.EventFilters.Add(new EventFilterByEventName("changePetObject", () => StartChangeCharacter?.Invoke()));
            _levelUpAnimation.EventFilters.Add(new EventFilterByEventName("endAnimation", () => AnimationEnded?.Invoke()));
        }

        public Task AccessoryReceivedIntro(System.Threading.CancellationToken disposeToken)
        {
            // Returns the task of the posted event, so callers can await the accessory intro on
            // the accessoryReceiveStates machine; the token is passed straight through.
            return _accessoryReceiveStates.PostStateMachineEventAsync("intro", disposeToken);
        }

        public Task AccessoryReceivedOutro(System.Threading.CancellationToken disposeToken)
        {
            return _accessoryReceiveStates.PostStateMachineEventAsync("outro", disposeToken);
        }

        public Task AccessoryReceiveIntroDelay(System.Threading.CancellationToken disposeToken)
        {
            return _accessoryReceiveStates.PostStateMachineEventAsync("introDelay", disposeToken);
        }

        public Task AccessoryReceivedCloudIntro(System.Threading.CancellationToken disposeToken, string stateName)
        {
            // stateName is a prefix, and the suffix completes the event name: for example,
            // leftCloud gives leftCloudIntro, which matches States.LeftCloudIntro, and centerCloud
            // passed to the Outro variant gives centerCloudOutro.
            return _cloudStates.PostStateMachineEventAsync(stateName + "Intro", disposeToken);
        }

        public Task AccessoryReceivedCloudOutro(System.Threading.CancellationToken disposeToken, string stateName)
        {
            return _cloudStates.PostStateMachineEventAsync(stateName + "Outro", disposeToken);
        }

        public Task AccessoryReceivedCloudIntroDelay(System.Threading.CancellationToken disposeToken, string stateName)
        {
            // Same prefix rule with IntroDelay appended, so rightCloud becomes
            // rightCloudIntroDelay.
            return _cloudStates.PostStateMachineEventAsync(stateName + "IntroDelay", disposeToken);
        }

        public void AddWashMeOverlay(PetWashMeCharacterOverlayUiControl overlayUiControl)
        {
            // The overlay is attached before its stars animation is started, so the animation
            // begins on a node that is already inside starsWashHolder.
            _starsWashHolder.AddChild(overlayUiControl);
            overlayUiControl.StarsAnimation_StarsAnimation();
        }

        public void RemoveWashMeOverlay()
        {
            // Removes every child of the holder, not only the overlay added last, using the
            // ByReparent removal mode.
            _starsWashHolder.RemoveAllChildren(ComponentRemoveMode.ByReparent);
        }

        public void ShowIncreaseBellyBonusAnimation(float baseReward, float totalReward, bool withBubbleChat)
        {
            // Clearing first stops repeated calls from stacking startCounter handlers, so only the
            // latest call's rewards drive the counter.
            _coinsAnimationStates.EventFilters.Clear();
            _coinsAnimationStates.EventFilters.Add(new EventFilterByEventName("startCounter", () => {
                OnStartCounterAnimation(baseReward, totalReward);
            }));

            // The tooltip bubble is shown only on request, and this method never turns it off.
            if (withBubbleChat)
            {
                Tooltip_Appear();
            }

            // Sent after the filter is in place, so a startCounter raised during the bellyBonus
            // animation reaches OnStartCounterAnimation.
            CoinsAnimationStates_BellyBonus();
        }

        private void OnStartCounterAnimation(float baseReward, float totalReward)
        {
            // A new Animator tied to this control's FramePulse is created for each counter run.
            var animator = new Animator(FramePulse);
            // Interpolates linearly from baseReward to totalReward with a duration argument of
            // 1000 and writes each intermediate value into the coin text; with 100 and 250, the
            // text climbs from 100 to 250 and shows 175 halfway.
            animator.LinearInterpolation(1000, baseReward, totalReward, amount =>
            {
                // The float is widened to double, then formatted with comma separators.
                _coinsAmountText.TextRenderer.Text = ((double)amount).ToCommaSeparatedString();
            });
        }

        #region state machines

        public void AccessoryReceiveStates_Empty()
        {
            _accessoryReceiveStates.StateMachine.SendEvent("empty");
        }

        public void AccessoryReceiveStates_Intro()
        {
            _accessoryReceiveStates.StateMachine.SendEvent("intro");
        }

        public void AccessoryReceiveStates_IntroDelay()
        {
            _accessoryReceiveStates.StateMachine.SendEvent("introDelay");
        }

        public void AccessoryReceiveStates_Outro()
        {
            _accessoryReceiveStates.StateMachine.SendEvent("outro");
        }

        public void PetButton_Up()
        {
            _petButton.StateMachine.SendEvent("up");
        }

        public void PetButton_Dis()
        {
            _petButton.StateMachine.SendEvent("dis");
        }

        public void LevelUpAnimStates_Off()
        {
            _levelUpAnimStates.StateMachine.SendEvent("off");
        }

        public void LevelUpAnimStates_On()
        {
            _levelUpAnimStates.StateMachine.SendEvent("on");
        }

        public void CloudStates_NoCloud()
        {
            _cloudStates.StateMachine.SendEvent("noCloud");
        }

        public void CloudStates_LeftCloudIntro()
        {
            _cloudStates.StateMachine.SendEvent("leftCloudIntro");
        }

        public void CloudStates_CenterCloudIntro()
        {
            _cloudStates.StateMachine.SendEvent("centerCloudIntro");
        }

        public void CloudStates_RightCloudIntro()
        {
            _cloudStates.StateMachine.SendEvent("rightCloudIntro");
        }

        public void CloudStates_LeftCloudOutro()
        {
            _cloudStates.StateMachine.SendEvent("leftCloudOutro");
        }

        public void CloudStates_CenterCloudOutro()
        {
            _cloudStates.StateMachine.SendEvent("centerCloudOutro");
        }

        public void CloudStates_RightCloudOutro()
        {
            _cloudStates.StateMachine.SendEvent("rightCloudOutro");
        }

        public void CloudStates_LeftCloudIntroDelay()
        {
            _cloudStates.StateMachine.SendEvent("leftCloudIntroDelay");
        }

        public void CloudStates_CenterCloudIntroDelay()
        {
            _cloudStates.StateMachine.SendEvent("centerCloudIntroDelay");
        }

        public void CloudStates_RightCloudIntroDelay()
        {
            _cloudStates.StateMachine.SendEvent("rightCloudIntroDelay");
        }

        public void CoinsAnimationStates_Off()
        {
            _coinsAnimationStates.StateMachine.SendEvent("off");
        }

        public void CoinsAnimationStates_On()
        {
            _coinsAnimationStates.StateMachine.SendEvent("on");
        }

        public void CoinsAnimationStates_BellyBonus()
        {
            _coinsAnimationStates.StateMachine.SendEvent("bellyBonus");
        }

        public void PetBonusState_Default()
        {
            _petBonusState.StateMachine.SendEvent("default");
        }

        public void PetBonusState_Happines()
        {
            _petBonusState.StateMachine.SendEvent("happines");
        }

        public void PetBonusState_Accessory()
        {
            _petBonusState.StateMachine.SendEvent("accessory");
        }

        public void PetBonusState_Together()
        {
            _petBonusState.StateMachine.SendEvent("together");
        }

        public void Tooltip_Off()
        {
            _tooltip.StateMachine.SendEvent("off");
        }

        public void Tooltip_Appear()
        {
            _tooltip.StateMachine.SendEvent("appear");
        }
        #endregion

        protected override void InitializeComponents()
        {
            // Most nodes come from the root scene object. levelUpAnimation is searched inside
            // levelUpAnimStates, and the coin text, bonus state, tooltip and particle states are
            // searched inside coinsAnimationStates, so those parent fields must be assigned first.
            _petHolder = _sceneObject.FindById<ControlNode>("petHolder");
            _accessoryReceiveStates = _sceneObject.FindById<ControlNode>("accessoryReceiveStates");
            _feedBtnHolder = _sceneObject.FindById<ControlNode>("feedBtnHolder");
            _petButton = _sceneObject.FindById<ButtonNode>("petButton");
            _levelUpAnimStates = _sceneObject.FindById<ControlNode>("levelUpAnimStates");
            _cloudStates = _sceneObject.FindById<ControlNode>("cloudStates");
            _coinsAnimationStates = _sceneObject.FindById<ControlNode>("coinsAnimationStates");
            _starsWashHolder = _sceneObject.FindById<ControlNode>("starsWashHolder");
            _levelUpAnimation = _levelUpAnimStates.FindById<ContainerNode>("levelUpAnimation");
            _coinsAmountText = _coinsAnimationStates.FindById<BitmapTextNode>("coinsAmountText");
            _petBonusState = _coinsAnimationStates.FindById<ControlNode>("petBonusState");
            _tooltip = _coinsAnimationStates.FindById<ControlNode>("tooltip");
            // FindAllById gathers every node with this id under coinsAnimationStates, rather than
            // only the first match.
            _coinsAnimationStatesparticlesState = _coinsAnimationStates.FindAllById<ControlNode>("particlesState");

            base.InitializeComponents();
        }
    }
}
