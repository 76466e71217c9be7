/*
 * Autofac module that binds the Slot278 fake-reels provider and controller to the shared
 * fake-reels interfaces.
 */
using Autofac;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Slot.Slot.Slot278.FakeReels;
using TelmeRia.Slot.Slot.Slot278.Icons;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278FakeReelsModule : Module
    {
        #region Overrides of Module

        protected override void Load(ContainerBuilder builder)
        {
            // Per lifetime scope, so every consumer in one scope shares a single provider
            // instance.
            builder.RegisterType<Slot278FakeReelsProvider>().As<IFakeReelsProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot278FakeReelsController>().As<IFakeReelsController>().InstancePerLifetimeScope();
        }

        #endregion
    }
}
