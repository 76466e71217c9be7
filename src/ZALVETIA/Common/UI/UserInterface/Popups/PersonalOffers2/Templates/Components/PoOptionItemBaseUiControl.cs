/*
 * Base UI control for one option in a personal offer popup. It stores the option and its
 * collaborators, passes accept clicks on to subscribers, and builds both a benefits tooltip and a
 * feature widget from the same benefits function. PostInitialize must run first: it sets that
 * function and subscribes to the controller's tooltip event. InitBenefitWidget depends on both,
 * and on a subclass overriding WidgetHolder. Subclasses supply reward display and boost updates.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Payments;
using Slots.Common.MachinePurchase;
using Monosyne.Ext;
using System.Linq;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Templates.Components
{
    public abstract class PoOptionItemBaseUiControl : UiControl, IPoOptionItem
    {
        protected ContainerNode TooltipHolder;
        protected IBenefitsController BenefitsController;
        protected IBenefitsTooltipController TooltipController;
        protected Func<IList<IBenefitIconState>> BuildBenefitsFunc;
        protected int OptionNumber;
        protected int TotalOptionsCount;
        protected int ShowIconsLimit;
        protected bool WithTitle;
        protected IDictionary<BoostType, Action> BoostButtonStates;

        private IMachineFeatureWidgetController _benefitWidgetController;

        public abstract void ShowRewardBenefits();
        public abstract void BoostBenefitUpdate(BoostIndicatorBaseUiControl uiControl, BoostType boostType);
        
        public event Action<Option<object>> AcceptOfferClicked;

        public Option<object> Option { get; private set; }

        public UiControl UiControl => this;

        /// <summary>
        /// Null by default, so InitBenefitWidget returns at once unless a subclass supplies a
        /// holder.
        /// </summary>
        protected virtual ContainerNode WidgetHolder => null;

        protected PoOptionItemBaseUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public virtual void PostInitialize(
            Option<object> option,
            IBenefitsController benefitsController,
            IBenefitsTooltipController tooltipController,
            Func<IList<IBenefitIconState>> buildBenefitsFunc,
            ContainerNode tooltipHolder,
            int optionNumber,
            int totalOptionsCount,
            int showIconsLimit,
            bool withTitle)
        {
            Option = option;
            BenefitsController = benefitsController;
            TooltipController = tooltipController;
            BuildBenefitsFunc = buildBenefitsFunc;
            TooltipHolder = tooltipHolder;
            OptionNumber = optionNumber;
            TotalOptionsCount = totalOptionsCount;
            ShowIconsLimit = showIconsLimit;
            WithTitle = withTitle;
            // This is the only subscription, so tooltip clicks are handled only after
            // PostInitialize has run.
            BenefitsController.ShowTooltipClicked += ShowBenefitsTooltip;
        }
        
        protected void AcceptOfferTrigger(Option<object> option)
        {
            // With no subscribers, the click is dropped silently.
            AcceptOfferClicked?.Invoke(option);
        }
        
        private void ShowBenefitsTooltip()
        {
            // If there is no tooltip controller, nothing happens. Otherwise the benefits list is
            // rebuilt on every click, so it reflects the current state rather than a cached one.
            TooltipController?.ShowTooltip(BuildBenefitsFunc.Invoke(), TooltipHolder);
        }
        
        /// <summary>
        /// Runs as async void, so the caller gets control back at the first await and cannot await
        /// completion. A cancelled creation leaves no widget.
        /// </summary>
        public async void InitBenefitWidget(IMachineFeaturesBenefitWidgetFactory widgetFactory)
        {
            if (WidgetHolder == null || widgetFactory == null)
                return;
            
            try 
            {
                // Only machine-feature states survive the filter. For example, three states with
                // one machine-feature state give a one-item list. A null result from the function
                // stays null, and the next check handles it.
                var poloFeaturesBenefits = BuildBenefitsFunc.Invoke()?.OfType<MachineFeatureBenefitIconState>().Select(t => t.BenefitInfo).ToList();
                
                if (poloFeaturesBenefits.IsNullOrEmpty())
                    return;

                _benefitWidgetController = await widgetFactory.CreateWidgetControllerAsync(WidgetHolder, poloFeaturesBenefits);
                // Ownership is taken only after creation completes, so a cancelled await skips it.
                AddOwnership(_benefitWidgetController);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
