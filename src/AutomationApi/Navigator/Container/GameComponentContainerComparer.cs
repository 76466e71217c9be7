/*
 * Container equality based on the wrapped source: two containers are equal when their Source is
 * the same object, because == on object compares references. The hash comes from that source.
 */
using System.Collections.Generic;

namespace AutomationApi.Navigator.Container
{
    internal class GameComponentContainerComparer : IEqualityComparer<IGameComponentContainer>
    {
        public bool Equals(IGameComponentContainer x, IGameComponentContainer y)
        {
            return x.Source == y.Source;
        }

        public int GetHashCode(IGameComponentContainer obj)
        {
            return obj.Source.GetHashCode();
        }
    }
}
