/*
 * Holds the string keys used to name Autofac registrations across the slot 276 modules, such as
 * HunterNameConvention and ScatterWinActionProvider. Each value equals its own identifier.
 */
namespace TelmeRia.Slot.Slot.Slot276.Modules
{
    public class Slot276ModuleConstants
    {
        public const string StopScatterActionProvider = "StopScatterActionProvider";

        public const string ScatterWinActionProvider = "ScatterWinActionProvider";
        public const string CharacterMessage = "CharacterMessage";

        /// <summary>
        /// Dracula, Frank and WolfMan each have a name convention key and a message decorator key,
        /// while Cleo and Hunter have only a name convention key.
        /// </summary>
        public const string Dracula = "Dracula";
        public const string DraculaNameConvention = "DraculaNameConvention";
        public const string DraculaMessageDecorator = "DraculaMessageDecorator";

        public const string Frank = "Frank";
        public const string FrankNameConvention = "FrankNameConvention";
        public const string FrankMessageDecorator = "FrankMessageDecorator";

        public const string WolfMan = "WolfMan";
        public const string WolfManNameConvention = "WolfManNameConvention";
        public const string WolfManMessageDecorator = "WolfManMessageDecorator";

        public const string Cleo = "Cleo";
        public const string CleoNameConvention = "CleoNameConvention";

        public const string Hunter = "Hunter";
        public const string HunterNameConvention = "HunterNameConvention";
    }
}
