// MiniGame30 (010) imports TelmeRia.Shared.Bonus.Messages and uses no type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Shared.Bonus.Messages
{
}
