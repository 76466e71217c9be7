/*
 * Registers Slot98 services with Autofac on top of the common module. These cover graphics params
 * with a long footer and V3 scene, a bet manager, a scale and centering layout, and the Slot98
 * action plan builder. They also cover each component that Slot98Builder inserts. Every
 * registration gives one instance per lifetime scope.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot66;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot98
{
	public class Slot98BuilderModule : CommonComponentsBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			// Runs first, so if the base registers the same services, these later registrations
			// win when a single instance is resolved.
			base.Load(builder);
			builder.Register((IComponentContext c) => new Slot66Params(FooterType.LONG)
			{
				SceneVersion = SceneVersion.V3
			}).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			// One instance per scope serves both as itself and as GameFeatureManager.
			builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>()
				.InstancePerLifetimeScope();
			builder.Register((IComponentContext c) => new ScaleComponent(new Monosyne.Vector2D(-30f, 12f), new Monosyne.Vector2D(1.08f, 1.08f))).InstancePerLifetimeScope();
			// Resolving the base type yields the Slot98 variant.
			builder.RegisterType<Slot98ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot66ScatterSelectorComponent>().InstancePerLifetimeScope();
			builder.Register((IComponentContext c) => new DefaultIconsDrawOrderComponent(new System.Collections.Generic.List<int> { 1 }, new System.Collections.Generic.List<int> { 1 })).InstancePerLifetimeScope();
			builder.RegisterType<SingleStackedAnimComponent<Slot98StackedAnimationComponent>>().InstancePerLifetimeScope();
			// Supplies the int constructor argument 7 by type.
			builder.RegisterType<RandomVoiceComponent>().WithParameter(TypedParameter.From(7)).InstancePerLifetimeScope();
		}
	}
}
