// BaseSlotPopup, GroupChallengeContainer import Slots.Common.Exceptions and use no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Exceptions
{
}
