using Monosyne;
using Slots.Common.Screen;

namespace TelmeRia.Shared
{
    /// <summary>
    /// The control factory of a running slot machine: builds the machine's popups and panels from
    /// their scene resources, the same way as the common factory.
    /// </summary>
    public class SlotUiControlFactory : UiControlFactory
    {
        public SlotUiControlFactory(Game game) : base(game)
        {
        }
    }
}
