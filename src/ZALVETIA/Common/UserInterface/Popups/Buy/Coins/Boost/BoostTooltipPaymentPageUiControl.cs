/*
 * Runs the boost info tooltip on the payment page. InitializeControl loads the scene and wires the
 * close button. ShowTooltip or ShowAsync then pick a tooltip layout from the boost type and
 * booster count and send the info node to its show state; ShowAsync also starts a frame animation
 * and returns the show task. SetBoostMultiplayerInTooltip disposes the previous feature icons and
 * asks the icon factory for a new set inside the container, under a shared SafeInitializer.
 * SetValuesInTooltip fills the hour, price and day labels, and Dispose releases the initializer
 * and the current icons.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.Model.BoostMode.Utils;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.Boost
{
    [SceneResource("BoostMode/BoostTooltipSwitch/boostTooltip.object", SceneAspect.Local)]
    public class BoostTooltipPaymentPageUiControl : UiControl
    {
        #region Components

        protected ControlNode _boostModeInfo;
        protected ControlNode _boostModeTooltips;
        protected ButtonNode _closeTouch;
        protected BitmapTextNode _hourBottom;
        protected BitmapTextNode _hourPrice;
        protected BitmapTextNode _multiplierUp;
        protected ContainerNode _iconsContainer;
        protected ControlNode _frameAnimation;
        protected BitmapTextNode _hoursDown;
        /// <summary>
        /// All nodes with the id daysDown, so the days text is written to each copy.
        /// </summary>
        protected IReadOnlyCollection<BitmapTextNode> _boostModeTooltipsdaysDown;

        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string NotBoosted = "notBoosted";
            public const string Boosted = "boosted";
            public const string UltraBoosted = "ultra_boosted";
            public const string UltraBoostedTwoTimers = "ultra_boosted_two_timers";
            public const string Up = "up";
            public const string Init = "init";
            public const string ShowAnimation = "show_animation";
            public const string ShowAnimationUltraBoosted = "show_animation_ultra_boosted";
        }

        #endregion

        #region Fields

        private readonly IBenefitIconFactory _iconFactory;

        /// <summary>
        /// Icons built by the factory for the current boost info, keyed by feature. It starts empty
        /// so that Dispose and the rebuild can iterate it before the first build.
        /// </summary>
        private Dictionary<BoostableFeature, BoostTooltipIcon> _boostableFeatureIcons =
            new Dictionary<BoostableFeature, BoostTooltipIcon>();

        /// <summary>
        /// Shared by the icon rebuild; its Token goes both to the factory and to the await on the
        /// factory's result.
        /// </summary>
        private readonly SafeInitializer _safeInitializer = new SafeInitializer();

        #endregion

        #region Lifecycle

        public BoostTooltipPaymentPageUiControl(AbstractNode rootObject, IBenefitIconFactory iconFactory) : base(
            rootObject)
        {
            _iconFactory = iconFactory;
        }

        /// <summary>
        /// Load comes before the subscription because _closeTouch is used right after it. Tapping
        /// close sends the info node its default event.
        /// </summary>
        public void InitializeControl()
        {
            Load();
            _closeTouch.Clicked += BoostModeInfo_Default;
        }

        #endregion

        #region Public interface

        /// <summary>
        /// True while the info node is in the show state, which ShowTooltip and ShowAsync enter and
        /// the close button's default event leaves.
        /// </summary>
        public bool Shown => _boostModeInfo.IsInState(States.Show);

        /// <summary>
        /// Instant variant: sets the layout without any frame animation and sends show at once.
        /// </summary>
        public void ShowTooltip(BoostType boostType, int boostersCount)
        {
            SetBoostState(boostType, boostersCount);
            BoostModeInfo_Show();
        }

        public async Task SetBoostMultiplayerInTooltip(BoostInfo boostInfo)
        {
            await _safeInitializer.InitializeAsync(this,
                async () => await SetBoostMultiplayerInTooltipInternal(boostInfo));
        }


        /// <summary>
        /// Animated variant: also picks a frame animation and returns the task of posting show, so
        /// callers can await the transition.
        /// </summary>
        public Task ShowAsync(BoostInfo boostInfo, int boostersCount)
        {
            SetBoostState(boostInfo.BoostType, boostersCount, true);
            return _boostModeInfo.PostStateMachineEventAsync(States.Show);
        }

        #endregion

        #region Private

        private void SetBoostState(BoostType boostType, int boostersCount, bool withAnimation = false)
        {
            // None gives notBoosted and Boost gives boosted. UltraBoost gives the two-timer layout
            // when boostersCount is above 1 (e.g. 2) and the single-timer layout for 1 or 0. With
            // animation, the matching frame event is sent before the layout event.
            switch (boostType)
            {
                case BoostType.None:
                    if (withAnimation) FrameAnimation_Init();
                    BoostModeTooltips_NotBoosted();
                    break;
                case BoostType.Boost:
                    if (withAnimation) FrameAnimation_ShowAnimation();
                    BoostModeTooltips_Boosted();
                    break;
                case BoostType.UltraBoost:
                    if (withAnimation) FrameAnimation_ShowAnimationUltraBoosted();
                    if (boostersCount > 1)
                    {
                        BoostModeTooltips_UltraBoostedTwoTimers();
                    }
                    else
                    {
                        BoostModeTooltips_UltraBoosted();
                    }

                    break;
            }
        }

        private async Task SetBoostMultiplayerInTooltipInternal(BoostInfo boostInfo)
        {
            // The old icons' nodes are removed from the container and disposed, then the icon
            // controls themselves are disposed, before the factory builds the replacement set.
            if (_boostableFeatureIcons != null)
            {
                _iconsContainer.RemoveAllChildren(ComponentRemoveMode.Dispose);
                _boostableFeatureIcons.Values.ForEach(x => x.Dispose());
            }

            // The factory receives the same token that bounds this await, so cancelling the
            // initializer's token ends the wait here and is also passed through to the factory.
            _boostableFeatureIcons = await _iconFactory
                .CreateFeatureDictionary<BoostTooltipIcon>(boostInfo, _iconsContainer, _safeInitializer.Token)
                .WithCancellation(_safeInitializer.Token);
        }

        #endregion

        #region user functions for sceneobject control

        /// <summary>
        /// Example: hours 6, durationCapDays 30 and price 2 give "6 hours", "6 hours for $2 extra!"
        /// and "30 days" on every daysDown node; the dollar sign is literal text placed before the
        /// price.
        /// </summary>
        public void SetValuesInTooltip(int hours, int durationCapDays, long price)
        {
            _hourBottom.TextRenderer.Text = $"{hours} hours";
            _hourPrice.TextRenderer.Text = $"{hours} hours for ${price} extra!";
            _boostModeTooltipsdaysDown.ForEach(x => x.TextRenderer.Text = $"{durationCapDays} days");
        }

        #endregion

        /// <summary>
        /// Icons are disposed only on an explicit dispose; the container's children are not cleared
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _safeInitializer.Dispose();
                _boostableFeatureIcons.Values.ForEach(x => x.Dispose());
            }

            base.Dispose(disposing);
        }

        #region states methods
        
        public void BoostModeInfo_Default()
        {
            _boostModeInfo.StateMachine.SendEvent("default");
        }

        public void BoostModeInfo_Show()
        {
            _boostModeInfo.StateMachine.SendEvent("show");
        }

        public void BoostModeTooltips_NotBoosted()
        {
            _boostModeTooltips.StateMachine.SendEvent("notBoosted");
        }

        public void BoostModeTooltips_Boosted()
        {
            _boostModeTooltips.StateMachine.SendEvent("boosted");
        }

        public void BoostModeTooltips_UltraBoosted()
        {
            _boostModeTooltips.StateMachine.SendEvent("ultra_boosted");
        }

        public void BoostModeTooltips_UltraBoostedTwoTimers()
        {
            _boostModeTooltips.StateMachine.SendEvent("ultra_boosted_two_timers");
        }

        public void CloseTouch_Up()
        {
            _closeTouch.StateMachine.SendEvent("up");
        }

        public void FrameAnimation_Init()
        {
            _frameAnimation.StateMachine.SendEvent("init");
        }

        public void FrameAnimation_ShowAnimation()
        {
            _frameAnimation.StateMachine.SendEvent("show_animation");
        }

        public void FrameAnimation_ShowAnimationUltraBoosted()
        {
            _frameAnimation.StateMachine.SendEvent("show_animation_ultra_boosted");
        }
        #endregion
        
        /// <summary>
        /// Every lookup after the first two searches inside boostModeTooltips, so the scene must
        /// keep that nesting; daysDown may match several nodes.
        /// </summary>
        protected override void InitializeComponents()
        {
            _boostModeInfo = _sceneObject.FindById<ControlNode>("boostModeInfo");
            _boostModeTooltips = _boostModeInfo.FindById<ControlNode>("boostModeTooltips");
            _closeTouch = _boostModeTooltips.FindById<ButtonNode>("closeTouch");
            _hourBottom = _boostModeTooltips.FindById<BitmapTextNode>("hourBottom");
            _hourPrice = _boostModeTooltips.FindById<BitmapTextNode>("hourPrice");
            _multiplierUp = _boostModeTooltips.FindById<BitmapTextNode>("multiplierUp");
            _iconsContainer = _boostModeTooltips.FindById<ContainerNode>("iconsContainer");
            _frameAnimation = _boostModeTooltips.FindById<ControlNode>("FrameAnimation");
            _hoursDown = _boostModeTooltips.FindById<BitmapTextNode>("hoursDown");
            _boostModeTooltipsdaysDown = _boostModeTooltips.FindAllById<BitmapTextNode>("daysDown");

            base.InitializeComponents();
        }
    }
}
