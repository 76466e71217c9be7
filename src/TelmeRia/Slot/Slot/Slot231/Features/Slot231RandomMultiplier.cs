/*
 * Plays the multiplier reveal as one sequence: the popup is shown, five random teaser values
 * flash, the real multiplier plays its "_win" animation, and the popup is hidden. Scene nodes are
 * looked up lazily on first use. If the current response has no multiplier, the result is an empty
 * action.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public class Slot231RandomMultiplier : ISlot231RandomFeatureProcessor
    {
        /// <summary>
        /// Values at or above this threshold use the "gold" animation states and lower values use
        /// "silver". For example, 20 gives "gold", 10 gives "silver" and a winning 50 gives
        /// "gold_win".
        /// </summary>
        private const int HighMultiplierThreshold = 20;
        private const int TeaseTimes = 5;
        
        private readonly ISlot231ResponseProvider _responseProvider;
        private readonly GameComponent _root;
        private AbstractNode _multiplierPopup;
        private AbstractNode _multipliersHolder;
        private List<AbstractTextRendererNode> _multiplierTexts;
        private readonly Random _random = new Random();
        /// <summary>
        /// These are the teaser values only; the real multiplier comes from the response and is not
        /// checked against this list.
        /// </summary>
        private readonly IReadOnlyList<int> _multipliers = new List<int> { 3, 5, 7, 10, 20, 50 };

        public Slot231RandomMultiplier(GameComponent root, ISlot231ResponseProvider responseProvider)
        {
            _root = root;
            _responseProvider = responseProvider;
        }

        public AbstractIntervalAction ShowFeature()
        {
            // The check reads the current response when ShowFeature is called, not when the action
            // runs, so the response must already be updated.
            if (_responseProvider.Current.IsMultiplier)
            {
                InsureInitialized();
                var actions = new List<AbstractIntervalAction>
                {
                    new FuncIntervalAction(() => _multiplierPopup.PostStateMachineEvent("show"))
                };
                actions.AddRange(Tease());
                // The real value is shown last, after the teasers, so the final label text is the
                // response multiplier.
                actions.Add(ShowWinMultiplier(_responseProvider.Current.Multiplier));
                actions.Add(new FuncIntervalAction(() => _multiplierPopup.PostStateMachineEvent("hide")));
                return new SequenceInterval(actions);
            }

            return new EmptyIntervalAction(0);
        }

        private AbstractIntervalAction ShowMultiplier(int value)
        {
            return ShowMultiplier(value, GetState(value));
        }
        
        private AbstractIntervalAction ShowWinMultiplier(int value)
        {
            return ShowMultiplier(value, GetState(value) + "_win");
        }

        private AbstractIntervalAction ShowMultiplier(int value, String state)
        {
            // The label text is set first so both labels show the value before the state animation
            // plays. The "empty" animation then resets the holder for the next value.
            return new SequenceInterval(
                new FuncIntervalAction(() => SetMultipliersValue(value)),
                _multipliersHolder.GetAnimation(state),
                _multipliersHolder.GetAnimation("empty"));
        }

        private string GetState(int value)
        {
            return value >= HighMultiplierThreshold ? "gold" : "silver";
        }

        private void InsureInitialized()
        {
            // Lookup runs only while both fields are still null, and all four node fields are
            // filled together, so later calls reuse the same nodes.
            if (_multiplierPopup == null && _multiplierTexts == null)
            {
                _multiplierPopup = _root.FindById<AbstractNode>("multi_popup");
                _multipliersHolder = _root.FindById<AbstractNode>("multi");
                _multiplierTexts = new List<AbstractTextRendererNode>();
                _multiplierTexts.Add(_root.FindById<AbstractTextRendererNode>("multi_txt_low"));
                _multiplierTexts.Add(_root.FindById<AbstractTextRendererNode>("multi_txt_high"));
            }
        }

        private void SetMultipliersValue(int multiplier)
        {
            foreach (var label in _multiplierTexts)
            {
                // Both the low and high labels get the same text; for example, 7 becomes "x7".
                label.TextRenderer.Text = string.Format("x{0}", multiplier);
            }
        }

        private List<AbstractIntervalAction> Tease()
        {
            var result = new List<AbstractIntervalAction>();
            int prev = -1;
            for (var i = 0; i < TeaseTimes; i++)
            {
                // Next(Count) returns an index from 0 to 5.
                var rnd = _random.Next(_multipliers.Count);
                if (rnd == prev)
                {
                    // A repeated index moves to the next one and wraps at the end, so prev 5 with
                    // rnd 5 becomes 0. This only stops back-to-back repeats; a value can still
                    // reappear later in the five teasers.
                    rnd = (rnd + 1) % _multipliers.Count;
                }
                result.Add(ShowMultiplier(_multipliers[rnd]));
                prev = rnd;
            }
            
            return result;
        }
    }
}
