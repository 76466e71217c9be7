using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.ReponseModifiers
{
    /// <summary>
    /// Several modifiers as one: each modifies the response in the order given, so a later one sees
    /// what the earlier ones changed.
    /// </summary>
    public class CompositeResponseModifier<TResponse> : IResponseModifier<TResponse>
    {
        private readonly IReadOnlyList<IResponseModifier<TResponse>> _modifiers;

        public CompositeResponseModifier(params IResponseModifier<TResponse>[] modifiers)
        {
            _modifiers = modifiers;
        }

        public void Modify(TResponse current, TResponse previous)
        {
            foreach (var modifier in _modifiers)
                modifier.Modify(current, previous);
        }
    }
}
