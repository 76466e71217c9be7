/*
 * Popup for the choose-feature scene. Once PostInitialize is called, it finds its free-spin and
 * respin text nodes by id and writes the two counts into them as plain integers.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot191
{
    [SlotResource("slot/popups/choosefeature/scene.object")]
    internal class Slot191ScatterPopup : Shared.Slot.ScatterGameSelector.Popup.ScatterGameSelectorPopup
    {
        private const string FreeSpinsTextName = "fs_counter";
        private const string RespinsTextName = "respin_number";
        private BitmapTextNode _freeSpinsText;
        private BitmapTextNode _respinsText;
        
        public Slot191ScatterPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Looks up both nodes on each call before setting their text, so calling it again simply
        /// overwrites the counts.
        /// </summary>
        public void PostInitialize(int freeSpinCount, int respinCount)
        {
            _freeSpinsText = _sceneObject.FindById<BitmapTextNode>(FreeSpinsTextName);
            _respinsText = _sceneObject.FindById<BitmapTextNode>(RespinsTextName);
            _freeSpinsText.TextRenderer.Text = freeSpinCount.ToString();
            _respinsText.TextRenderer.Text = respinCount.ToString();
        }
    }
}
