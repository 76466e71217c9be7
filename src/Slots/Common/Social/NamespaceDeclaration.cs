// The AdWords service of the Google build imports Slots.Common.Social and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Social
{
}
