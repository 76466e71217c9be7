/*
 * Writes the prize values of one fixed paytable entry from the start-game response into numbered
 * text nodes of the paytable popup.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;
using TelmeRia.Slot.Footer;
using ContentSystem;
using Monosyne.Scene.V3;
using Slots.Common.Machines;
using Slots.Common.Resources;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot237
{
    public class Slot237DynamicPaytablePopup : DynamicPaytablePopup
    {
        /// <summary>
        /// The paytable key whose prizes are written into the fs_txt_ texts.
        /// </summary>
        private const int ICON_ID_WITH_FS_COUNTS = 29;

        public Slot237DynamicPaytablePopup(ContainerNode node)
            : base(node)
        {
        }

        public override void PostInitialize(StartGameResponse startGame, SpinResponse spinResponse)
        {
            // Prize i goes into node fs_txt_i; for example, three prizes fill fs_txt_0 to
            // fs_txt_2. Each prize index needs a matching text node in the scene.
            for (int i = 0; i < startGame.Paytable[ICON_ID_WITH_FS_COUNTS].Prizes.Count; i++)
            {
                _sceneObject.FindById<AbstractTextRendererNode>($"fs_txt_{i}").TextRenderer.Text = startGame.Paytable[ICON_ID_WITH_FS_COUNTS].Prizes[i].ToString();
            }
        }
    }
}
