// Bonus283ScreenUiControl names Slots.Common.Support.AutofacConstants in an alias and uses no member of it; this
// declares the type so the alias resolves.
namespace Slots.Common.Support
{
    public static class AutofacConstants
    {
    }
}
