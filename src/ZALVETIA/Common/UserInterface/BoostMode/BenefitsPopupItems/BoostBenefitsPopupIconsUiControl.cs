/*
 * Shows one boosted feature's icon and multiplier inside the benefits popup. The control switches
 * its visual by sending a per-feature event to the BenefitsPopupIconsStates node's state machine.
 * OnInitialize fills a map from five boostable features to those sender methods, and SetIconsView
 * looks up the feature and calls its method. SetMultiplierText writes the number into the
 * multiplier text node, and both methods rely on InitializeComponents having located the two
 * nodes.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BoostMode;
using ZALVETIA.Common.Model.BoostMode.Model;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BoostMode.BenefitsPopupItems
{
    [NotUniquePerMoment(5)]
    [SceneResource("BoostMode/BenefitsPopup/BoostBenefitsPopupIcons.object")]
    public class BoostBenefitsPopupIconsUiControl : UiControl, IBoostableFeatureIcon
    {
        /// <summary>
        /// Event names for the icon state machine, one for each feature registered in OnInitialize.
        /// </summary>
        public static class States
        {
            public const string LevelUpRewardsIcon = "levelUpRewardsIcon";
            public const string PersonalOffersIcon = "personalOffersIcon";
            public const string HourlyBonusIcon = "hourlyBonusIcon";
            public const string TimeTravelBonusIcon = "timeTravelBonusIcon";
            public const string BoostWheelIcon = "boostWheelIcon";
        }
        
        protected ControlNode _benefitsPopupIconsStates;
        protected BitmapTextNode _multiplierText;
        
        /// <summary>
        /// Feature-to-view dispatch table, filled once in OnInitialize; a feature missing here has
        /// no view.
        /// </summary>
        private readonly IDictionary<BoostableFeature, System.Action> _iconsViewDictionary = new Dictionary<BoostableFeature, System.Action>();

        public BoostBenefitsPopupIconsUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run only once per instance.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _iconsViewDictionary.Add(BoostableFeature.LevelUpRewards, BenefitsPopupIconsStates_LevelUpRewardsIcon);
            _iconsViewDictionary.Add(BoostableFeature.PersonalOffers, BenefitsPopupIconsStates_PersonalOffersIcon);
            _iconsViewDictionary.Add(BoostableFeature.TimeTravelBonus, BenefitsPopupIconsStates_TimeTravelBonusIcon);
            _iconsViewDictionary.Add(BoostableFeature.HourlyBonus, BenefitsPopupIconsStates_HourlyBonusIcon);
            _iconsViewDictionary.Add(BoostableFeature.BoostWheel, BenefitsPopupIconsStates_BoostWheelIcon);
        }

        /// <summary>
        /// Root node of the loaded scene object, exposed through the IBoostableFeatureIcon
        /// contract.
        /// </summary>
        public AbstractNode SceneObject => _sceneObject;

        /// <summary>
        /// A feature with no entry is ignored silently. The view is chosen by the feature alone,
        /// not by boostType.
        /// </summary>
        public void SetIconsView(BoostableFeature feature, BoostType boostType)
        {
            if(_iconsViewDictionary.ContainsKey(feature))
                _iconsViewDictionary[feature]();
        }

        /// <summary>
        /// Assigns the value to the text renderer as a number; boostType does not affect the
        /// result.
        /// </summary>
        public void SetMultiplierText(int multiplier, BoostType boostType)
        {
            _multiplierText.TextRenderer.Number = multiplier;
        }

        public void BenefitsPopupIconsStates_LevelUpRewardsIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent(States.LevelUpRewardsIcon);
        }

        public void BenefitsPopupIconsStates_PersonalOffersIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent(States.PersonalOffersIcon);
        }

        public void BenefitsPopupIconsStates_HourlyBonusIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent(States.HourlyBonusIcon);
        }

        public void BenefitsPopupIconsStates_TimeTravelBonusIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent(States.TimeTravelBonusIcon);
        }

        public void BenefitsPopupIconsStates_BoostWheelIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent(States.BoostWheelIcon);
        }
        
        /// <summary>
        /// The multiplier text is searched under the states node rather than the scene root, so the
        /// states node is found first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _benefitsPopupIconsStates = _sceneObject.FindById<ControlNode>("BenefitsPopupIconsStates");
            _multiplierText = _benefitsPopupIconsStates.FindById<BitmapTextNode>("MultiplierText");
            
            base.InitializeComponents();
        }
    }
}
