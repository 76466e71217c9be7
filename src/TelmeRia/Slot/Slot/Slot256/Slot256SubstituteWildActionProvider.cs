/*
 * Creates the action that reveals substituted wilds. It first writes each dynamic icon from the
 * current response into the reel engine, then plays the "transition" animation on those icons.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot256
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class Slot256SubstituteWildActionProvider : ISlotActionProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IReelEngine _reelEngine;

        public Slot256SubstituteWildActionProvider(IResponseProvider<SpinResponse> responseProvider,
            IReelEngine reelEngine)
        {
            _responseProvider = responseProvider;
            _reelEngine = reelEngine;
        }

        public AbstractIntervalAction GetAction()
        {
            // The icons are read once when the action is built, so later changes to the response
            // do not affect this action.
            var icons = _responseProvider.Current.GetDynamicIconIndexes();
            // The sequence makes the icon ids update before the transition animation starts on
            // those cells.
            return new SequenceInterval(
                new FuncIntervalAction(() => { icons.ForEach(i => _reelEngine.SetIconId(i)); }, true),
                _reelEngine.GetIconAnimation(icons, "transition"));
        }
    }
}
