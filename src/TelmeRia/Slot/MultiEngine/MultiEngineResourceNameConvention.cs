namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Resource names of one engine of a multi-engine slot: each engine has its own icons, animated icons
    /// and lines holders, so those names are format strings taking the engine index ("icons_holder_{0}").
    /// </summary>
    public class MultiEngineResourceNameConvention : DefaultResourceNameConvention
    {
        public override string IconsHolderName => "icons_holder_{0}";

        public override string AnimIconHolderName => "anim_icons_holder_{0}";

        public override string LinesHolderName => "lines_holder_{0}";
    }
}
