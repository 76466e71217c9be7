/*
 * Abstract paytable popup that adds a PostInitialize hook, which each subclass must implement to
 * fill its content from the start-game and spin responses.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Scene.V3;
namespace ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3
{
    public abstract class DynamicPaytablePopup : PaytablePopup
    {
        public DynamicPaytablePopup(ContainerNode node) : base(node)
        {
        }

        public abstract void PostInitialize(StartGameResponse startGame, SpinResponse spinResponse);
    }
}
