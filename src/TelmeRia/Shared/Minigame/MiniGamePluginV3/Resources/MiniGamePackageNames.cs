using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Shared.Minigame.MiniGamePluginV3.Resources
{
    /// <summary>
    /// The packages a mini-game reads, named as its machine's: its scenes come from the machine's package
    /// (game7 for sub game 7), its configs from the machine's common package (game7_common).
    /// </summary>
    public static class MiniGamePackageNames
    {
        private static readonly DefaultResourceNameConvention Convention = new DefaultResourceNameConvention();

        public static string GetPackageName<TBonusResponse>(this MiniGamePluginV3<TBonusResponse> plugin)
            where TBonusResponse : BonusLevelResponse
        {
            return Convention.GetMachinePackageName(plugin.SubGameId);
        }

        public static string GetGameCommonPacakgeName<TBonusResponse>(this MiniGamePluginV3<TBonusResponse> plugin)
            where TBonusResponse : BonusLevelResponse
        {
            return Convention.GetCommonMachinePackageName(plugin.SubGameId);
        }
    }
}
