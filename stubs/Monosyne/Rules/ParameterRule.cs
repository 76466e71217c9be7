// Stand-in for the engine's Monosyne.Rules.ParameterRule: matches a ParamEvent that carries the given value.
using System.Collections.Generic;
using Monosyne.Events;

namespace Monosyne.Rules
{
    public class ParameterRule<T> : AbstractRule
    {
        private readonly T _param;

        public ParameterRule(T param)
        {
            _param = param;
        }

        public override bool Test(Event e)
        {
            return e is ParamEvent<T> paramEvent && EqualityComparer<T>.Default.Equals(paramEvent.Param, _param);
        }
    }
}
