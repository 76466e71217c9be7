/*
 * Supplies format strings that turn an icon id into animation state names; for example, id 7 gives
 * "icon_7_landing".
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    internal class Slot199IconsAnimationNameConvention : ISlot199IconsAnimationNameConvention
    {
        public string LandingIconStateFormat => "icon_{0}_landing";

        public string TransformationStateFormat => "icon_{0}_appear";

        public string AppearStateFormat => "icon_{0}_upgrade";

        public string StaticStateFormat => "icon_{0}_static";
    }
}
