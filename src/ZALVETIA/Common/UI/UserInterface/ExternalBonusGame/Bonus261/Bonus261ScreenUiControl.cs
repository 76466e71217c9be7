/*
 * Drives the pick-bonus screen through a tree of state-machine nodes. These nodes cover the popup,
 * the item and multiplier groups, the pick indicator, the prize and target texts, and the music
 * and voice sounds. InitializeComponents finds them by id in nested order, and OnInitialize
 * gathers the 20 item and 20 multiplier holders into index-ordered lists for callers to fill.
 * ShowIntroAsync plays show, then multiplier appear, then item appear in sequence, raising
 * MultipliersAppeared in between. ItemsAppeared fires whenever the item group enters its static
 * state. The pick and remaining-count animations fade both groups while the indicator animates,
 * then return both to static.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools.StateMachine.AsyncAwait;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus261
{
    [DynamicSceneResource(@"SlotBonuses/Bonus{261}/BonusGame.object")]
    public class Bonus261ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen, IContentViewWithResult<ExternalBonusGameScreenResult>, IBackgroundSound
    {
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Hidden = "hidden";
            public const string AppearPrizeTxt = "appear_prize_txt";
            public const string StaticPrize = "static_prize";
            public const string AnimPrize = "anim_prize";
            public const string DefaultTarget = "default_target";
            public const string AnimLamp = "anim_lamp";
            public const string StaticLamp = "static_lamp";
            public const string Mute = "mute";
            public const string Play = "play";
            public const string AppearItems = "appear_items";
            public const string StaticItems = "static_items";
            public const string Faded = "faded";
            public const string AppearMulti = "appear_multi";
            public const string Static = "static";
            public const string AppearTitleTxt = "appear_title_txt";
            public const string Pick = "pick";
            public const string AnimPick = "anim_pick";
            public const string Select = "select";
            public const string AnimSelect = "anim_select";
        }

        /// <summary>
        /// Holds item holders 0 to 19; a list position equals the number in the field name, and
        /// GetItemHolder indexes into it.
        /// </summary>
        private IList<ContainerNode> _itemHolders;
        /// <summary>
        /// The RenderStatesNode multiplier fields are stored here as ContainerNode.
        /// GetMultiplierHolder uses the same 0 to 19 indexing as the item list.
        /// </summary>
        private IList<ContainerNode> _multiplierHolders;

        protected ControlNode _popupStates;
        protected ControlNode _sceneStates;
        protected ControlNode _itemAnimStates;
        protected ControlNode _multiplierAnimStates;
        protected ControlNode _pickIndicator;
        protected ControlNode _startSoundVO;
        protected ControlNode _basicPrize;
        protected ControlNode _target;
        protected ControlNode _soundBack;
        protected ControlNode _firstPickSound;

        /// <summary>
        /// Each item holder is found inside _itemAnimStates, so the holders fade and appear with
        /// that group's state.
        /// </summary>
        protected ContainerNode _itemHolder_0;
        protected ContainerNode _itemHolder_1;
        protected ContainerNode _itemHolder_2;
        protected ContainerNode _itemHolder_3;
        protected ContainerNode _itemHolder_4;
        protected ContainerNode _itemHolder_5;
        protected ContainerNode _itemHolder_6;
        protected ContainerNode _itemHolder_7;
        protected ContainerNode _itemHolder_8;
        protected ContainerNode _itemHolder_9;
        protected ContainerNode _itemHolder_10;
        protected ContainerNode _itemHolder_11;
        protected ContainerNode _itemHolder_12;
        protected ContainerNode _itemHolder_13;
        protected ContainerNode _itemHolder_14;
        protected ContainerNode _itemHolder_15;
        protected ContainerNode _itemHolder_16;
        protected ContainerNode _itemHolder_17;
        protected ContainerNode _itemHolder_18;
        protected ContainerNode _itemHolder_19;

        /// <summary>
        /// Each multiplier holder is found inside _multiplierAnimStates and follows that group's
        /// appear, fade and static states.
        /// </summary>
        protected RenderStatesNode _multiplierHolder_0;
        protected RenderStatesNode _multiplierHolder_1;
        protected RenderStatesNode _multiplierHolder_2;
        protected RenderStatesNode _multiplierHolder_3;
        protected RenderStatesNode _multiplierHolder_4;
        protected RenderStatesNode _multiplierHolder_5;
        protected RenderStatesNode _multiplierHolder_6;
        protected RenderStatesNode _multiplierHolder_7;
        protected RenderStatesNode _multiplierHolder_8;
        protected RenderStatesNode _multiplierHolder_9;
        protected RenderStatesNode _multiplierHolder_10;
        protected RenderStatesNode _multiplierHolder_11;
        protected RenderStatesNode _multiplierHolder_12;
        protected RenderStatesNode _multiplierHolder_13;
        protected RenderStatesNode _multiplierHolder_14;
        protected RenderStatesNode _multiplierHolder_15;
        protected RenderStatesNode _multiplierHolder_16;
        protected RenderStatesNode _multiplierHolder_17;
        protected RenderStatesNode _multiplierHolder_18;
        protected RenderStatesNode _multiplierHolder_19;

        protected BitmapTextNode _valueTxt;
        protected BitmapTextNode _prize_txt;
        /// <summary>
        /// Shows the selected item as a 1-based number; SetSelectedItem writes it.
        /// </summary>
        protected MultilineBitmapTextNode _targetlampTxt;
        /// <summary>
        /// This node is found inside item holder 0 under the same id, "lampTxt", as the target's
        /// text; the parent it is searched in tells the two apart.
        /// </summary>
        protected MultilineBitmapTextNode _itemHolder_0lampTxt;

        /// <summary>
        /// Raised by ShowIntroAsync after the multiplier appear animation completes and before the
        /// item appear animation starts.
        /// </summary>
        public event Action MultipliersAppeared;
        /// <summary>
        /// Raised on every entry into the static_items state. That covers the end of the intro and
        /// also the return to static after ShowIndicatorStateWithFadeAsync, so handlers may run
        /// more than once.
        /// </summary>
        public event Action ItemsAppeared;

        public Bonus261ScreenUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The order of this initializer fixes the index-to-node mapping; moving an entry
            // changes which scene holder an index refers to.
            _itemHolders = new List<ContainerNode>
            {
                _itemHolder_0,_itemHolder_1,_itemHolder_2,_itemHolder_3,_itemHolder_4,
                _itemHolder_5,_itemHolder_6,_itemHolder_7,_itemHolder_8,_itemHolder_9,
                _itemHolder_10,_itemHolder_11,_itemHolder_12,_itemHolder_13,_itemHolder_14,
                _itemHolder_15,_itemHolder_16,_itemHolder_17,_itemHolder_18,_itemHolder_19
            };

            _multiplierHolders = new List<ContainerNode>
            {
                _multiplierHolder_0,_multiplierHolder_1,_multiplierHolder_2,_multiplierHolder_3,
                _multiplierHolder_4,_multiplierHolder_5,_multiplierHolder_6,_multiplierHolder_7,
                _multiplierHolder_8,_multiplierHolder_9,_multiplierHolder_10,_multiplierHolder_11,
                _multiplierHolder_12,_multiplierHolder_13,_multiplierHolder_14,_multiplierHolder_15,
                _multiplierHolder_16,_multiplierHolder_17,_multiplierHolder_18,_multiplierHolder_19
            };

            // The subscription is attached to the "static_items" state itself, not to the method
            // that sends the event. ItemsAppeared therefore fires however that state is reached.
            _itemAnimStates.StateMachine.FindStateById("static_items").Entered += OnStaticItemsEntered;
        }

        private void OnStaticItemsEntered()
        {
            ItemsAppeared?.Invoke();
        }

        public ContainerNode GetItemHolder(int itemIndex)
        {
            // The List indexer throws ArgumentOutOfRangeException for an index outside 0 to 19.
            return _itemHolders[itemIndex];
        }

        public ContainerNode GetMultiplierHolder(int itemIndex)
        {
            return _multiplierHolders[itemIndex];
        }

        public async Task ShowIntroAsync()
        {
            // Each step is awaited, so the popup is shown before the multipliers appear and the
            // multipliers finish before the items start.
            await _popupStates.PostStateMachineEventAsync("show", _cancelationToken);
            await _multiplierAnimStates.PostStateMachineEventAsync("appear_multi", _cancelationToken);
            // Raised between the two group animations, so listeners react once the multipliers are
            // in place and before the items begin to appear.
            MultipliersAppeared?.Invoke();
            await _itemAnimStates.PostStateMachineEventAsync("appear_items", _cancelationToken);
        }

        public void SetSelectedItem(int itemIndex)
        {
            // itemIndex is zero-based but the lamp shows it one-based; for example, index 4
            // displays 5 before the lamp animation is triggered.
            _targetlampTxt.TextRenderer.Number = itemIndex + 1;
            Target_AnimLamp();
        }

        public Task ShowPickAsync()
        {
            return ShowIndicatorStateWithFadeAsync("anim_pick");
        }

        /// <summary>
        /// The count is written before the animation starts, so the new value is visible for the
        /// whole anim_select run.
        /// </summary>
        public Task ShowRemainingPicksCountAsync(int pickCount)
        {
            _valueTxt.TextRenderer.Number = pickCount;
            return ShowIndicatorStateWithFadeAsync("anim_select");
        }

        public void SetPrize(long prize)
        {
            // The prize state is switched to static before the text is set, with no animation;
            // BasicPrize_AnimPrize is the separate animated path.
            BasicPrize_StaticPrize();
            _prize_txt.TextRenderer.Text = prize.ToCommaSeparatedString();
        }

        /// <summary>
        /// This is the non-animated counterpart of ShowRemainingPicksCountAsync. It jumps the
        /// indicator to select and sets the count with no fade and no wait.
        /// </summary>
        public void SetRemainingPicksCount(int pickCount)
        {
            PickIndicator_Select();
            _valueTxt.TextRenderer.Number = pickCount;
        }

        private async Task ShowIndicatorStateWithFadeAsync(string state)
        {
            // Both groups are faded without waiting, then only the indicator animation is awaited.
            // Afterwards both groups are set back to static, and entering static_items raises
            // ItemsAppeared again.
            ItemAnimStates_Faded();
            MultiplierAnimStates_Faded();

            await _pickIndicator.PostStateMachineEventAsync(state, _cancelationToken);

            ItemAnimStates_StaticItems();
            MultiplierAnimStates_Static();
        }

        /// <summary>
        /// Background music maps onto the soundBack node: PlayMusic sends "play" and StopMusic
        /// sends "mute".
        /// </summary>
        public void PlayMusic()
        {
            SoundBack_Play();
        }

        public void StopMusic()
        {
            SoundBack_Mute();
        }

        /// <summary>
        /// These wrappers send an event and return at once. Unlike the async methods above, they do
        /// not wait for any transition or animation to finish.
        /// </summary>
        public void PopupStates_Default()
        {
            _popupStates.StateMachine.SendEvent("default");
        }
        public void PopupStates_Show()
        {
            _popupStates.StateMachine.SendEvent("show");
        }

        public void BasicPrize_Hidden()
        {
            _basicPrize.StateMachine.SendEvent("hidden");
        }
        public void BasicPrize_AppearPrizeTxt()
        {
            _basicPrize.StateMachine.SendEvent("appear_prize_txt");
        }
        public void BasicPrize_StaticPrize()
        {
            _basicPrize.StateMachine.SendEvent("static_prize");
        }
        public void BasicPrize_AnimPrize()
        {
            _basicPrize.StateMachine.SendEvent("anim_prize");
        }

        public void Target_DefaultTarget()
        {
            _target.StateMachine.SendEvent("default_target");
        }
        public void Target_AnimLamp()
        {
            _target.StateMachine.SendEvent("anim_lamp");
        }
        public void Target_StaticLamp()
        {
            _target.StateMachine.SendEvent("static_lamp");
        }


        public void SoundBack_Mute()
        {
            _soundBack.StateMachine.SendEvent("mute");
        }
        public void SoundBack_Play()
        {
            _soundBack.StateMachine.SendEvent("play");
        }

        public void FirstPickSound_Mute()
        {
            _firstPickSound.StateMachine.SendEvent("mute");
        }
        public void FirstPickSound_Play()
        {
            _firstPickSound.StateMachine.SendEvent("play");
        }



        public void ItemAnimStates_Default()
        {
            _itemAnimStates.StateMachine.SendEvent("default");
        }
        public void ItemAnimStates_AppearItems()
        {
            _itemAnimStates.StateMachine.SendEvent("appear_items");
        }
        public void ItemAnimStates_StaticItems()
        {
            _itemAnimStates.StateMachine.SendEvent("static_items");
        }
        public void ItemAnimStates_Faded()
        {
            _itemAnimStates.StateMachine.SendEvent("faded");
        }

        public void MultiplierAnimStates_Default()
        {
            _multiplierAnimStates.StateMachine.SendEvent("default");
        }
        public void MultiplierAnimStates_AppearMulti()
        {
            _multiplierAnimStates.StateMachine.SendEvent("appear_multi");
        }
        public void MultiplierAnimStates_Static()
        {
            _multiplierAnimStates.StateMachine.SendEvent("static");
        }
        public void MultiplierAnimStates_Faded()
        {
            _multiplierAnimStates.StateMachine.SendEvent("faded");
        }

        public void PickIndicator_AppearTitleTxt()
        {
            _pickIndicator.StateMachine.SendEvent("appear_title_txt");
        }
        public void PickIndicator_Pick()
        {
            _pickIndicator.StateMachine.SendEvent("pick");
        }
        public void PickIndicator_AnimPick()
        {
            _pickIndicator.StateMachine.SendEvent("anim_pick");
        }
        public void PickIndicator_Select()
        {
            _pickIndicator.StateMachine.SendEvent("select");
        }
        public void PickIndicator_AnimSelect()
        {
            _pickIndicator.StateMachine.SendEvent("anim_select");
        }

        public void StartSoundVO_Mute()
        {
            _startSoundVO.StateMachine.SendEvent("mute");
        }
        public void StartSoundVO_Play()
        {
            _startSoundVO.StateMachine.SendEvent("play");
        }
        /// <summary>
        /// Lookups are nested, so the order matters. popupStates comes from the scene object, and
        /// the other group nodes are found inside it. The prize, target and sound nodes are found
        /// inside sceneStates, and the holders and texts inside their groups. Moving a line above
        /// its parent's lookup would search a null node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _popupStates = _sceneObject.FindById<ControlNode>("popupStates");
            _sceneStates = _popupStates.FindById<ControlNode>("sceneStates");
            _itemAnimStates = _popupStates.FindById<ControlNode>("itemAnimStates");
            // The id is capitalized, unlike its siblings, and must match the scene file exactly.
            _multiplierAnimStates = _popupStates.FindById<ControlNode>("MultiplierAnimStates");
            _pickIndicator = _popupStates.FindById<ControlNode>("pickIndicator");
            _startSoundVO = _popupStates.FindById<ControlNode>("startSoundVO");

            _basicPrize = _sceneStates.FindById<ControlNode>("basicPrize");
            _target = _sceneStates.FindById<ControlNode>("target");
            _soundBack = _sceneStates.FindById<ControlNode>("soundBack");
            _firstPickSound = _sceneStates.FindById<ControlNode>("firstPickSound");

            _itemHolder_0 = _itemAnimStates.FindById<ContainerNode>("itemHolder_0");
            _itemHolder_1 = _itemAnimStates.FindById<ContainerNode>("itemHolder_1");
            _itemHolder_2 = _itemAnimStates.FindById<ContainerNode>("itemHolder_2");
            _itemHolder_3 = _itemAnimStates.FindById<ContainerNode>("itemHolder_3");
            _itemHolder_4 = _itemAnimStates.FindById<ContainerNode>("itemHolder_4");
            _itemHolder_5 = _itemAnimStates.FindById<ContainerNode>("itemHolder_5");
            _itemHolder_6 = _itemAnimStates.FindById<ContainerNode>("itemHolder_6");
            _itemHolder_7 = _itemAnimStates.FindById<ContainerNode>("itemHolder_7");
            _itemHolder_8 = _itemAnimStates.FindById<ContainerNode>("itemHolder_8");
            _itemHolder_9 = _itemAnimStates.FindById<ContainerNode>("itemHolder_9");
            _itemHolder_10 = _itemAnimStates.FindById<ContainerNode>("itemHolder_10");
            _itemHolder_11 = _itemAnimStates.FindById<ContainerNode>("itemHolder_11");
            _itemHolder_12 = _itemAnimStates.FindById<ContainerNode>("itemHolder_12");
            _itemHolder_13 = _itemAnimStates.FindById<ContainerNode>("itemHolder_13");
            _itemHolder_14 = _itemAnimStates.FindById<ContainerNode>("itemHolder_14");
            _itemHolder_15 = _itemAnimStates.FindById<ContainerNode>("itemHolder_15");
            _itemHolder_16 = _itemAnimStates.FindById<ContainerNode>("itemHolder_16");
            _itemHolder_17 = _itemAnimStates.FindById<ContainerNode>("itemHolder_17");
            _itemHolder_18 = _itemAnimStates.FindById<ContainerNode>("itemHolder_18");
            _itemHolder_19 = _itemAnimStates.FindById<ContainerNode>("itemHolder_19");


            _multiplierHolder_0 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_0");
            _multiplierHolder_1 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_1");
            _multiplierHolder_2 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_2");
            _multiplierHolder_3 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_3");
            _multiplierHolder_4 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_4");
            _multiplierHolder_5 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_5");
            _multiplierHolder_6 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_6");
            _multiplierHolder_7 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_7");
            _multiplierHolder_8 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_8");
            _multiplierHolder_9 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_9");
            _multiplierHolder_10 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_10");
            _multiplierHolder_11 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_11");
            _multiplierHolder_12 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_12");
            _multiplierHolder_13 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_13");
            _multiplierHolder_14 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_14");
            _multiplierHolder_15 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_15");
            _multiplierHolder_16 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_16");
            _multiplierHolder_17 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_17");
            _multiplierHolder_18 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_18");
            _multiplierHolder_19 = _multiplierAnimStates.FindById<RenderStatesNode>("multiplierHolder_19");

            _valueTxt = _pickIndicator.FindById<BitmapTextNode>("valueTxt");
            _prize_txt = _basicPrize.FindById<BitmapTextNode>("prize_txt");

            // Both text nodes use the id "lampTxt"; which one is returned depends only on whether
            // _target or _itemHolder_0 is searched.
            _targetlampTxt = _target.FindById<MultilineBitmapTextNode>("lampTxt");
            _itemHolder_0lampTxt = _itemHolder_0.FindById<MultilineBitmapTextNode>("lampTxt");

            base.InitializeComponents();
        }
    }
}
