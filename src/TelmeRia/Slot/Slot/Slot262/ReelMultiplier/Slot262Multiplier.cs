/*
 * Drives one reel's multiplier display. The constructor finds the holder node named by the reel
 * index and its free-spin, respin, text and line children. SetMultiplier stores the value and
 * writes it to every text. UpdateState and the animation getters map that stored value to a state
 * name, so SetMultiplier must run before them for the visuals to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal class Slot262Multiplier: ISlot262Multiplier
    {
        /// <summary>
        /// Holder id format: reel 3 gives "number_3".
        /// </summary>
        private const string MultiplierPattern = "number_{0}";
        
        private readonly int _reel;
        private readonly AbstractNode _holder;
        private readonly AbstractNode _freeSpinsHolder;
        private readonly AbstractNode _reSpinsHolder;
        private readonly IReadOnlyList<AbstractTextRendererNode> _texts;
        private readonly IReadOnlyList<ControlNode> _fsLines;
        /// <summary>
        /// Threshold and state-name pairs, checked in list order by GetStateForMultiplier. The list
        /// must hold at least one entry.
        /// </summary>
        private readonly IList<Tuple<int, string>> _states;
        private int _multiplier;
        
        public Slot262Multiplier(GameComponent scene, int reel, IList<Tuple<int, string>> states)
        {
            _reel = reel;
            _states = states;
            
            var holderId = string.Format(MultiplierPattern, reel);
            _holder = scene.FindById<AbstractNode>(holderId);
            _freeSpinsHolder = _holder.FindById<AbstractNode>("freespins");
            _reSpinsHolder = _holder.FindById<AbstractNode>("respins");
            _texts = _holder.FindAllById<AbstractTextRendererNode>("txt");
            // Collects the free-spin line nodes matching "line_{0}", starting at index 0.
            // UpdateState addresses them by their position in this list.
            _fsLines = _freeSpinsHolder.FindAllByPattern<ControlNode>("line_{0}", 0).ToList();
        }
        
        public void SetMultiplier(int multiplier)
        {
            _multiplier = multiplier;
            _texts.ForEach(x => x.TextRenderer.Text = multiplier + "x");
        }

        /// <summary>
        /// Returns the name of the first pair whose threshold is at or below the multiplier, so
        /// thresholds must run from high to low. With (10,"a"),(5,"b"),(1,"c"), a multiplier of 7
        /// skips 10 and gives "b". When nothing matches, as with 0 here, the last name is used. An
        /// empty list makes Last() throw.
        /// </summary>
        private string GetStateForMultiplier()
        {
            for (var i = 0; i < _states.Count; i++)
            {
                if (_multiplier >= _states[i].Item1)
                {
                    return _states[i].Item2;
                }
            }

            return _states.Last().Item2;
        }
        

        public void UpdateState(int maxAllowedReel)
        {
            // Reels past the allowed index get only the inactive event; their respin and line
            // children keep their previous states.
            if (_reel > maxAllowedReel)
            {
                _holder.PostStateMachineEvent("inactive");
                return;
            }

            var state = GetStateForMultiplier();
            _holder.PostStateMachineEvent(state);
            _reSpinsHolder.PostStateMachineEvent(state + "_respin");
            for (var i = 0; i < _fsLines.Count; i++)
            {
                _fsLines[i].PostStateMachineEvent(state + "_line_" + i);    
            }
        }

        public AbstractIntervalAction GetFreeSpinsMultiplierAnimation(int line)
        {
            var state = GetStateForMultiplier();
            return _freeSpinsHolder.FindById<AbstractNode>("line_" + line)
                .FindById<AbstractNode>(state)
                .GetAnimation("show");
        }

        public AbstractIntervalAction GetReSpinsMultiplierAnimation()
        {
            var state = GetStateForMultiplier();
            return _reSpinsHolder
                .FindById<AbstractNode>(state)
                .GetAnimation("show");
        }

        public AbstractIntervalAction GetMultiplierResetAnimation()
        {
            return _holder.GetAnimation("reset_number");
        }
    }
}
