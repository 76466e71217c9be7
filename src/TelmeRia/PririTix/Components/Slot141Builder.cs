/*
 * Defines a generic builder that edits the multi-engine base builder's components, and a
 * non-generic class that fixes its module to Slot141BuilderModule. The override first runs the
 * inherited registration. It then removes the common wild activator, moves the footer ahead of its
 * sound component and places the total-win animation after the popup event sender. Last, it
 * appends shared landing and sound components followed by the Slot141 engine, wild-reel, scatter,
 * denomination and jackpot components in one fluent chain.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// This class and Slot141Builder&lt;TModule&gt; are distinct types because they differ in
    /// arity. This one adds nothing but the concrete module type.
    /// </summary>
    public class Slot141Builder : Slot141Builder<BuilderModules.Slot141BuilderModule>
    {
        public Slot141Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{
        }
    }

    /// <summary>
    /// The where clause requires a MultiEngineComponentsBuilderModule subtype with a public
    /// parameterless constructor, so another module of that kind can reuse the same component
    /// edits.
    /// </summary>
    public class Slot141Builder<TModule>: MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule: Shared.BootstrapperModules.MultiEngineComponentsBuilderModule, new()
    {
        public Slot141Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{         
        }        

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

    	    Bootstrapper.RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();  
    	    Bootstrapper.MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();
    	    // InsertAfter is the only positioned call here, and its anchor,
    	    // PopupEventSenderComponent, is not added by this method. Every later component
    	    // carries no anchor, so its placement comes from AddComponent and from its order in
    	    // this chain.
    	    Bootstrapper
    	        .InsertAfter<SlotCommon.TotalWinAnimationComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
    	        .AddComponent<Slot.Components.LandingAnimator.LandedIconComponent>()
    	        .AddComponent<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent>()
    	        .AddComponent<SlotCommon.RandomSlotSoundsComponent>()
    	        .AddComponent<Shared.Slot.Components.Sounds.CustomAnticipatorsReelSoundModelComponent>()
                .AddComponent<Slot.Slot.Slot113.Slot113AnticipatorIconComponent>()
                .AddComponent<SlotCommon.AlternativeFreeSpinsBgSoundComponent>()
    	        .AddComponent<Slot.Slot.Slot141.Engine.Slot141EngineHelper>()
                .AddComponent<Slot.Slot.Slot141.WildReel.Slot141ReelFinder>()
                .AddComponent<Slot.Slot.Slot141.WildReel.Slot141MultiEngineWildReelComponent>()
                .AddComponent<Slot.Slot.Slot141.Scatter.Slot141WheelOfFortuneComponent>()
                .AddComponent<Slot.Slot.Slot141.Engine.Slot141SlotSwitcher>()
                .AddComponent<Slot.Slot.Slot141.Denomination.Slot141TooltipComponent>()
                .AddComponent<Slot.Slot.Slot141.Denomination.Slot141DenominationPanelComponent>()
                .AddComponent<Slot.Slot.Slot141.Slot141WelcomeSoundComponent>()
                .AddComponent<Slot.Slot.Slot141.Jackpot.Slot141MultiEngineJackpotComponent>();
        }
    }
}
