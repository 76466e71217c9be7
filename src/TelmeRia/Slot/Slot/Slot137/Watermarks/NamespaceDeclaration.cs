// Slot270WatermarkComponent and Slot270WatermarkController import TelmeRia.Slot.Slot.Slot137.Watermarks; the watermark engine they use stands in TelmeRia.Shared.Slot.Watermarks, which they and the builder modules import. This declares the namespace so the import resolves.
namespace TelmeRia.Slot.Slot.Slot137.Watermarks
{
}
