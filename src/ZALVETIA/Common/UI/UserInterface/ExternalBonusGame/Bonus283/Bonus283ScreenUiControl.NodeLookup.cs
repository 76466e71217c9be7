/*
 * Pulls every scene node this bonus-wheel screen needs into instance fields by walking the node
 * tree from _sceneObject downward with FindById. The walk starts at three top-level nodes and goes
 * into the BonusGameStart subtree. There, FlyItemsEndHolders supplies ten placeholders and
 * ScreenStates supplies two parallel screens. Each screen has a wheel, a pointer, a win text and
 * twenty-four wheel items, and each item carries four prize slots, the first of which holds a
 * value text. Every lookup searches from a node set by an earlier line, so the lines must stay in
 * parent-before-child order. Only after all 312 assignments does the override call the base class
 * initialization.
 */
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Developer.Logging;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.ScreenStates;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.Core.CompositionRoot;
using ZALVETIA.Common.UI.UserInterface.Controls.Behaviors;
using ZALVETIA.Common.UI.UserInterface.Controls.Behaviors.MotionEach;
using ZALVETIA.Common.UI.UserInterface.Controls.Specific;
using ZALVETIA.Common.UI.UserInterface.Popups;
using AutofacConstants = Slots.Common.Support.AutofacConstants;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
    public partial class Bonus283ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
        /// <summary>
        /// Overrides the base initialization hook of this PopupV3Layout subclass and fills the
        /// fields in layers. The layers are: nodes under _sceneObject, then nodes under
        /// BonusGameStart, then placeholders and screens, then wheels, pointers and texts, then
        /// items, then prize slots, then value texts. Each FindById call here is made on a field
        /// assigned earlier in this same method. Moving a line above the line that sets its parent
        /// would call FindById on that parent before this method has assigned it. The base
        /// implementation runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            // BonusGameStart has to be found before any of its contents, because the
            // FlyItemsEndHolders and ScreenStates lookups below search from this field and not
            // from _sceneObject. It is the only top-level node that later lookups use as a parent.
            _bonusGameStart                                   = _sceneObject.FindById<ControlNode>("BonusGameStart");
            // BackgroundSound is searched from the same root as BonusGameStart and not from inside
            // it. No later line searches from this field, so its place in the top-level group does
            // not affect any other lookup.
            _backgroundSound                                  = _sceneObject.FindById<ControlNode>("BackgroundSound");
            // WheelSpinSound is also searched from _sceneObject. Like BackgroundSound, it is a
            // leaf of this walk: it is stored for use elsewhere in the class and never used here
            // as a parent.
            _wheelSpinSound                                   = _sceneObject.FindById<ControlNode>("WheelSpinSound");
            // FlyItemsEndHolders is the only node in this method requested as a RenderStatesNode;
            // every other lookup asks for ControlNode, ContainerNode or a text node type. All ten
            // placeholder lookups that follow call FindById on this field, so it must be assigned
            // before them.
            _flyItemsEndHolders                               = _bonusGameStart.FindById<RenderStatesNode>("FlyItemsEndHolders");
            // ScreenStates is the parent for both screens and for WinAnimationPopup. Those three
            // lookups call FindById on this field, so it has to be set before them, though it may
            // come before or after FlyItemsEndHolders.
            _screenStates                                     = _bonusGameStart.FindById<ControlNode>("ScreenStates");
            // Ten placeholders are looked up with ids of the form PlaceHolder_a_b. The first
            // number runs from 3 down to 0, and for each value the second number runs from that
            // value down to 0. That gives 3_3, 3_2, 3_1 and 3_0 (four ids), then three ids with 2,
            // two with 1 and one with 0, for a total of 4 + 3 + 2 + 1 = 10. All ten search the
            // same, already-set FlyItemsEndHolders field, so their order among themselves is free.
            _placeHolder_3_3                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_3_3");
            // The same id shape and parent are used for each placeholder. Only the pair of numbers
            // differs, and each pair maps to its own field.
            _placeHolder_3_2                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_3_2");
            _placeHolder_3_1                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_3_1");
            _placeHolder_3_0                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_3_0");
            _placeHolder_2_2                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_2_2");
            _placeHolder_2_1                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_2_1");
            _placeHolder_2_0                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_2_0");
            _placeHolder_1_1                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_1_1");
            _placeHolder_1_0                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_1_0");
            // PlaceHolder_0_0 is the single id whose two numbers are both zero, and it closes the
            // placeholder group. No later line searches from any placeholder, so these ten fields
            // end their branch of the walk.
            _placeHolder_0_0                                  = _flyItemsEndHolders.FindById<ControlNode>("PlaceHolder_0_0");
            // The two screens are looked up with Screen_1 before Screen_0. The same
            // screen-1-then-screen-0 order is kept for the wheels, pointers, win texts and items
            // below, but only the parent-before-child rule is load-bearing; the screen order
            // itself is not.
            _screen_1                                         = _screenStates.FindById<ControlNode>("Screen_1");
            // Screen_0 is searched from ScreenStates, just like Screen_1. The two fields become
            // the separate roots for each screen's wheel, pointer, win text, items and prizes
            // below.
            _screen_0                                         = _screenStates.FindById<ControlNode>("Screen_0");
            // WinAnimationPopup is found next to the two screens under ScreenStates. Unlike them,
            // it is never searched from later in this method, so no field below depends on it.
            _winAnimationPopup                                = _screenStates.FindById<ControlNode>("WinAnimationPopup");
            // Ids such as Wheel, Pointer and win_text repeat across both screens. The same id
            // string fills two different fields because the search starts at _screen_1 or at
            // _screen_0, so the parent node passed in is what tells the two apart.
            _screen_1Wheel                                    = _screen_1.FindById<ControlNode>("Wheel");
            // This is the screen 0 counterpart of the wheel lookup. Both wheel fields must be set
            // before the item block, where every Item_n lookup searches from one of them.
            _screen_0Wheel                                    = _screen_0.FindById<ControlNode>("Wheel");
            // Pointers are looked up per screen in the same screen-1-then-screen-0 pairing.
            // Neither pointer field is used as a parent for any later lookup.
            _screen_1Pointer                                  = _screen_1.FindById<ControlNode>("Pointer");
            _screen_0Pointer                                  = _screen_0.FindById<ControlNode>("Pointer");
            // win_text is requested as a BitmapTextNode, whereas each item's value text further
            // down is requested as a MultilineBitmapTextNode. Each screen gets its own win_text
            // field, searched from its own screen node.
            _screen_1win_text                                 = _screen_1.FindById<BitmapTextNode>("win_text");
            // This closes the per-screen group of wheel, pointer and win text: 3 nodes × 2 screens
            // = 6 fields. Only the two wheel fields from this group feed later lookups.
            _screen_0win_text                                 = _screen_0.FindById<BitmapTextNode>("win_text");
            // Twenty-four items per wheel, Item_0 through Item_23, are looked up with screen 1 and
            // screen 0 interleaved for each index, giving 24 × 2 = 48 item fields. An index
            // outside 0 to 23 has no field here. Extending a wheel would need a new pair of lines
            // per index, plus the matching prize and value lookups in every block below.
            _screen_1WheelItem_0                              = _screen_1Wheel.FindById<ControlNode>("Item_0");
            // This is the same index on the other screen. _screen_0WheelItem_0 comes from
            // _screen_0Wheel, so Item_0 of screen 0 and Item_0 of screen 1 fill separate fields
            // even though the id string matches.
            _screen_0WheelItem_0                              = _screen_0Wheel.FindById<ControlNode>("Item_0");
            // The pattern repeats for each index n: one line searches _screen_1Wheel for Item_n,
            // then one searches _screen_0Wheel for the same id, and the field name joins screen,
            // wheel and item index.
            _screen_1WheelItem_1                              = _screen_1Wheel.FindById<ControlNode>("Item_1");
            _screen_0WheelItem_1                              = _screen_0Wheel.FindById<ControlNode>("Item_1");
            _screen_1WheelItem_2                              = _screen_1Wheel.FindById<ControlNode>("Item_2");
            _screen_0WheelItem_2                              = _screen_0Wheel.FindById<ControlNode>("Item_2");
            _screen_1WheelItem_3                              = _screen_1Wheel.FindById<ControlNode>("Item_3");
            _screen_0WheelItem_3                              = _screen_0Wheel.FindById<ControlNode>("Item_3");
            _screen_1WheelItem_4                              = _screen_1Wheel.FindById<ControlNode>("Item_4");
            _screen_0WheelItem_4                              = _screen_0Wheel.FindById<ControlNode>("Item_4");
            _screen_1WheelItem_5                              = _screen_1Wheel.FindById<ControlNode>("Item_5");
            _screen_0WheelItem_5                              = _screen_0Wheel.FindById<ControlNode>("Item_5");
            _screen_1WheelItem_6                              = _screen_1Wheel.FindById<ControlNode>("Item_6");
            _screen_0WheelItem_6                              = _screen_0Wheel.FindById<ControlNode>("Item_6");
            _screen_1WheelItem_7                              = _screen_1Wheel.FindById<ControlNode>("Item_7");
            _screen_0WheelItem_7                              = _screen_0Wheel.FindById<ControlNode>("Item_7");
            _screen_1WheelItem_8                              = _screen_1Wheel.FindById<ControlNode>("Item_8");
            _screen_0WheelItem_8                              = _screen_0Wheel.FindById<ControlNode>("Item_8");
            _screen_1WheelItem_9                              = _screen_1Wheel.FindById<ControlNode>("Item_9");
            _screen_0WheelItem_9                              = _screen_0Wheel.FindById<ControlNode>("Item_9");
            _screen_1WheelItem_10                             = _screen_1Wheel.FindById<ControlNode>("Item_10");
            _screen_0WheelItem_10                             = _screen_0Wheel.FindById<ControlNode>("Item_10");
            _screen_1WheelItem_11                             = _screen_1Wheel.FindById<ControlNode>("Item_11");
            _screen_0WheelItem_11                             = _screen_0Wheel.FindById<ControlNode>("Item_11");
            _screen_1WheelItem_12                             = _screen_1Wheel.FindById<ControlNode>("Item_12");
            _screen_0WheelItem_12                             = _screen_0Wheel.FindById<ControlNode>("Item_12");
            _screen_1WheelItem_13                             = _screen_1Wheel.FindById<ControlNode>("Item_13");
            _screen_0WheelItem_13                             = _screen_0Wheel.FindById<ControlNode>("Item_13");
            _screen_1WheelItem_14                             = _screen_1Wheel.FindById<ControlNode>("Item_14");
            _screen_0WheelItem_14                             = _screen_0Wheel.FindById<ControlNode>("Item_14");
            _screen_1WheelItem_15                             = _screen_1Wheel.FindById<ControlNode>("Item_15");
            _screen_0WheelItem_15                             = _screen_0Wheel.FindById<ControlNode>("Item_15");
            _screen_1WheelItem_16                             = _screen_1Wheel.FindById<ControlNode>("Item_16");
            _screen_0WheelItem_16                             = _screen_0Wheel.FindById<ControlNode>("Item_16");
            _screen_1WheelItem_17                             = _screen_1Wheel.FindById<ControlNode>("Item_17");
            _screen_0WheelItem_17                             = _screen_0Wheel.FindById<ControlNode>("Item_17");
            _screen_1WheelItem_18                             = _screen_1Wheel.FindById<ControlNode>("Item_18");
            _screen_0WheelItem_18                             = _screen_0Wheel.FindById<ControlNode>("Item_18");
            _screen_1WheelItem_19                             = _screen_1Wheel.FindById<ControlNode>("Item_19");
            _screen_0WheelItem_19                             = _screen_0Wheel.FindById<ControlNode>("Item_19");
            _screen_1WheelItem_20                             = _screen_1Wheel.FindById<ControlNode>("Item_20");
            _screen_0WheelItem_20                             = _screen_0Wheel.FindById<ControlNode>("Item_20");
            _screen_1WheelItem_21                             = _screen_1Wheel.FindById<ControlNode>("Item_21");
            _screen_0WheelItem_21                             = _screen_0Wheel.FindById<ControlNode>("Item_21");
            _screen_1WheelItem_22                             = _screen_1Wheel.FindById<ControlNode>("Item_22");
            _screen_0WheelItem_22                             = _screen_0Wheel.FindById<ControlNode>("Item_22");
            _screen_1WheelItem_23                             = _screen_1Wheel.FindById<ControlNode>("Item_23");
            // Item_23 of screen 0 is the last item lookup. Every prize lookup below calls FindById
            // on one of the 48 item fields set in this block, so this block has to stay ahead of
            // all of them.
            _screen_0WheelItem_23                             = _screen_0Wheel.FindById<ControlNode>("Item_23");
            // prize_0 is the only prize slot requested as a ContainerNode; prize_1 to prize_3 are
            // requested as ControlNode. Within each prize block, all 24 screen 1 items come first
            // (Item_0 to Item_23), then all 24 screen 0 items. This grouping differs from the
            // interleaved item block above, and it is harmless because every parent item is
            // already set.
            _screen_1WheelItem_0prize_0                       = _screen_1WheelItem_0.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_1prize_0                       = _screen_1WheelItem_1.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_2prize_0                       = _screen_1WheelItem_2.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_3prize_0                       = _screen_1WheelItem_3.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_4prize_0                       = _screen_1WheelItem_4.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_5prize_0                       = _screen_1WheelItem_5.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_6prize_0                       = _screen_1WheelItem_6.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_7prize_0                       = _screen_1WheelItem_7.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_8prize_0                       = _screen_1WheelItem_8.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_9prize_0                       = _screen_1WheelItem_9.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_10prize_0                      = _screen_1WheelItem_10.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_11prize_0                      = _screen_1WheelItem_11.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_12prize_0                      = _screen_1WheelItem_12.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_13prize_0                      = _screen_1WheelItem_13.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_14prize_0                      = _screen_1WheelItem_14.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_15prize_0                      = _screen_1WheelItem_15.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_16prize_0                      = _screen_1WheelItem_16.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_17prize_0                      = _screen_1WheelItem_17.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_18prize_0                      = _screen_1WheelItem_18.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_19prize_0                      = _screen_1WheelItem_19.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_20prize_0                      = _screen_1WheelItem_20.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_21prize_0                      = _screen_1WheelItem_21.FindById<ContainerNode>("prize_0");
            _screen_1WheelItem_22prize_0                      = _screen_1WheelItem_22.FindById<ContainerNode>("prize_0");
            // This ends screen 1's prize_0 set at Item_23. Each of these 24 containers is the
            // parent of a Value lookup further down, so none of these lines may move past the
            // Value lookup that searches from it.
            _screen_1WheelItem_23prize_0                      = _screen_1WheelItem_23.FindById<ContainerNode>("prize_0");
            // Screen 0's prize_0 set repeats the 24 lookups with _screen_0WheelItem_n as parents,
            // bringing the prize_0 fields to 48 across both screens.
            _screen_0WheelItem_0prize_0                       = _screen_0WheelItem_0.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_1prize_0                       = _screen_0WheelItem_1.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_2prize_0                       = _screen_0WheelItem_2.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_3prize_0                       = _screen_0WheelItem_3.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_4prize_0                       = _screen_0WheelItem_4.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_5prize_0                       = _screen_0WheelItem_5.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_6prize_0                       = _screen_0WheelItem_6.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_7prize_0                       = _screen_0WheelItem_7.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_8prize_0                       = _screen_0WheelItem_8.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_9prize_0                       = _screen_0WheelItem_9.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_10prize_0                      = _screen_0WheelItem_10.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_11prize_0                      = _screen_0WheelItem_11.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_12prize_0                      = _screen_0WheelItem_12.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_13prize_0                      = _screen_0WheelItem_13.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_14prize_0                      = _screen_0WheelItem_14.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_15prize_0                      = _screen_0WheelItem_15.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_16prize_0                      = _screen_0WheelItem_16.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_17prize_0                      = _screen_0WheelItem_17.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_18prize_0                      = _screen_0WheelItem_18.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_19prize_0                      = _screen_0WheelItem_19.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_20prize_0                      = _screen_0WheelItem_20.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_21prize_0                      = _screen_0WheelItem_21.FindById<ContainerNode>("prize_0");
            _screen_0WheelItem_22prize_0                      = _screen_0WheelItem_22.FindById<ContainerNode>("prize_0");
            // This is the last prize_0 lookup. The 48 ContainerNode fields are now set, which is
            // the precondition for the final Value block.
            _screen_0WheelItem_23prize_0                      = _screen_0WheelItem_23.FindById<ContainerNode>("prize_0");
            // prize_1 is looked up as a ControlNode for every item on both screens: 24 lookups for
            // screen 1, then 24 for screen 0. With four slots per item, the prize lookups total 4
            // × 48 = 192. Unlike prize_0, none of prize_1 to prize_3 is searched from afterwards,
            // so no text child is looked up under them here.
            _screen_1WheelItem_0prize_1                       = _screen_1WheelItem_0.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_1prize_1                       = _screen_1WheelItem_1.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_2prize_1                       = _screen_1WheelItem_2.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_3prize_1                       = _screen_1WheelItem_3.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_4prize_1                       = _screen_1WheelItem_4.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_5prize_1                       = _screen_1WheelItem_5.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_6prize_1                       = _screen_1WheelItem_6.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_7prize_1                       = _screen_1WheelItem_7.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_8prize_1                       = _screen_1WheelItem_8.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_9prize_1                       = _screen_1WheelItem_9.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_10prize_1                      = _screen_1WheelItem_10.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_11prize_1                      = _screen_1WheelItem_11.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_12prize_1                      = _screen_1WheelItem_12.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_13prize_1                      = _screen_1WheelItem_13.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_14prize_1                      = _screen_1WheelItem_14.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_15prize_1                      = _screen_1WheelItem_15.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_16prize_1                      = _screen_1WheelItem_16.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_17prize_1                      = _screen_1WheelItem_17.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_18prize_1                      = _screen_1WheelItem_18.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_19prize_1                      = _screen_1WheelItem_19.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_20prize_1                      = _screen_1WheelItem_20.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_21prize_1                      = _screen_1WheelItem_21.FindById<ControlNode>("prize_1");
            _screen_1WheelItem_22prize_1                      = _screen_1WheelItem_22.FindById<ControlNode>("prize_1");
            // This ends screen 1's prize_1 lookups. The screen 0 half follows with the same ids
            // under screen 0's items.
            _screen_1WheelItem_23prize_1                      = _screen_1WheelItem_23.FindById<ControlNode>("prize_1");
            // This is the screen 0 half of prize_1, running from _screen_0WheelItem_0 to
            // _screen_0WheelItem_23.
            _screen_0WheelItem_0prize_1                       = _screen_0WheelItem_0.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_1prize_1                       = _screen_0WheelItem_1.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_2prize_1                       = _screen_0WheelItem_2.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_3prize_1                       = _screen_0WheelItem_3.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_4prize_1                       = _screen_0WheelItem_4.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_5prize_1                       = _screen_0WheelItem_5.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_6prize_1                       = _screen_0WheelItem_6.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_7prize_1                       = _screen_0WheelItem_7.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_8prize_1                       = _screen_0WheelItem_8.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_9prize_1                       = _screen_0WheelItem_9.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_10prize_1                      = _screen_0WheelItem_10.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_11prize_1                      = _screen_0WheelItem_11.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_12prize_1                      = _screen_0WheelItem_12.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_13prize_1                      = _screen_0WheelItem_13.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_14prize_1                      = _screen_0WheelItem_14.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_15prize_1                      = _screen_0WheelItem_15.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_16prize_1                      = _screen_0WheelItem_16.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_17prize_1                      = _screen_0WheelItem_17.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_18prize_1                      = _screen_0WheelItem_18.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_19prize_1                      = _screen_0WheelItem_19.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_20prize_1                      = _screen_0WheelItem_20.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_21prize_1                      = _screen_0WheelItem_21.FindById<ControlNode>("prize_1");
            _screen_0WheelItem_22prize_1                      = _screen_0WheelItem_22.FindById<ControlNode>("prize_1");
            // This closes the prize_1 block at 48 lookups, 24 per screen.
            _screen_0WheelItem_23prize_1                      = _screen_0WheelItem_23.FindById<ControlNode>("prize_1");
            // The prize_2 block has the same shape as prize_1: 48 ControlNode lookups, with screen
            // 1's items first.
            _screen_1WheelItem_0prize_2                       = _screen_1WheelItem_0.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_1prize_2                       = _screen_1WheelItem_1.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_2prize_2                       = _screen_1WheelItem_2.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_3prize_2                       = _screen_1WheelItem_3.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_4prize_2                       = _screen_1WheelItem_4.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_5prize_2                       = _screen_1WheelItem_5.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_6prize_2                       = _screen_1WheelItem_6.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_7prize_2                       = _screen_1WheelItem_7.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_8prize_2                       = _screen_1WheelItem_8.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_9prize_2                       = _screen_1WheelItem_9.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_10prize_2                      = _screen_1WheelItem_10.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_11prize_2                      = _screen_1WheelItem_11.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_12prize_2                      = _screen_1WheelItem_12.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_13prize_2                      = _screen_1WheelItem_13.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_14prize_2                      = _screen_1WheelItem_14.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_15prize_2                      = _screen_1WheelItem_15.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_16prize_2                      = _screen_1WheelItem_16.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_17prize_2                      = _screen_1WheelItem_17.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_18prize_2                      = _screen_1WheelItem_18.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_19prize_2                      = _screen_1WheelItem_19.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_20prize_2                      = _screen_1WheelItem_20.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_21prize_2                      = _screen_1WheelItem_21.FindById<ControlNode>("prize_2");
            _screen_1WheelItem_22prize_2                      = _screen_1WheelItem_22.FindById<ControlNode>("prize_2");
            // This ends screen 1's prize_2 lookups. Screen 0's items follow in the same index
            // order.
            _screen_1WheelItem_23prize_2                      = _screen_1WheelItem_23.FindById<ControlNode>("prize_2");
            // This is the screen 0 half of prize_2.
            _screen_0WheelItem_0prize_2                       = _screen_0WheelItem_0.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_1prize_2                       = _screen_0WheelItem_1.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_2prize_2                       = _screen_0WheelItem_2.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_3prize_2                       = _screen_0WheelItem_3.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_4prize_2                       = _screen_0WheelItem_4.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_5prize_2                       = _screen_0WheelItem_5.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_6prize_2                       = _screen_0WheelItem_6.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_7prize_2                       = _screen_0WheelItem_7.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_8prize_2                       = _screen_0WheelItem_8.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_9prize_2                       = _screen_0WheelItem_9.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_10prize_2                      = _screen_0WheelItem_10.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_11prize_2                      = _screen_0WheelItem_11.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_12prize_2                      = _screen_0WheelItem_12.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_13prize_2                      = _screen_0WheelItem_13.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_14prize_2                      = _screen_0WheelItem_14.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_15prize_2                      = _screen_0WheelItem_15.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_16prize_2                      = _screen_0WheelItem_16.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_17prize_2                      = _screen_0WheelItem_17.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_18prize_2                      = _screen_0WheelItem_18.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_19prize_2                      = _screen_0WheelItem_19.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_20prize_2                      = _screen_0WheelItem_20.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_21prize_2                      = _screen_0WheelItem_21.FindById<ControlNode>("prize_2");
            _screen_0WheelItem_22prize_2                      = _screen_0WheelItem_22.FindById<ControlNode>("prize_2");
            // This closes the prize_2 block. Two of the four prize slot ids are now fully resolved
            // as ControlNode for all 48 items.
            _screen_0WheelItem_23prize_2                      = _screen_0WheelItem_23.FindById<ControlNode>("prize_2");
            // prize_3 is the highest slot number looked up. Slot numbers run from 0 to 3, so each
            // item is searched for four prize ids, and this block is the last one built from the
            // item fields.
            _screen_1WheelItem_0prize_3                       = _screen_1WheelItem_0.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_1prize_3                       = _screen_1WheelItem_1.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_2prize_3                       = _screen_1WheelItem_2.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_3prize_3                       = _screen_1WheelItem_3.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_4prize_3                       = _screen_1WheelItem_4.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_5prize_3                       = _screen_1WheelItem_5.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_6prize_3                       = _screen_1WheelItem_6.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_7prize_3                       = _screen_1WheelItem_7.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_8prize_3                       = _screen_1WheelItem_8.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_9prize_3                       = _screen_1WheelItem_9.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_10prize_3                      = _screen_1WheelItem_10.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_11prize_3                      = _screen_1WheelItem_11.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_12prize_3                      = _screen_1WheelItem_12.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_13prize_3                      = _screen_1WheelItem_13.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_14prize_3                      = _screen_1WheelItem_14.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_15prize_3                      = _screen_1WheelItem_15.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_16prize_3                      = _screen_1WheelItem_16.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_17prize_3                      = _screen_1WheelItem_17.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_18prize_3                      = _screen_1WheelItem_18.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_19prize_3                      = _screen_1WheelItem_19.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_20prize_3                      = _screen_1WheelItem_20.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_21prize_3                      = _screen_1WheelItem_21.FindById<ControlNode>("prize_3");
            _screen_1WheelItem_22prize_3                      = _screen_1WheelItem_22.FindById<ControlNode>("prize_3");
            // This ends screen 1's prize_3 lookups.
            _screen_1WheelItem_23prize_3                      = _screen_1WheelItem_23.FindById<ControlNode>("prize_3");
            // This is the screen 0 half of prize_3 and completes the 192 prize lookups.
            _screen_0WheelItem_0prize_3                       = _screen_0WheelItem_0.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_1prize_3                       = _screen_0WheelItem_1.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_2prize_3                       = _screen_0WheelItem_2.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_3prize_3                       = _screen_0WheelItem_3.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_4prize_3                       = _screen_0WheelItem_4.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_5prize_3                       = _screen_0WheelItem_5.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_6prize_3                       = _screen_0WheelItem_6.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_7prize_3                       = _screen_0WheelItem_7.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_8prize_3                       = _screen_0WheelItem_8.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_9prize_3                       = _screen_0WheelItem_9.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_10prize_3                      = _screen_0WheelItem_10.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_11prize_3                      = _screen_0WheelItem_11.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_12prize_3                      = _screen_0WheelItem_12.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_13prize_3                      = _screen_0WheelItem_13.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_14prize_3                      = _screen_0WheelItem_14.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_15prize_3                      = _screen_0WheelItem_15.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_16prize_3                      = _screen_0WheelItem_16.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_17prize_3                      = _screen_0WheelItem_17.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_18prize_3                      = _screen_0WheelItem_18.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_19prize_3                      = _screen_0WheelItem_19.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_20prize_3                      = _screen_0WheelItem_20.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_21prize_3                      = _screen_0WheelItem_21.FindById<ControlNode>("prize_3");
            _screen_0WheelItem_22prize_3                      = _screen_0WheelItem_22.FindById<ControlNode>("prize_3");
            // This is the last prize_3 lookup. From here on, the only parents used are the 48
            // prize_0 containers.
            _screen_0WheelItem_23prize_3                      = _screen_0WheelItem_23.FindById<ControlNode>("prize_3");
            // Value texts are the deepest level reached. The chain is _sceneObject,
            // BonusGameStart, ScreenStates, the screen, its wheel, the item, prize_0, then Value.
            // That is seven FindById steps, each made on the result of the one before. Each Value
            // is requested as a MultilineBitmapTextNode and searched from its item's prize_0
            // container, so all 48 prize_0 fields must be set first.
            _screen_1WheelItem_0prize_0Value                  = _screen_1WheelItem_0prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_1prize_0Value                  = _screen_1WheelItem_1prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_2prize_0Value                  = _screen_1WheelItem_2prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_3prize_0Value                  = _screen_1WheelItem_3prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_4prize_0Value                  = _screen_1WheelItem_4prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_5prize_0Value                  = _screen_1WheelItem_5prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_6prize_0Value                  = _screen_1WheelItem_6prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_7prize_0Value                  = _screen_1WheelItem_7prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_8prize_0Value                  = _screen_1WheelItem_8prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_9prize_0Value                  = _screen_1WheelItem_9prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_10prize_0Value                 = _screen_1WheelItem_10prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_11prize_0Value                 = _screen_1WheelItem_11prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_12prize_0Value                 = _screen_1WheelItem_12prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_13prize_0Value                 = _screen_1WheelItem_13prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_14prize_0Value                 = _screen_1WheelItem_14prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_15prize_0Value                 = _screen_1WheelItem_15prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_16prize_0Value                 = _screen_1WheelItem_16prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_17prize_0Value                 = _screen_1WheelItem_17prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_18prize_0Value                 = _screen_1WheelItem_18prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_19prize_0Value                 = _screen_1WheelItem_19prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_20prize_0Value                 = _screen_1WheelItem_20prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_21prize_0Value                 = _screen_1WheelItem_21prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_1WheelItem_22prize_0Value                 = _screen_1WheelItem_22prize_0.FindById<MultilineBitmapTextNode>("Value");
            // This ends screen 1's value texts at Item_23. Only prize_0 containers are searched
            // for Value; prize_1 to prize_3 never are.
            _screen_1WheelItem_23prize_0Value                 = _screen_1WheelItem_23prize_0.FindById<MultilineBitmapTextNode>("Value");
            // Screen 0's value texts, Item_0 to Item_23, mirror the screen 1 set, making 24 × 2 =
            // 48 value fields in total.
            _screen_0WheelItem_0prize_0Value                  = _screen_0WheelItem_0prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_1prize_0Value                  = _screen_0WheelItem_1prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_2prize_0Value                  = _screen_0WheelItem_2prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_3prize_0Value                  = _screen_0WheelItem_3prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_4prize_0Value                  = _screen_0WheelItem_4prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_5prize_0Value                  = _screen_0WheelItem_5prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_6prize_0Value                  = _screen_0WheelItem_6prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_7prize_0Value                  = _screen_0WheelItem_7prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_8prize_0Value                  = _screen_0WheelItem_8prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_9prize_0Value                  = _screen_0WheelItem_9prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_10prize_0Value                 = _screen_0WheelItem_10prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_11prize_0Value                 = _screen_0WheelItem_11prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_12prize_0Value                 = _screen_0WheelItem_12prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_13prize_0Value                 = _screen_0WheelItem_13prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_14prize_0Value                 = _screen_0WheelItem_14prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_15prize_0Value                 = _screen_0WheelItem_15prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_16prize_0Value                 = _screen_0WheelItem_16prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_17prize_0Value                 = _screen_0WheelItem_17prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_18prize_0Value                 = _screen_0WheelItem_18prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_19prize_0Value                 = _screen_0WheelItem_19prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_20prize_0Value                 = _screen_0WheelItem_20prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_21prize_0Value                 = _screen_0WheelItem_21prize_0.FindById<MultilineBitmapTextNode>("Value");
            _screen_0WheelItem_22prize_0Value                 = _screen_0WheelItem_22prize_0.FindById<MultilineBitmapTextNode>("Value");
            // This is the final lookup. The total is 3 top-level + 2 under BonusGameStart + 10
            // placeholders + 3 under ScreenStates + 6 wheel, pointer and win-text nodes + 48 items
            // + 192 prize slots + 48 values = 312 assignments, one per line before the base call.
            _screen_0WheelItem_23prize_0Value                 = _screen_0WheelItem_23prize_0.FindById<MultilineBitmapTextNode>("Value");
            // The base initialization is called only after every field above is assigned. Anything
            // it triggers that reads these fields finds them already set; if this call were moved
            // to the top, such reads would run before this method assigns them.
            base.InitializeComponents();
        } }
}
