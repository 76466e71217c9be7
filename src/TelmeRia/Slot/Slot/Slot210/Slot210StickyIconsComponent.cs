/*
 * Draws an overlay of icons on two reels while a sticky feature lasts. Initialize creates an icons
 * node with draw order 2 and attaches it under the scene node found by the holder name. The
 * selection event fills this node and the End event empties it, so Initialize must run before
 * either handler.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Core.ReelsSceneObjects;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Slot.Slot.Slot210.Events;
using TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210StickyIconsComponent
        : ListenerSlotComponent,
          IListener<Slot210Events.SelectedStickyWilds>,
          IListener<End>
    {
        private readonly ISlot210Helper _helper;
        private readonly string _iconsHolderName;

        private IconsNode _stickyWildsIconsScene;

        public Slot210StickyIconsComponent(ISlot210Helper helper, string iconsHolderName)
        {
            _helper = helper;
            _iconsHolderName = iconsHolderName;
        }

        public override void Initialize()
        {
            base.Initialize();

            _stickyWildsIconsScene = new IconsNode(MachineEnvironment.Game);

            _stickyWildsIconsScene.DrawOrder = 2;

            var reelsGroup = MachineEnvironment.SlotScene.FindById(_iconsHolderName);

            reelsGroup.AddChild(_stickyWildsIconsScene);
        }

        public void Handle(Slot210Events.SelectedStickyWilds message)
        {
            // Adds six entries, for reel indexes 1 and 3 on rows 0 to 2; nothing is cleared here,
            // so each further selection event adds six more entries until End.
            for (int i = 0; i < 3; i++)
            {
                _stickyWildsIconsScene.DrawableIcons.Add(_helper.GetIconInfo(1, i, 2));
                _stickyWildsIconsScene.DrawableIcons.Add(_helper.GetIconInfo(3, i, 2));
            }

            // After filling, icon 2's event state is set to "idle"; the End handler sets it back
            // to "default".
            _helper.PostIconEvent(2, "idle");
        }

        public void Handle(End message)
        {
            _stickyWildsIconsScene.DrawableIcons.Clear();
            _helper.PostIconEvent(2, "default");
        }
    }
}
