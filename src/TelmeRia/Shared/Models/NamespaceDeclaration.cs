// MiniGame1 (010) imports TelmeRia.Shared.Models and uses no type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Shared.Models
{
}
