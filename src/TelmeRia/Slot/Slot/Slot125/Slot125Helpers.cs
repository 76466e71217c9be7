/*
 * Holds per-icon data records, an immutable triple of reel icon ids, a pooled provider of
 * ActionActivator instances, and fixed game constants. The provider hands out one activator per
 * StartAction call, taking it from a stack or creating one, binds the action to it and starts it.
 * When the action raises Done, the activator leaves the active list and goes back onto the stack.
 * AllAnimationsCompleted fires each time the active list becomes empty.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.Common;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Common.Denomination;

namespace TelmeRia.Slot.Slot.Slot125
{
    /// <summary>
    /// Per-icon record that bundles the bet, animation elements, sound, activator and the icon-id
    /// triples used for regular and free spins.
    /// </summary>
    internal class IconInfo
    {
        public bool IsActive = false;
        public double Bet;
        public AnimElement Icon;
        public AnimElement Effect;
        public AnimElement Jackpot;
        public ISoundPlayerWrapper Sound;
        public ActionActivator ActionActivator;
        public ReelIconInfo RegularSpinReelIconsIds;
        public ReelIconInfo FreeSpinReelIconsIds;
        public List<IconIndex> ReelIcons;
    }

    /// <summary>
    /// The constructor assigns the ids by position: r to RegularId, g to GoldenId, f to
    /// FakeGoldenId.
    /// </summary>
    public struct ReelIconInfo
    {
        public readonly int RegularId;
        public readonly int GoldenId;
        public readonly int FakeGoldenId;

        public ReelIconInfo(int r, int g, int f)
        {
            RegularId = r;
            GoldenId = g;
            FakeGoldenId = f;
        }
    }

    internal class Slot125ActionActivatorProvider
    {
        public event System.Action AllAnimationsCompleted;

        private readonly IFramePulse _framePulse;
        /// <summary>
        /// An activator sits either in this pool or in _activeActivators, from GetActionActivator
        /// until ReturnActivator moves it back.
        /// </summary>
        private readonly Stack<ActionActivator> _availableActivators = new Stack<ActionActivator>();
        private readonly List<ActionActivator> _activeActivators = new List<ActionActivator>();

        public Slot125ActionActivatorProvider(IFramePulse framePulse)
        {
            _framePulse = framePulse;
        }

        public void Stop()
        {
            _activeActivators.ForEach(x => x.Stop());
        }

        public void End()
        {
            // Iterates over a copy, so activators removed from the active list during the loop
            // through ReturnActivator don't break the enumeration.
            _activeActivators.ToList().ForEach(x => x.End());
        }

        public void Pause(bool paused)
        {
            _activeActivators.ForEach(x => x.Pause = paused);
        }

        /// <summary>
        /// True while at least one started action has not yet raised Done.
        /// </summary>
        public bool Started { get { return _activeActivators.Count > 0; } }

        public void StartAction(AbstractIntervalAction action, System.Action doneAction = null)
        {
            var activator = GetActionActivator();

            // Declared before it is assigned so the lambda can refer to itself and unsubscribe
            // after its first run. A reused action then won't return the same activator twice.
            System.Action onDone = null;
            onDone = () =>
            {
                doneAction?.Invoke();
                ReturnActivator(activator);
                action.Done -= onDone;
            };

            // Subscribing before Start means Done is handled even if it is raised during Start.
            action.Done += onDone;
            activator.Action = action;
            activator.Start();
        }

        private ActionActivator GetActionActivator()
        {
            // The pool grows on demand and is never trimmed.
            if (_availableActivators.Count == 0)
                _availableActivators.Push(new ActionActivator(_framePulse));

            var activator = _availableActivators.Pop();
            _activeActivators.Add(activator);
            return activator;
        }

        private void ReturnActivator(ActionActivator activator)
        {
            _activeActivators.Remove(activator);
            
            // Raised before the activator is pushed back, so a handler that calls StartAction here
            // finds the stack one short and may create a new activator.
            if (_activeActivators.Count == 0)
                AllAnimationsCompleted?.Invoke();

            _availableActivators.Push(activator);
        }
    }

    public static class Slot125Constants
    {
        public const int RegularLineCount = 3;
        public const int RegularReelCount = 5;
        
        public const int FreeSpinLineCount = 5;
        public const int FreeSpinReelCount = 5;
        
        public const int RegularEngineIndex = 0;
        public const int FreeSpinEngineIndex = 1;

        public const int ScatterIconId = 1;
        public const int FreeSpinsScatterIconId = 34;
        
        public const int WildIconId = 2;
        public const int FreeSpinsWildIconId = 18;

        public const string DefaultStateName = "default";

        /// <summary>
        /// Five progressive jackpot indices, 0 through 4.
        /// </summary>
        public static readonly IList<int> JackpotProgressiveIds = new int[] { 0, 1, 2, 3, 4 };
    }
}
