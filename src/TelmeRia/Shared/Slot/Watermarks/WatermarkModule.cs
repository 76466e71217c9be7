using Autofac;

namespace TelmeRia.Shared.Slot.Watermarks
{
    /// <summary>
    /// Registers the common watermark component and render node factory; the machine registers its engine controller,
    /// data, state and initializer providers (Slot270, Slot275 builder modules).
    /// </summary>
    public class WatermarkModule<T> : Module where T : class
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<WatermarkComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WatermarkRenderNodeFactory<T>>().As<IWatermarkRenderNodeFactory<T>>().InstancePerLifetimeScope();
        }
    }
}
