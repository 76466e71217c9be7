/*
 * Builds Slot115's component list from the common components builder. It replaces the shared wild
 * activator with a sticky-wild component and adds scene, voice and draw-order components around
 * existing anchors.
 */
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot66;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot115;
using TelmeRia.Slot.Slot.Slot115.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene;

namespace TelmeRia.PririTix.Components
{
	public class Slot115Builder : CommonComponentsBuilderNew<Slot115BuilderModule>
	{
		#region Constructors (1) 

		public Slot115Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        #endregion Constructors 

        #region Methods (1) 

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();

			// Must run before the removal below. The sticky wild is placed after
			// CommonWildActivatorComponent, which is then taken out, so the sticky wild ends up in
			// its slot.
			Bootstrapper.InsertAfter<Slot115StickyWildComponent, CommonWildActivatorComponent>();

			Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
			Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();

			// The three inserts after FreeDoubleXpComponent share one anchor, so InsertAfter sets
			// their final relative order, not the written order.
			Bootstrapper.InsertBefore<Slot115BushAnimComponent, BaseGameLogicComponent>()
							.InsertAfter<RandomVoiceComponent, FreeDoubleXpComponent>()
                            .InsertAfter<SingleStackedAnimComponent<Slot115StackedAnimationComponent>, FreeDoubleXpComponent>()
							.InsertAfter<DefaultIconsDrawOrderComponent, FreeDoubleXpComponent>()
							.InsertAfter<StartSlotAnimationV3Component, BaseActionPlanBuilderComponent>();
		}

		#endregion Methods 
	}
}
