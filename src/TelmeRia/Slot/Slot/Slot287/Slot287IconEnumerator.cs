/*
 * Supplies reel icons for the Slot287 engines by taking the base enumerator's icon and remapping
 * it against the current spin response. Base green or black ids are swapped for a random id from
 * the matching emerald set. A green emerald is then swapped again for a black one while global
 * progress sits at its top value.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne.Ext.Utils;
using ReelsEngine;
using System;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot287
{
    internal class Slot287IconEnumerator : DefaultIconEnumerator
    {
        private readonly IResponseProvider<SpinResponse> _spinResponse;
        private readonly Slot287RespinsConfig _respinConfig;
        private readonly Slot287CommonConfig _commonConfig;

        /// <summary>
        /// True only when the current response's global progress equals ProgressTop and the
        /// previous response is either absent or also at ProgressTop. With a top of 10, current 10
        /// and previous 9 gives false.
        /// </summary>
        private bool IsBeforeSuperReSpins =>
            _spinResponse.Current.GetProgressValue(_commonConfig.GlobalProgressId) == _commonConfig.ProgressTop &&
            (_spinResponse.Previous == null ||
             _spinResponse.Previous.GetProgressValue(_commonConfig.GlobalProgressId) == _commonConfig.ProgressTop);

        public Slot287IconEnumerator(IResponseProvider<SpinResponse> spinResponse, Slot287RespinsConfig respinConfig,
            Slot287CommonConfig commonConfig) : base(commonConfig.ReelCount, commonConfig.LineCount)
        {
            _spinResponse = spinResponse;
            _respinConfig = respinConfig;
            _commonConfig = commonConfig;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            return ReplaceIcons(reelIndex, enumerationIndex);
        }


        private int ReplaceIcons(int reelIndex, uint enumerationIndex)
        {
            var icon = base.GetNext(reelIndex, enumerationIndex);

            // With no current response no remapping is done and the base icon passes through
            // unchanged.
            if (_spinResponse.Current == null)
            {
                return icon;
            }

            if (icon == _respinConfig.BaseGreenIconId)
            {
                icon = _respinConfig.GreenEmeraldIcons.Item1.ToList().RandomElement();
            }
            else if (icon == _respinConfig.BaseBlackIconId)
            {
                icon = _respinConfig.BlackEmeraldIcons.Item1.ToList().RandomElement();
            }

            // Checked after the base swap, so a base green id can end as a black emerald.
            if (_respinConfig.GreenEmeraldIcons.Item1.Contains(icon) && IsBeforeSuperReSpins)
            {
                icon = _respinConfig.BlackEmeraldIcons.Item1.ToList().RandomElement();
            }

            return icon;
        }
    }
}
