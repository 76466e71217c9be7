// Stand-in for the engine's Monosyne.Entities.Filter: the components an entity must all carry to match.
using System.Linq;

namespace Monosyne.Entities
{
    public class Filter
    {
        private readonly Index[] _indexes;

        public Filter(Index[] indexes)
        {
            _indexes = indexes;
        }

        public bool Matches(Entity entity) => _indexes.All(entity.Has);
    }
}
