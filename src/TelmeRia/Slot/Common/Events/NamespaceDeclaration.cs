// BaseFooterComponent and Slot270WatermarkComponent import TelmeRia.Slot.Common.Events and use no
// type of it; this declares the namespace so the imports resolve.
namespace TelmeRia.Slot.Common.Events
{
}
