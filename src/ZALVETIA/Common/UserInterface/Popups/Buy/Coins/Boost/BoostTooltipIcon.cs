/*
 * Shows one boosted feature in the tooltip as an icon state for the feature plus a multiplier
 * badge styled by boost type. OnInitialize maps five features to methods that send their icon
 * events. SetIconsView plays the mapped icon and records the feature. SetMultiplierText then uses
 * that recorded feature to hide the badge for a daily bonus under a plain boost, so SetIconsView
 * should run first.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BoostMode;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.Boost
{
    [NotUniquePerMoment(18)]
    [SceneResource("BoostMode/BoostTooltipSwitch/BoostTooltipSwitchIcons.object", SceneAspect.Local)]
    public class BoostTooltipIcon : UiControl, IBoostableFeatureIcon
    {
        #region Fields

        /// <summary>
        /// Feature last applied by SetIconsView; only features found in the dictionary are stored
        /// here.
        /// </summary>
        private BoostableFeature _boostableFeature;

        /// <summary>
        /// Maps each feature to the method that sends its icon event; filled once in OnInitialize.
        /// </summary>
        private readonly IDictionary<BoostableFeature, System.Action> _iconsViewDictionary =
            new Dictionary<BoostableFeature, System.Action>();

        #endregion

        #region Components

        protected ControlNode _multiplier;
        protected ControlNode _benefitsPopupIconsStates;
        protected BitmapTextNode _multiplierText;

        #endregion

        #region State constants and call methods

        /// <summary>
        /// Event names used by this icon's state machines; the methods below send the same strings
        /// as literals, so a rename must change both.
        /// </summary>
        public static class States
        {
            public const string Boosted = "boosted";
            public const string UltraBoosted = "ultra_boosted";
            public const string Hide = "hide";
            public const string LevelUpRewardsIcon = "levelUpRewardsIcon";
            public const string PersonalOffersIcon = "personalOffersIcon";
            public const string HourlyBonusIcon = "hourlyBonusIcon";
            public const string TimeTravelBonusIcon = "timeTravelBonusIcon";
            public const string DailyBonusIcon = "dailyBonusIcon";
        }

        #endregion

        #region Lifecycle

        public BoostTooltipIcon(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Dictionary.Add throws on a repeated key, so each feature may appear here only once.
            _iconsViewDictionary.Add(BoostableFeature.LevelUpRewards, BenefitsPopupIconsStates_LevelUpRewardsIcon);
            _iconsViewDictionary.Add(BoostableFeature.PersonalOffers, BenefitsPopupIconsStates_PersonalOffersIcon);
            _iconsViewDictionary.Add(BoostableFeature.TimeTravelBonus, BenefitsPopupIconsStates_TimeTravelBonusIcon);
            _iconsViewDictionary.Add(BoostableFeature.HourlyBonus, BenefitsPopupIconsStates_HourlyBonusIcon);
            _iconsViewDictionary.Add(BoostableFeature.DailyBonus, BenefitsPopupIconsStates_DailyBonusIcon);
        }

        #endregion

        public void SetIconsView(BoostableFeature feature, BoostType boostType)
        {
            // A feature with no entry sends no icon event and keeps the previously recorded
            // feature.
            if (_iconsViewDictionary.ContainsKey(feature))
            {
                _iconsViewDictionary[feature]();
                _boostableFeature = feature;
            }

            // BoostType.None matches no case and leaves the badge in its current state.
            switch (boostType)
            {
                case BoostType.Boost:
                    Multiplier_Boosted();
                    break;
                case BoostType.UltraBoost:
                    Multiplier_UltraBoosted();
                    break;
            }
        }

        /// <summary>
        /// The badge is hidden only for DailyBonus under a plain Boost, yet the number is written
        /// in every case. For example, 2 for a boosted daily bonus is set on a badge that is
        /// already hidden.
        /// </summary>
        public void SetMultiplierText(int multiplier, BoostType boostType)
        {
            //check for case if boosted Daily Bonus
            if (_boostableFeature == BoostableFeature.DailyBonus && boostType == BoostType.Boost) Multiplier_Hide();
            _multiplierText.TextRenderer.Number = multiplier;
        }

      #region states
      
      public void Multiplier_Boosted()
      {
          _multiplier.StateMachine.SendEvent("boosted");
      }        
      
      
        public void Multiplier_UltraBoosted()
        {
            _multiplier.StateMachine.SendEvent("ultra_boosted");
        }        
      
        public void Multiplier_Hide()
        {
            _multiplier.StateMachine.SendEvent("hide");
        }        
      
        public void BenefitsPopupIconsStates_LevelUpRewardsIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent("levelUpRewardsIcon");
        }        
      
        public void BenefitsPopupIconsStates_PersonalOffersIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent("personalOffersIcon");
        }        
      
        public void BenefitsPopupIconsStates_HourlyBonusIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent("hourlyBonusIcon");
        }        
      
        public void BenefitsPopupIconsStates_TimeTravelBonusIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent("timeTravelBonusIcon");
        }        
      
        public void BenefitsPopupIconsStates_DailyBonusIcon()
        {
            _benefitsPopupIconsStates.StateMachine.SendEvent("dailyBonusIcon");
        }
      #endregion
      
        /// <summary>
        /// MultiplierText is looked up inside BenefitsPopupIconsStates, which is itself inside the
        /// multiplier node, so the scene must keep that nesting.
        /// </summary>
        protected override void InitializeComponents()
        {
            _multiplier = _sceneObject.FindById<ControlNode>("multiplier");
            _benefitsPopupIconsStates = _multiplier.FindById<ControlNode>("BenefitsPopupIconsStates");
            _multiplierText = _benefitsPopupIconsStates.FindById<BitmapTextNode>("MultiplierText");

            base.InitializeComponents();
        }
    }
}
