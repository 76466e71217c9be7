/*
 * Holds the progression letters in the scene and changes their states: it resets all of them to
 * default, animates one when its icon lands, and colors those listed as dynamic icons in the
 * current response during recovery. Letters are built once, on first use, by index from the
 * letters holder, and an icon id becomes a list index by subtracting the configured shift.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    public class Slot286JackpotProgressionController
    {
        /// <summary>
        /// Letters indexed from 0 to n-1, where n is the sum of all group sizes (19 by default).
        /// </summary>
        private readonly Lazy<List<Slot286JackpotLetter>> _jackpotProgressions;
        private readonly Slot286JackpotProgressionConfig _progressionConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlotSceneProvider _slotSceneProvider;

        public Slot286JackpotProgressionController(
            ISlotSceneProvider slotSceneProvider, 
            IResponseProvider<SpinResponse> responseProvider,
            Slot286JackpotProgressionConfig progressionConfig)
        {
            _progressionConfig = progressionConfig;
            _slotSceneProvider = slotSceneProvider;
            _responseProvider = responseProvider;
            _jackpotProgressions = new Lazy<List<Slot286JackpotLetter>>(GetJackpotProgressions);
        }
        
        private List<Slot286JackpotLetter> GetJackpotProgressions()
        {
            var result = new List<Slot286JackpotLetter>();
            var jackpotProgressionHoldere = _slotSceneProvider.SlotScene
                .FindById<AbstractNode>(_progressionConfig.JackpotProgressionItemsHolder);

            // With the default sizes 4, 5, 5 and 5 this builds letter_0 to letter_18, in index
            // order.
            var count = _progressionConfig.JackpotProgressions.Select(i => i.Value).Sum();
            for (var i = 0; i < count; i++)
            {
                var node = jackpotProgressionHoldere.FindById<AbstractNode>(string.Format(_progressionConfig.JackpotProgressionItem, i));
                result.Add(new Slot286JackpotLetter(node, i));
            }

            return result;
        }

        
        public void ResetProgression()
        {
            _jackpotProgressions.Value.ForEach(i => i.SetDefaultState());
        }
        
        public Task AnimAsync(int iconId, CancellationToken token)
        {
            // E.g. icon 27 with shift 23 gives index 4; an id below the shift or past the last
            // letter throws ArgumentOutOfRangeException from the list indexer.
            var index = iconId - _progressionConfig.JackpotProgressionShift; // Shift to array index
            return _jackpotProgressions.Value[index].AnimAsync(token);
        }
        
        public void RecoverProgression()
        {
            // A missing response or a null dynamic icon list leaves every letter as it is.
            var dynamicIcons = _responseProvider.Current?.GetDynamicIcons();
            if (dynamicIcons != null)
            {
                foreach (var dynamicIcon in dynamicIcons)
                {
                    // Only colors the listed letters; letters not listed are not reset here.
                    SetColorState(dynamicIcon.id);
                }
            }
        }

        private void SetColorState(int iconId)
        {
            var index = iconId - _progressionConfig.JackpotProgressionShift; // Shift to array index
            _jackpotProgressions.Value[index].SetColorState();
        }
    }
}
