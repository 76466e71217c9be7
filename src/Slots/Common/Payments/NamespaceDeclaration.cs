// BoardChallengeGameUiControlFactoryBase, BoardGameUiControlFactoryResolver import Slots.Common.Payments and use
// no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Payments
{
}
