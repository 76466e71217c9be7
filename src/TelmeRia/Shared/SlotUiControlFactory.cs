using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Screen;

namespace TelmeRia.Shared
{
    /// <summary>
    /// The control factory of a running slot machine: builds the machine's popups and panels from
    /// their scene resources, the same way as the common factory.
    /// </summary>
    public class SlotUiControlFactory : UiControlFactory, SlotUiControlFactory.IRegularUiControlFactory
    {
        public SlotUiControlFactory(Game game) : base(game)
        {
        }

        /// <summary>
        /// The factory as Slot279's particles controller takes it: a control built and initialized.
        /// </summary>
        public interface IRegularUiControlFactory
        {
            Task<T> CreateAndInitializeAsync<T>(CancellationToken token, params object[] attributeValues) where T : UiControl;
        }
    }
}
