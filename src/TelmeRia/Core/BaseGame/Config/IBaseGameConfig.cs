/*
 * Read-only game configuration made of static reel data, anticipation settings and spin settings
 * per mode. Spin settings are reachable through the three fixed properties or by string key.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Common.Infra;

namespace TelmeRia.Core.BaseGame.Config
{
    public interface IGameConfig
    {
        IStaticConfig StaticConfig { get; }
        IAnticipationConfig AnticipationConfig { get; }
        ISpinConfig RegularSpinConfig { get; }
        ISpinConfig FreeSpinConfig { get; }
        ISpinConfig ReSpinConfig { get; }
        /// <summary>
        /// Both dictionaries are read-only views, so callers cannot add or replace entries through
        /// this interface.
        /// </summary>
        IReadOnlyDictionary<SlotState, string> Mapper { get; }
        IReadOnlyDictionary<string, ISpinConfig> SpinConfigs { get; }
    }

    public interface IStaticConfig
    {
        /// <summary>
        /// SpinedReels is a jagged array, so each inner array can have its own length.
        /// </summary>
        int[][] SpinedReels { get; }

        int[] ReelsHeight { get; }
    }

    public interface ISpinConfig
    {
        //InitialSpin
        int[] InitialIcons { get; }
        int[][] SpinedReels { get; }

        //Spin
        int SpinSpeed { get; }
        bool UseAnticipation { get; }
        int[] Directions { get; }

        //Acceleration
        int AccelerationDuration { get; }
        int SpinStartDelay { get; }

        //Deceleration
        int SpinStopDelay { get; }
        int ContinueDuration { get; }
        int NoWinDelay { get; }
        float BlinkDuration { get; }
        int BlinkIterations { get; }
        int[] SymbolReels { get; }

        float ScaleEffectDelta { get; }
        float ScaleEffectFreezeCoef { get; }
    }

    public interface IAnticipationConfig
    {
        int AnticipatedSpinSpeed { get; }
        int AcceleratedDuration { get; }
        int[][] AnticipationReels { get; }
        int[] AnticipationIcons { get; }
        int[][] AdditionalAnticipationIcons { get; }
        /// <summary>
        /// These are plain arrays, so a caller holding one can change its elements even though the
        /// property has only a getter.
        /// </summary>
        int[] MinIconsForWin { get; }

        int ContinueDurationAnticipating { get; }

        int ContinueDurationNotAnticipating { get; }
    }
}
