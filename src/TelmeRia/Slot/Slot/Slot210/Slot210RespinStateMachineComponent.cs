/*
 * Rewrites each reel of a respin response's ViewReels in place before the response is returned; a
 * null response passes through untouched. A short reel whose cells 1 and 2 hold the same tall
 * icon, with cell 3 different, gets that icon copied into cell 0. Otherwise, if the first checked
 * cell (1 on short reels, 0 on others) is tall and the next cell isn't, that cell becomes 2, and
 * on short reels cell 0 becomes a random low icon. Any other short reel gets a random low icon in
 * cell 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210RespinStateMachineComponent : RespinStateMachineComponent
    {
        private readonly Random _random = new Random();

        public override async Task<SpinResponse> DoRequest()
        {
            var response = await base.DoRequest();
            if (response != null)
            {
                for (var reel = 0; reel < response.ViewReels.Count; reel++)
                {
                    UpdateReelIcons(reel, response.ViewReels[reel]);
                }
            }

            return response;
        }

        private void UpdateReelIcons(int reel, List<int> icons)
        {
            // Short reels are read at indices up to 3 and others at indices up to 1, so each reel
            // needs at least that many cells.
            bool isShortReel = Slot210Constants.ShortReels.Contains(reel);
            if (ShouldSubstituteEmptyWithTall(isShortReel, icons))
            {
                icons[0] = icons[1];
            }
            else if (IsOneCellFromTall(isShortReel, icons))
            {
                if (isShortReel)
                {
                    icons[1] = 2;
                    icons[0] = GenLowIcon();
                }
                else
                {
                    icons[0] = 2;
                }
            }
            else if (isShortReel)
            {
                icons[0] = GenLowIcon();
            }
        }

        private int GenLowIcon()
        {
            // Uniform pick from LowIconIds using this component's own Random instance.
            int index = _random.Next(Slot210Constants.LowIconIds.Length);
            return Slot210Constants.LowIconIds[index];
        }

        private bool IsOneCellFromTall(bool isShortReel, List<int> reel)
        {
            int index = isShortReel ? 1 : 0;
            return Slot210Constants.TallIconsIds.Contains(reel[index]) && !Slot210Constants.TallIconsIds.Contains(reel[index + 1]);
        }

        private bool ShouldSubstituteEmptyWithTall(bool isShortReel, List<int> reel)
        {
            return isShortReel && reel[1] == reel[2] && reel[1] != reel[3] && Slot210Constants.TallIconsIds.Contains(reel[1]);
        }
    }
}
