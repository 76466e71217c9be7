/*
 * A popup layout for a two-screen bonus game, tied by its attribute to the bonusGame.object scene
 * resource. Its fields hold the nodes of that scene: a start node, two sound nodes, ten
 * placeholder nodes, and for each of the two screens a wheel, a pointer, a win text and 24 wheel
 * items with their prize nodes. Callers reach the two wheels and the two screens through list
 * properties that always return them in screen-0-then-screen-1 order, so index i of either list
 * belongs to the same screen. The start animation is run by posting a state-machine event, built
 * from a state id, to the start node and returning that call's task for the caller to await.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Buttons;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using TelmeRia.Core.UserInterface.WhatsApp;
using XLog;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    [DynamicSceneResource("SlotBonuses/Bonus{283}/bonusGame.object", SceneAspect.scene)]
    public partial class Bonus283ScreenUiControl
        : PopupV3Layout<ExternalBonusGameScreenResult>,
          IExternalBonusGameScreen
    {
        #region Fields

        /// <summary>
        /// Target of RunStartAnimationAsync: each state id a caller passes becomes an
        /// "anim_&lt;id&gt;" event posted to this node's state machine, so the ids passed and the
        /// events this node handles have to correspond.
        /// </summary>
        protected ControlNode _bonusGameStart;
        /// <summary>
        /// Background sound node. Unlike _wheelSpinSound it has no public accessor in this class,
        /// so only this class and subclasses reach it.
        /// </summary>
        protected ControlNode _backgroundSound;
        /// <summary>
        /// Exposed read-only through WheelSpinSound, which returns this field as it stands at the
        /// time of the read.
        /// </summary>
        protected ControlNode _wheelSpinSound;
        /// <summary>
        /// The only field typed as RenderStatesNode rather than a control or text node; like the
        /// other non-public fields it has no accessor here.
        /// </summary>
        protected RenderStatesNode _flyItemsEndHolders;

        /// <summary>
        /// Separate from _screen_0 and _screen_1: ScreenObjectList does not include this node.
        /// </summary>
        protected ControlNode _screenStates;

        /// <summary>
        /// Placeholders are named by two indices. The first runs 3 down to 0, and the group for
        /// first index n holds n+1 nodes (4, 3, 2, 1), ten in all. None of them appear in the list
        /// properties.
        /// </summary>
        protected ControlNode _placeHolder_3_3;
        protected ControlNode _placeHolder_3_2;
        protected ControlNode _placeHolder_3_1;
        protected ControlNode _placeHolder_3_0;

        /// <summary>
        /// Group for first index 2: three nodes, second index 0 to 2.
        /// </summary>
        protected ControlNode _placeHolder_2_2;
        protected ControlNode _placeHolder_2_1;
        protected ControlNode _placeHolder_2_0;

        /// <summary>
        /// Group for first index 1: two nodes.
        /// </summary>
        protected ControlNode _placeHolder_1_1;
        protected ControlNode _placeHolder_1_0;

        /// <summary>
        /// Single node for first index 0, ending the four-three-two-one pattern.
        /// </summary>
        protected ControlNode _placeHolder_0_0;

        /// <summary>
        /// Root node of screen 1; ScreenObjectList returns it second, at index 1.
        /// </summary>
        protected ControlNode _screen_1;

        /// <summary>
        /// Root node of screen 0; ScreenObjectList returns it first, at index 0, even though it is
        /// declared after _screen_1.
        /// </summary>
        protected ControlNode _screen_0;

        /// <summary>
        /// Win animation popup node, protected and without an accessor in this class.
        /// </summary>
        protected ControlNode _winAnimationPopup;

        /// <summary>
        /// Wheel of screen 1; WheelObjectList puts it at index 1, matching _screen_1 at index 1 of
        /// ScreenObjectList.
        /// </summary>
        protected ControlNode _screen_1Wheel;

        /// <summary>
        /// Wheel of screen 0; index 0 of WheelObjectList.
        /// </summary>
        protected ControlNode _screen_0Wheel;

        /// <summary>
        /// Pointer nodes, one per screen. WheelObjectList returns only the two wheels, not these
        /// pointers.
        /// </summary>
        protected ControlNode _screen_1Pointer;

        protected ControlNode _screen_0Pointer;
        /// <summary>
        /// Win text of screen 1, typed BitmapTextNode, whereas the prize value texts below use
        /// MultilineBitmapTextNode.
        /// </summary>
        protected BitmapTextNode _screen_1win_text;
        /// <summary>
        /// Win text of screen 0, the counterpart of _screen_1win_text.
        /// </summary>
        protected BitmapTextNode _screen_0win_text;

        /// <summary>
        /// Wheel items use indices 0 through 23: 24 per wheel and 48 in all, declared as
        /// screen-1/screen-0 pairs for each index. Item k of one wheel and item k of the other
        /// differ in name only by the screen digit.
        /// </summary>
        protected ControlNode _screen_1WheelItem_0;
        protected ControlNode _screen_0WheelItem_0;

        protected ControlNode _screen_1WheelItem_1;
        protected ControlNode _screen_0WheelItem_1;

        protected ControlNode _screen_1WheelItem_2;
        protected ControlNode _screen_0WheelItem_2;

        protected ControlNode _screen_1WheelItem_3;
        protected ControlNode _screen_0WheelItem_3;

        protected ControlNode _screen_1WheelItem_4;
        protected ControlNode _screen_0WheelItem_4;

        protected ControlNode _screen_1WheelItem_5;
        protected ControlNode _screen_0WheelItem_5;

        protected ControlNode _screen_1WheelItem_6;
        protected ControlNode _screen_0WheelItem_6;

        protected ControlNode _screen_1WheelItem_7;
        protected ControlNode _screen_0WheelItem_7;

        protected ControlNode _screen_1WheelItem_8;
        protected ControlNode _screen_0WheelItem_8;

        protected ControlNode _screen_1WheelItem_9;
        protected ControlNode _screen_0WheelItem_9;

        protected ControlNode _screen_1WheelItem_10;
        protected ControlNode _screen_0WheelItem_10;

        protected ControlNode _screen_1WheelItem_11;
        protected ControlNode _screen_0WheelItem_11;

        protected ControlNode _screen_1WheelItem_12;
        protected ControlNode _screen_0WheelItem_12;

        protected ControlNode _screen_1WheelItem_13;
        protected ControlNode _screen_0WheelItem_13;

        protected ControlNode _screen_1WheelItem_14;
        protected ControlNode _screen_0WheelItem_14;

        protected ControlNode _screen_1WheelItem_15;
        protected ControlNode _screen_0WheelItem_15;

        protected ControlNode _screen_1WheelItem_16;
        protected ControlNode _screen_0WheelItem_16;

        protected ControlNode _screen_1WheelItem_17;
        protected ControlNode _screen_0WheelItem_17;

        protected ControlNode _screen_1WheelItem_18;
        protected ControlNode _screen_0WheelItem_18;

        protected ControlNode _screen_1WheelItem_19;
        protected ControlNode _screen_0WheelItem_19;

        protected ControlNode _screen_1WheelItem_20;
        protected ControlNode _screen_0WheelItem_20;

        protected ControlNode _screen_1WheelItem_21;
        protected ControlNode _screen_0WheelItem_21;

        protected ControlNode _screen_1WheelItem_22;
        protected ControlNode _screen_0WheelItem_22;

        protected ControlNode _screen_1WheelItem_23;
        protected ControlNode _screen_0WheelItem_23;

        /// <summary>
        /// Prize tier 0 of every screen-1 item, named _screen_1WheelItem_&lt;k&gt;prize_0 with k
        /// from 0 to 23. It is the only prize tier held as ContainerNode; tiers 1 to 3 are
        /// ControlNode.
        /// </summary>
        protected ContainerNode _screen_1WheelItem_0prize_0;
        protected ContainerNode _screen_1WheelItem_1prize_0;
        protected ContainerNode _screen_1WheelItem_2prize_0;
        protected ContainerNode _screen_1WheelItem_3prize_0;
        protected ContainerNode _screen_1WheelItem_4prize_0;
        protected ContainerNode _screen_1WheelItem_5prize_0;
        protected ContainerNode _screen_1WheelItem_6prize_0;
        protected ContainerNode _screen_1WheelItem_7prize_0;
        protected ContainerNode _screen_1WheelItem_8prize_0;
        protected ContainerNode _screen_1WheelItem_9prize_0;
        protected ContainerNode _screen_1WheelItem_10prize_0;
        protected ContainerNode _screen_1WheelItem_11prize_0;
        protected ContainerNode _screen_1WheelItem_12prize_0;
        protected ContainerNode _screen_1WheelItem_13prize_0;
        protected ContainerNode _screen_1WheelItem_14prize_0;
        protected ContainerNode _screen_1WheelItem_15prize_0;
        protected ContainerNode _screen_1WheelItem_16prize_0;
        protected ContainerNode _screen_1WheelItem_17prize_0;
        protected ContainerNode _screen_1WheelItem_18prize_0;
        protected ContainerNode _screen_1WheelItem_19prize_0;
        protected ContainerNode _screen_1WheelItem_20prize_0;
        protected ContainerNode _screen_1WheelItem_21prize_0;
        protected ContainerNode _screen_1WheelItem_22prize_0;
        protected ContainerNode _screen_1WheelItem_23prize_0;

        /// <summary>
        /// Prize tier 0 for the 24 items of screen 0, the same pattern as the screen-1 block above.
        /// </summary>
        protected ContainerNode _screen_0WheelItem_0prize_0;
        protected ContainerNode _screen_0WheelItem_1prize_0;
        protected ContainerNode _screen_0WheelItem_2prize_0;
        protected ContainerNode _screen_0WheelItem_3prize_0;
        protected ContainerNode _screen_0WheelItem_4prize_0;
        protected ContainerNode _screen_0WheelItem_5prize_0;
        protected ContainerNode _screen_0WheelItem_6prize_0;
        protected ContainerNode _screen_0WheelItem_7prize_0;
        protected ContainerNode _screen_0WheelItem_8prize_0;
        protected ContainerNode _screen_0WheelItem_9prize_0;
        protected ContainerNode _screen_0WheelItem_10prize_0;
        protected ContainerNode _screen_0WheelItem_11prize_0;
        protected ContainerNode _screen_0WheelItem_12prize_0;
        protected ContainerNode _screen_0WheelItem_13prize_0;
        protected ContainerNode _screen_0WheelItem_14prize_0;
        protected ContainerNode _screen_0WheelItem_15prize_0;
        protected ContainerNode _screen_0WheelItem_16prize_0;
        protected ContainerNode _screen_0WheelItem_17prize_0;
        protected ContainerNode _screen_0WheelItem_18prize_0;
        protected ContainerNode _screen_0WheelItem_19prize_0;
        protected ContainerNode _screen_0WheelItem_20prize_0;
        protected ContainerNode _screen_0WheelItem_21prize_0;
        protected ContainerNode _screen_0WheelItem_22prize_0;
        protected ContainerNode _screen_0WheelItem_23prize_0;

        /// <summary>
        /// Prize tier 1 of screen 1. With tiers 0, 2 and 3, each item has four prize nodes: 96 per
        /// wheel and 192 in all.
        /// </summary>
        protected ControlNode _screen_1WheelItem_0prize_1;
        protected ControlNode _screen_1WheelItem_1prize_1;
        protected ControlNode _screen_1WheelItem_2prize_1;
        protected ControlNode _screen_1WheelItem_3prize_1;
        protected ControlNode _screen_1WheelItem_4prize_1;
        protected ControlNode _screen_1WheelItem_5prize_1;
        protected ControlNode _screen_1WheelItem_6prize_1;
        protected ControlNode _screen_1WheelItem_7prize_1;
        protected ControlNode _screen_1WheelItem_8prize_1;
        protected ControlNode _screen_1WheelItem_9prize_1;
        protected ControlNode _screen_1WheelItem_10prize_1;
        protected ControlNode _screen_1WheelItem_11prize_1;
        protected ControlNode _screen_1WheelItem_12prize_1;
        protected ControlNode _screen_1WheelItem_13prize_1;
        protected ControlNode _screen_1WheelItem_14prize_1;
        protected ControlNode _screen_1WheelItem_15prize_1;
        protected ControlNode _screen_1WheelItem_16prize_1;
        protected ControlNode _screen_1WheelItem_17prize_1;
        protected ControlNode _screen_1WheelItem_18prize_1;
        protected ControlNode _screen_1WheelItem_19prize_1;
        protected ControlNode _screen_1WheelItem_20prize_1;
        protected ControlNode _screen_1WheelItem_21prize_1;
        protected ControlNode _screen_1WheelItem_22prize_1;
        protected ControlNode _screen_1WheelItem_23prize_1;

        /// <summary>
        /// Prize tier 1 of screen 0, items 0 to 23.
        /// </summary>
        protected ControlNode _screen_0WheelItem_0prize_1;
        protected ControlNode _screen_0WheelItem_1prize_1;
        protected ControlNode _screen_0WheelItem_2prize_1;
        protected ControlNode _screen_0WheelItem_3prize_1;
        protected ControlNode _screen_0WheelItem_4prize_1;
        protected ControlNode _screen_0WheelItem_5prize_1;
        protected ControlNode _screen_0WheelItem_6prize_1;
        protected ControlNode _screen_0WheelItem_7prize_1;
        protected ControlNode _screen_0WheelItem_8prize_1;
        protected ControlNode _screen_0WheelItem_9prize_1;
        protected ControlNode _screen_0WheelItem_10prize_1;
        protected ControlNode _screen_0WheelItem_11prize_1;
        protected ControlNode _screen_0WheelItem_12prize_1;
        protected ControlNode _screen_0WheelItem_13prize_1;
        protected ControlNode _screen_0WheelItem_14prize_1;
        protected ControlNode _screen_0WheelItem_15prize_1;
        protected ControlNode _screen_0WheelItem_16prize_1;
        protected ControlNode _screen_0WheelItem_17prize_1;
        protected ControlNode _screen_0WheelItem_18prize_1;
        protected ControlNode _screen_0WheelItem_19prize_1;
        protected ControlNode _screen_0WheelItem_20prize_1;
        protected ControlNode _screen_0WheelItem_21prize_1;
        protected ControlNode _screen_0WheelItem_22prize_1;
        protected ControlNode _screen_0WheelItem_23prize_1;

        /// <summary>
        /// Prize tier 2 of screen 1, items 0 to 23.
        /// </summary>
        protected ControlNode _screen_1WheelItem_0prize_2;
        protected ControlNode _screen_1WheelItem_1prize_2;
        protected ControlNode _screen_1WheelItem_2prize_2;
        protected ControlNode _screen_1WheelItem_3prize_2;
        protected ControlNode _screen_1WheelItem_4prize_2;
        protected ControlNode _screen_1WheelItem_5prize_2;
        protected ControlNode _screen_1WheelItem_6prize_2;
        protected ControlNode _screen_1WheelItem_7prize_2;
        protected ControlNode _screen_1WheelItem_8prize_2;
        protected ControlNode _screen_1WheelItem_9prize_2;
        protected ControlNode _screen_1WheelItem_10prize_2;
        protected ControlNode _screen_1WheelItem_11prize_2;
        protected ControlNode _screen_1WheelItem_12prize_2;
        protected ControlNode _screen_1WheelItem_13prize_2;
        protected ControlNode _screen_1WheelItem_14prize_2;
        protected ControlNode _screen_1WheelItem_15prize_2;
        protected ControlNode _screen_1WheelItem_16prize_2;
        protected ControlNode _screen_1WheelItem_17prize_2;
        protected ControlNode _screen_1WheelItem_18prize_2;
        protected ControlNode _screen_1WheelItem_19prize_2;
        protected ControlNode _screen_1WheelItem_20prize_2;
        protected ControlNode _screen_1WheelItem_21prize_2;
        protected ControlNode _screen_1WheelItem_22prize_2;
        protected ControlNode _screen_1WheelItem_23prize_2;

        /// <summary>
        /// Prize tier 2 of screen 0, items 0 to 23.
        /// </summary>
        protected ControlNode _screen_0WheelItem_0prize_2;
        protected ControlNode _screen_0WheelItem_1prize_2;
        protected ControlNode _screen_0WheelItem_2prize_2;
        protected ControlNode _screen_0WheelItem_3prize_2;
        protected ControlNode _screen_0WheelItem_4prize_2;
        protected ControlNode _screen_0WheelItem_5prize_2;
        protected ControlNode _screen_0WheelItem_6prize_2;
        protected ControlNode _screen_0WheelItem_7prize_2;
        protected ControlNode _screen_0WheelItem_8prize_2;
        protected ControlNode _screen_0WheelItem_9prize_2;
        protected ControlNode _screen_0WheelItem_10prize_2;
        protected ControlNode _screen_0WheelItem_11prize_2;
        protected ControlNode _screen_0WheelItem_12prize_2;
        protected ControlNode _screen_0WheelItem_13prize_2;
        protected ControlNode _screen_0WheelItem_14prize_2;
        protected ControlNode _screen_0WheelItem_15prize_2;
        protected ControlNode _screen_0WheelItem_16prize_2;
        protected ControlNode _screen_0WheelItem_17prize_2;
        protected ControlNode _screen_0WheelItem_18prize_2;
        protected ControlNode _screen_0WheelItem_19prize_2;
        protected ControlNode _screen_0WheelItem_20prize_2;
        protected ControlNode _screen_0WheelItem_21prize_2;
        protected ControlNode _screen_0WheelItem_22prize_2;
        protected ControlNode _screen_0WheelItem_23prize_2;

        /// <summary>
        /// Prize tier 3 of screen 1, the last tier; the item index still runs from 0 to 23.
        /// </summary>
        protected ControlNode _screen_1WheelItem_0prize_3;
        protected ControlNode _screen_1WheelItem_1prize_3;
        protected ControlNode _screen_1WheelItem_2prize_3;
        protected ControlNode _screen_1WheelItem_3prize_3;
        protected ControlNode _screen_1WheelItem_4prize_3;
        protected ControlNode _screen_1WheelItem_5prize_3;
        protected ControlNode _screen_1WheelItem_6prize_3;
        protected ControlNode _screen_1WheelItem_7prize_3;
        protected ControlNode _screen_1WheelItem_8prize_3;
        protected ControlNode _screen_1WheelItem_9prize_3;
        protected ControlNode _screen_1WheelItem_10prize_3;
        protected ControlNode _screen_1WheelItem_11prize_3;
        protected ControlNode _screen_1WheelItem_12prize_3;
        protected ControlNode _screen_1WheelItem_13prize_3;
        protected ControlNode _screen_1WheelItem_14prize_3;
        protected ControlNode _screen_1WheelItem_15prize_3;
        protected ControlNode _screen_1WheelItem_16prize_3;
        protected ControlNode _screen_1WheelItem_17prize_3;
        protected ControlNode _screen_1WheelItem_18prize_3;
        protected ControlNode _screen_1WheelItem_19prize_3;
        protected ControlNode _screen_1WheelItem_20prize_3;
        protected ControlNode _screen_1WheelItem_21prize_3;
        protected ControlNode _screen_1WheelItem_22prize_3;
        protected ControlNode _screen_1WheelItem_23prize_3;

        /// <summary>
        /// Prize tier 3 of screen 0, items 0 to 23.
        /// </summary>
        protected ControlNode _screen_0WheelItem_0prize_3;
        protected ControlNode _screen_0WheelItem_1prize_3;
        protected ControlNode _screen_0WheelItem_2prize_3;
        protected ControlNode _screen_0WheelItem_3prize_3;
        protected ControlNode _screen_0WheelItem_4prize_3;
        protected ControlNode _screen_0WheelItem_5prize_3;
        protected ControlNode _screen_0WheelItem_6prize_3;
        protected ControlNode _screen_0WheelItem_7prize_3;
        protected ControlNode _screen_0WheelItem_8prize_3;
        protected ControlNode _screen_0WheelItem_9prize_3;
        protected ControlNode _screen_0WheelItem_10prize_3;
        protected ControlNode _screen_0WheelItem_11prize_3;
        protected ControlNode _screen_0WheelItem_12prize_3;
        protected ControlNode _screen_0WheelItem_13prize_3;
        protected ControlNode _screen_0WheelItem_14prize_3;
        protected ControlNode _screen_0WheelItem_15prize_3;
        protected ControlNode _screen_0WheelItem_16prize_3;
        protected ControlNode _screen_0WheelItem_17prize_3;
        protected ControlNode _screen_0WheelItem_18prize_3;
        protected ControlNode _screen_0WheelItem_19prize_3;
        protected ControlNode _screen_0WheelItem_20prize_3;
        protected ControlNode _screen_0WheelItem_21prize_3;
        protected ControlNode _screen_0WheelItem_22prize_3;
        protected ControlNode _screen_0WheelItem_23prize_3;

        /// <summary>
        /// Value text for prize tier 0 of each screen-1 item. Only tier 0 has a value text field
        /// here; tiers 1 to 3 have none.
        /// </summary>
        protected MultilineBitmapTextNode _screen_1WheelItem_0prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_1prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_2prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_3prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_4prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_5prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_6prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_7prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_8prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_9prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_10prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_11prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_12prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_13prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_14prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_15prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_16prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_17prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_18prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_19prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_20prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_21prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_22prize_0Value;
        protected MultilineBitmapTextNode _screen_1WheelItem_23prize_0Value;

        /// <summary>
        /// Value texts for prize tier 0 of screen 0, one per item, 24 in all.
        /// </summary>
        protected MultilineBitmapTextNode _screen_0WheelItem_0prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_1prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_2prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_3prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_4prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_5prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_6prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_7prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_8prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_9prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_10prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_11prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_12prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_13prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_14prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_15prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_16prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_17prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_18prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_19prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_20prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_21prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_22prize_0Value;
        protected MultilineBitmapTextNode _screen_0WheelItem_23prize_0Value;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Builds a fresh two-element List on every read by materialising GetWheelObjects. Each
        /// access therefore allocates, and a caller may add, remove or reorder entries without
        /// changing the fields or any other caller's list. The order is fixed: [_screen_0Wheel,
        /// _screen_1Wheel].
        /// </summary>
        public List<ControlNode> WheelObjectList
        {
            // ToList runs the iterator to the end right here, so the list captures the field
            // values at the time of the read. If a wheel field is reassigned later, a list already
            // obtained still holds the old node.
            get { return GetWheelObjects().ToList(); }
        }

        /// <summary>
        /// Read-only: there is no setter, so the spin sound node can only be changed through the
        /// field itself.
        /// </summary>
        public ControlNode WheelSpinSound
        {
            // Returns the field directly with no null check; if the field is null, callers receive
            // null.
            get { return _wheelSpinSound; }
        }

        /// <summary>
        /// Lazy iterator over the two wheel fields: each field is read only when enumeration
        /// reaches its yield. A null field is yielded as null, so the count stays at two.
        /// </summary>
        private IEnumerable<ControlNode> GetWheelObjects()
        {
            // Yielding screen 0 first keeps index i of WheelObjectList aligned with index i of
            // ScreenObjectList. Swapping these two lines would break that alignment.
            yield return _screen_0Wheel;
            yield return _screen_1Wheel;
        }

        #endregion Properties

        /// <summary>
        /// Works the same way as WheelObjectList: a new list on each read, always two entries,
        /// screen 0 then screen 1. It is a property even though it sits outside the Properties
        /// region.
        /// </summary>
        public List<ControlNode> ScreenObjectList
        {
            // Materialised at once, so the list holds the screen nodes as they were at the time of
            // the read.
            get { return GetScreenObjects().ToList(); }
        }

        /// <summary>
        /// Yields the two screen fields in declaration-independent order, 0 then 1. A null field
        /// comes through as a null entry, not a skipped one.
        /// </summary>
        private IEnumerable<ControlNode> GetScreenObjects()
        {
            // Must stay first so that the screen and wheel lists share indices.
            yield return _screen_0;
            yield return _screen_1;
        }

        /// <summary>
        /// Passes the root container to the PopupV3Layout base. The body adds nothing, so the node
        /// fields keep whatever values they have when the base constructor returns.
        /// </summary>
        public Bonus283ScreenUiControl(ContainerNode rootNode)
            : base(rootNode)
        {
        }

        #region IBonusGameScreen Members

        /// <summary>
        /// Starts the animation for one state. The method is not async: it returns the task from
        /// PostStateMachineEventAsync directly, so an exception thrown synchronously by that call
        /// reaches the caller at once instead of being stored in a task. Completion and
        /// cancellation are whatever that returned task reports.
        /// </summary>
        public Task RunStartAnimationAsync(int stateId, CancellationToken token)
        {
            // There is no range check on stateId: any int becomes an event name. For example,
            // stateId 3 gives "anim_3" and stateId 0 gives "anim_0".
            string mode_string = string.Format("anim_{0}", stateId);
            // The token is passed through unchanged, and nothing else is done after posting, so
            // the returned task covers the whole operation.
            return _bonusGameStart.PostStateMachineEventAsync(mode_string, token);
        }

        #endregion IBonusGameScreen Members
    }
}
