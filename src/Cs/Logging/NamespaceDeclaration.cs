// BaseFooterComponent imports Cs.Logging and uses no type of it (its logging is XLog's); this
// declares the namespace so the import resolves.
namespace Cs.Logging
{
}
