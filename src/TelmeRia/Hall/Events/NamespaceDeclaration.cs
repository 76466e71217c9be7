// MiniGame179Chest imports TelmeRia.Hall.Events and uses no type of it; this declares the namespace so the
// import resolves.
namespace TelmeRia.Hall.Events
{
}
