/*
 * Identifies a transition by source id, target id and transition type. As a struct without its own
 * Equals, it compares field by field when used as a dictionary key. Two indexes built from equal
 * strings and the same type therefore match.
 */
using System;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame.GenericStateMachine
{
    public struct TransitionIndex
    {
        public readonly string From;
        public readonly string To;
        public readonly Type TransitionType;

        public TransitionIndex(string from, string to, Type transitionType)
        {
            TransitionType = transitionType;
            From = from;
            To = to;
        }

        /// <summary>
        /// Same as the constructor, with the type taken from T.
        /// </summary>
        public static TransitionIndex FromType<T>(string from, string to) where T : AbstractTransition
        {
            return new TransitionIndex(from, to, typeof(T));
        }
    }
}
