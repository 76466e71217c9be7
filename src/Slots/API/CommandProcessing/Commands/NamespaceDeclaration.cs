// Slot270WatermarkComponent imports Slots.API.CommandProcessing.Commands and uses no type of it; this declares the namespace so the import resolves.
namespace Slots.API.CommandProcessing.Commands
{
}
