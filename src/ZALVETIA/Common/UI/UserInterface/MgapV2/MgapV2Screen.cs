/*
 * Runs a popup in which the player pays, picks one of eight hidden tiles and then sees a
 * multiplier on every tile. Outside code calls it in order: SetCost and SetMultipliers, then
 * SetPlayState to unlock the tiles. A tile click locks the board, records the tile index, raises
 * ItemPicked and waits. SetResult fills the result texts. SetWinState plays the picked tile's
 * scratch and coin animations, reveals the other tiles with shuffled multipliers and switches to
 * the result state, which ends that wait. Close reports whether the result was reached, and
 * disposal cancels a pending wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using ZALVETIA.Common.UI.UserInterface.CoinAnims;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.MgapV2
{
    /// <summary>
    /// Points the popup at its scene object resource with SceneAspect.None. InitializeComponents
    /// starts every node lookup from _sceneObject.
    /// </summary>
    [SceneResource("LuckyScratch/LuckyScratchPopup/sceneMain.object", SceneAspect.None)]
    public class MgapV2Screen : PopupV3Layout<MgapV2ScreenResult>
    {
        /// <summary>
        /// The eight tile buttons in tile order 1 to 8. A position in this list is the tile index
        /// stored in _pickedIndex and used to index the three lists below.
        /// </summary>
        IList<ButtonNode> _buttons;
        /// <summary>
        /// Per-tile scratch animation nodes, parallel to _buttons. RevealUnpickedIcons also reads
        /// their current state to tell the picked tile, already in Scratch, apart from the others.
        /// </summary>
        IList<ControlNode> _scratchAnimations;
        /// <summary>
        /// Per-tile text nodes that show a multiplier once a tile is revealed. The picked tile gets
        /// the win multiplier and the others get entries from _multipliers.
        /// </summary>
        IList<BitmapTextNode> _multiplierTexts;
        /// <summary>
        /// Event names posted to _icon for the coin flight, one per tile: tile index 0 maps to
        /// States.Icon1 and index 7 to States.Icon8.
        /// </summary>
        IList<string> _coinFlyAnimations;

        /// <summary>
        /// Created anew for each pick in PickItem, which awaits it while holding the pick lock.
        /// CompletePick completes it and Dispose cancels it. It stays null until the first pick.
        /// </summary>
        TaskCompletionSource _animationCompletionSource;

        /// <summary>
        /// Shuffled copy of the values given to SetMultipliers. SetResult may remove the win
        /// multiplier from it, and RevealUnpickedIcons reads it from the front, one entry per
        /// unrevealed tile.
        /// </summary>
        IList<double> _multipliers;

        /// <summary>
        /// Becomes true only at the end of CompletePick and is never reset in this class. Close
        /// reports it as SucccessfullyCollected.
        /// </summary>
        bool _resultShown;

        /// <summary>
        /// Raised from _scratchBtn clicks through OnBuy. The screen takes no other action on that
        /// click, so SetPlayState, which unlocks the tiles, has to be called from outside this
        /// class.
        /// </summary>
        public event Action BuyClicked;
        /// <summary>
        /// Raised from PickItem after the tiles are locked and _pickedIndex is set. It carries no
        /// arguments, and the picked tile stays private in _pickedIndex. The wait that follows ends
        /// only through CompletePick or Dispose.
        /// </summary>
        public event Action ItemPicked;
        /// <summary>
        /// Raised from _collectBtn clicks through OnCollect. The screen neither closes nor changes
        /// state on its own when this happens.
        /// </summary>
        public event Action CollectClicked;
        /// <summary>
        /// Raised from _closeBtn clicks through OnClose. The popup is not closed here; closing is
        /// left to the subscriber, and the parameterless Close override is what reports
        /// _resultShown.
        /// </summary>
        public event Action CloseClicked;

        /// <summary>
        /// Wraps the body of PickItem: that body runs while the handle returned by
        /// ExecuteWithCancellationAsync is held. The handle is released when the using block ends,
        /// which happens only after the completion source settles.
        /// </summary>
        readonly LockWithCancellation _itemPickLock = new LockWithCancellation();
        /// <summary>
        /// Index of the last picked tile, or -1 until PickItem runs. SetWinState uses this -1 to do
        /// nothing when it is called before any pick.
        /// </summary>
        int _pickedIndex = -1;

        /// <summary>
        /// Tells the base layout to place this popup at the bottom when the screen is in portrait
        /// orientation.
        /// </summary>
        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.OnBottom;

        /// <summary>
        /// Passes the root container to the base layout. Handlers and lists are set up in
        /// OnInitialize, and the node fields are filled by InitializeComponents.
        /// </summary>
        public MgapV2Screen(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Wires the three action buttons and the eight tiles and builds the four parallel per-tile
        /// lists. It reads the node fields, so InitializeComponents must already have filled them.
        /// The tiles end up disabled until SetPlayState is called.
        /// </summary>
        protected override void OnInitialize()
        {
            // Base initialization runs first, before any handler is attached or any list is built.
            base.OnInitialize();

            // The three action buttons only forward their clicks to the public events, through
            // OnBuy, OnCollect and OnClose.
            _scratchBtn.Clicked += OnBuy;
            _collectBtn.Clicked += OnCollect;
            _closeBtn.Clicked += OnClose;

            // The order here defines tile indexes 0 to 7 for the whole class. The next three lists
            // must keep the same order, or a click on one tile would label and animate another.
            _buttons = new List<ButtonNode>()
            {
                _iconBox1,
                _iconBox2,
                _iconBox3,
                _iconBox4,
                _iconBox5,
                _iconBox6,
                _iconBox7,
                _iconBox8
            };

            // Scratch animation node for each tile, in the same order as _buttons.
            _scratchAnimations = new List<ControlNode>()
            {
                _iconState1,
                _iconState2,
                _iconState3,
                _iconState4,
                _iconState5,
                _iconState6,
                _iconState7,
                _iconState8
            };

            // Multiplier text node nested under each tile's txt_icon_win and txt_multiplayer
            // containers, in the same order as _buttons.
            _multiplierTexts = new List<BitmapTextNode>()
            {
                _iconState1txt_icon_wintxt_multiplayertxt,
                _iconState2txt_icon_wintxt_multiplayertxt,
                _iconState3txt_icon_wintxt_multiplayertxt,
                _iconState4txt_icon_wintxt_multiplayertxt,
                _iconState5txt_icon_wintxt_multiplayertxt,
                _iconState6txt_icon_wintxt_multiplayertxt,
                _iconState7txt_icon_wintxt_multiplayertxt,
                _iconState8txt_icon_wintxt_multiplayertxt
            };

            // Coin flight event name for each tile, in the same order as _buttons.
            _coinFlyAnimations = new List<string>()
            {
                States.Icon1,
                States.Icon2,
                States.Icon3,
                States.Icon4,
                States.Icon5,
                States.Icon6,
                States.Icon7,
                States.Icon8
            };

            // Every tile button routes its click to PickItem with itself as the argument, and
            // PickItem turns the button back into an index with IndexOf.
            foreach (var button in _buttons)
            {
                // Since C# 5 a foreach variable is fresh on each iteration, so each lambda
                // captures its own button rather than the last one in the list.
                button.Clicked += () => PickItem(button);
            }

            // Starts with all tiles disabled and the pick animation sent Disappear. Within this
            // class, only SetPlayState unlocks them.
            SetButtonsLockState(true);
        }

        /// <summary>
        /// Moves the content container to BeforeScratch, then enables the eight tiles and sends
        /// Appear to the pick animation. This method is public and is not called within this class.
        /// </summary>
        public void SetPlayState()
        {
            ContentContainer_BeforeScratch();
            SetButtonsLockState(false);
        }

        /// <summary>
        /// Shows the smallest and largest multiplier and keeps a shuffled copy for the later
        /// reveal. LINQ Min and Max throw InvalidOperationException on an empty list, so at least
        /// one value is required. For the reveal to fill every unpicked tile, the list must still
        /// hold at least seven entries after SetResult removes the win multiplier.
        /// </summary>
        public void SetMultipliers(IList<double> multipliers)
        {
            // Example: for the values 2, 5, 0.5 and 10, _txt_min shows 0.5 and _txt_max shows 10,
            // each formatted with ToCommaSeparatedStringWithFractional.
            _txt_min.TextRenderer.Text = multipliers.Min().ToCommaSeparatedStringWithFractional();
            _txt_max.TextRenderer.Text = multipliers.Max().ToCommaSeparatedStringWithFractional();

            // Randomize a sequence of multipliers
            _multipliers = multipliers.OrderBy(_ => Guid.NewGuid()).ToList();
        }

        /// <summary>
        /// Fills the result texts and trims the shuffled multipliers. It reads _multipliers, so it
        /// must follow SetMultipliers, and it must precede SetWinState so that RevealUnpickedIcons
        /// reads the trimmed list.
        /// </summary>
        public void SetResult(double winAmount, double purchaseAmount, double winMultiplier)
        {
            // Discard multiplier for the winning tile, so the player doesn't see duplicate multipliers there
            if (_multipliers.Count >= _scratchAnimations.Count)
            {
                // List Remove drops only the first entry exactly equal to winMultiplier, and if
                // none matches the list is unchanged. Example: eight values including 10, with a
                // win of 10, leave seven, one per unpicked tile. With only seven values the check
                // fails and nothing is removed.
                _multipliers.Remove(winMultiplier);
            }
            // The win amount goes to _win_txt under formula_txt. The next two lines write
            // purchaseAmount into _txt_won and winMultiplier into _multiplayer_txt, both under
            // Purchase_txt.
            _win_txt.TextRenderer.Text = winAmount.ToCommaSeparatedString();
            _txt_won.TextRenderer.Text = purchaseAmount.ToCommaSeparatedString();
            _multiplayer_txt.TextRenderer.Text = winMultiplier.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// Plays the reveal for the picked tile and everything after it. It writes winMultiplier on
        /// the picked tile's text, posts Scratch to that tile and hides its button, sends Icon to
        /// coin_scrach_icons, awaits the tile's coin flight event and then runs CompletePick.
        /// Example: picking _iconBox3 sets _pickedIndex to 2, so the text goes to the third
        /// multiplier text node and the flight event is States.Icon3.
        /// </summary>
        public async Task SetWinState(double winMultiplier)
        {
            // If this is called before any pick, _pickedIndex is still -1 and the method returns
            // without touching any node or the completion source.
            if (_pickedIndex < 0)
            {
                return;
            }

            // The picked tile is the only one labelled with the win multiplier; the unpicked tiles
            // get shuffled values later in RevealUnpickedIcons.
            _multiplierTexts[_pickedIndex].TextRenderer.Text = winMultiplier.ToCommaSeparatedStringWithFractional();

            RevealScratchedIcon(); // Actually activate the Scratch animation
            // The coin flight below is awaited before CompletePick, so the other tiles are
            // revealed only after the task from posting this tile's flight event finishes.
            CoinScrachIcons_Icon(); // Start coin animation

            // Animate the coin flying from the picked button to the bottom
            await _icon.PostStateMachineEventAsync(_coinFlyAnimations[_pickedIndex]);

            // CompletePick reveals the remaining tiles, switches to the result state and releases
            // the PickItem that is waiting.
            await CompletePick();
        }

        /// <summary>
        /// Marks the picked tile as scratched. RevealUnpickedIcons later skips a tile when
        /// IsInState(Scratch) is true, so it depends on this event having put the node into that
        /// state.
        /// </summary>
        void RevealScratchedIcon()
        {
            // Posted without awaiting, unlike the coin flight and the Show events for the other
            // tiles.
            _scratchAnimations[_pickedIndex].PostStateMachineEvent(States.Scratch);
            _buttons[_pickedIndex].Hidden = true; // Do not re-enable the button in the future
        }

        /// <summary>
        /// Reveals every tile whose animation node is not in Scratch. Each such tile gets the next
        /// unused shuffled multiplier, its button is hidden and Show is posted to it, and one task
        /// is returned for all the Show posts. The multiplier position is the number of tiles
        /// handled so far, not the tile index. Example with tile 2 picked: tiles 0 and 1 get
        /// _multipliers[0] and [1], and tiles 3 to 7 get [2] to [6].
        /// </summary>
        Task RevealUnpickedIcons()
        {
            // Also serves as a counter: its Count is the index of the next multiplier to use.
            var animationCompletionTasks = new List<Task>();
            foreach (var scratchAnimationNode in _scratchAnimations)
            {
                // Tiles already in Scratch, normally only the picked one, are left as they are and
                // use up no multiplier.
                if (!scratchAnimationNode.IsInState(States.Scratch))
                {
                    // _multipliers must hold at least as many entries as there are unscratched
                    // tiles, or this indexer throws ArgumentOutOfRangeException.
                    var multiplier = _multipliers[animationCompletionTasks.Count];

                    // Finds the tile position so that the parallel text and button lists can be
                    // indexed.
                    var index = _scratchAnimations.IndexOf(scratchAnimationNode);
                    _multiplierTexts[index].TextRenderer.Text = multiplier.ToCommaSeparatedStringWithFractional();

                    // Hidden is set on each revealed tile, just as RevealScratchedIcon does for
                    // the picked one.
                    _buttons[index].Hidden = true;
                    // The Show events for all these tiles are posted inside this loop and are
                    // awaited together afterwards by Task.WhenAll.
                    animationCompletionTasks.Add(scratchAnimationNode.PostStateMachineEventAsync(States.Show));
                }
            }
            // Task.WhenAll over an empty list completes at once, which is what happens when every
            // tile is already in Scratch.
            return Task.WhenAll(animationCompletionTasks);
        }

        /// <summary>
        /// Finishes a round: it awaits all reveals, moves the content container to Result, sets
        /// _resultShown and completes the pick's completion source.
        /// </summary>
        async Task CompletePick()
        {
            await RevealUnpickedIcons();
            // The result state is entered only after every Show task has finished.
            ContentContainer_Result();

            // Set before the completion source is signalled, so anything resumed by that signal,
            // including the rest of PickItem, already sees the flag as true.
            _resultShown = true;
            // Completing this task lets PickItem leave its using block and release the handle
            // taken from _itemPickLock.
            _animationCompletionSource?.SetResult();
        }

        /// <summary>
        /// Handles a tile click. While holding the pick lock it creates a fresh completion source,
        /// records the tile index, disables all tiles and raises ItemPicked. It then waits until
        /// CompletePick or Dispose settles the source. It is async void, so the click returns at
        /// the first await and nothing outside observes when it completes.
        /// </summary>
        async void PickItem(ButtonNode itemButton)
        {
            try
            {
                // Everything up to the end of the wait runs while the handle from
                // ExecuteWithCancellationAsync is held, and the handle is disposed only after the
                // completion source settles.
                using (await _itemPickLock.ExecuteWithCancellationAsync())
                {
                    // A new source is created for each pick, so a task completed or canceled in an
                    // earlier round is never awaited again.
                    _animationCompletionSource = new TaskCompletionSource();
                    // IndexOf gives 0 to 7 for the eight tiles, and this index then selects the
                    // text node, the scratch node and the coin flight event in SetWinState.
                    _pickedIndex = _buttons.IndexOf(itemButton);

                    // The tiles are disabled before ItemPicked is raised, so handlers run with the
                    // board already locked. The pick animation gets Disappear in the same call.
                    SetButtonsLockState(true);
                    // Subscribers are invoked synchronously, before the wait below starts.
                    ItemPicked?.Invoke();

                    // Completes when CompletePick calls SetResult, or throws when Dispose calls
                    // TrySetCanceled. Awaiting a canceled task throws TaskCanceledException, which
                    // the catch below handles because it derives from OperationCanceledException.
                    await _animationCompletionSource.Task;
                }
            }
            catch (OperationCanceledException)
            {
                // Empty intentionally
            }
        }

        /// <summary>
        /// Sets Disabled on all eight tiles to lockState and drives the pick animation to match:
        /// Disappear when locking, Appear when unlocking. Within this class it is called with true
        /// at initialization and on each pick, and with false only from SetPlayState.
        /// </summary>
        void SetButtonsLockState(bool lockState)
        {
            foreach (var button in _buttons)
            {
                button.Disabled = lockState;
            }

            if (lockState)
            {
                PickAnim_Disappear();
            }
            else
            {
                PickAnim_Appear();
            }
        }

        /// <summary>
        /// Forwards a _scratchBtn click to BuyClicked. The call is null-conditional, so with no
        /// subscriber the click has no effect.
        /// </summary>
        void OnBuy()
        {
            BuyClicked?.Invoke();
        }

        /// <summary>
        /// Forwards a _collectBtn click to CollectClicked, with no other effect on the screen.
        /// </summary>
        void OnCollect()
        {
            CollectClicked?.Invoke();
        }

        /// <summary>
        /// Forwards a _closeBtn click to CloseClicked; it does not close the popup itself.
        /// </summary>
        void OnClose()
        {
            CloseClicked?.Invoke();
        }

        /// <summary>
        /// Closes with a result whose SucccessfullyCollected is true only if CompletePick has run.
        /// For example, it is false when the popup is closed before any tile is picked.
        /// </summary>
        public override void Close()
        {
            Close(new MgapV2ScreenResult
            {
                SucccessfullyCollected = _resultShown
            });
        }

        /// <summary>
        /// Adds the given control as a child of the benefits placeholder, which
        /// InitializeComponents finds under the content container.
        /// </summary>
        public void AddBenefitIcons(BenefitIconsUiControl benefitIcons)
        {
            _benefits_placeholder.AddChild(benefitIcons);
        }

        /// <summary>
        /// Returns true for every back navigation. It does not call the base method, change any
        /// state or raise CloseClicked.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        /// <summary>
        /// Writes the formatted cost into txt_price, a text node that InitializeComponents finds
        /// inside the scratch button.
        /// </summary>
        public void SetCost(double cost)
        {
            _txt_price.TextRenderer.Text = cost.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// On disposal, cancels a pick wait that is still pending, so that PickItem's await throws
        /// and its catch absorbs the exception. The base disposal then runs in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // TrySetCanceled, unlike SetCanceled, does not throw when the source has already
                // completed, so disposing after a finished round changes nothing here.
                _animationCompletionSource?.TrySetCanceled();
            }

            // Runs on both the disposing path and the finalizer path.
            base.Dispose(disposing);
        }

        #region Auto-generated members

        /// <summary>
        /// Event name constants for node state machines. Each constant is passed as-is to SendEvent
        /// or PostStateMachineEvent, so the string value, not the constant's name, is what a node's
        /// state machine receives.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Show is sent to several kinds of node: the content container, both coin containers
            /// and, through RevealUnpickedIcons, each unpicked tile's scratch node.
            /// </summary>
            public const string Show = "show";
            public const string BeforeScratch = "beforeScratch";
            public const string Result = "result";
            public const string Off = "off";
            public const string Wawe = "wawe";
            public const string Up = "up";
            public const string Down = "down";
            public const string Hover = "hover";
            public const string Dis = "dis";
            public const string AfterTap = "afterTap";
            public const string Statick = "statick";
            /// <summary>
            /// Scratch marks a tile as picked, and RevealUnpickedIcons tests for it with IsInState.
            /// </summary>
            public const string Scratch = "scratch";
            public const string Appear = "appear";
            public const string Static = "static";
            public const string Disappear = "disappear";
            public const string Default = "default";
            /// <summary>
            /// Icon goes to coin_scrach_icons when a win is shown, while Icon1 to Icon8 below go to
            /// the icon node inside it, one per tile.
            /// </summary>
            public const string Icon = "icon";
            public const string Icon1 = "icon1";
            public const string Icon2 = "icon2";
            public const string Icon3 = "icon3";
            public const string Icon4 = "icon4";
            public const string Icon5 = "icon5";
            public const string Icon6 = "icon6";
            public const string Icon7 = "icon7";
            public const string Icon8 = "icon8";
        }

        /// <summary>
        /// Root of every node lookup except its own, which starts from _sceneObject. Every other
        /// field is found under this node, either directly or through one of its descendants.
        /// </summary>
        protected ControlNode _contentContainer;
        /// <summary>
        /// First of 61 lamp nodes found directly under the content container. Their ids run from 01
        /// to 61, with 60, 59 and 58 listed after 10. They are driven only through their Off and
        /// Wawe methods.
        /// </summary>
        protected ControlNode _lamp_01;
        protected ControlNode _lamp_02;
        protected ControlNode _lamp_03;
        protected ControlNode _lamp_04;
        protected ControlNode _lamp_05;
        protected ControlNode _lamp_06;
        protected ControlNode _lamp_07;
        protected ControlNode _lamp_08;
        protected ControlNode _lamp_09;
        protected ControlNode _lamp_10;
        protected ControlNode _lamp_60;
        protected ControlNode _lamp_59;
        protected ControlNode _lamp_58;
        protected ControlNode _lamp_11;
        protected ControlNode _lamp_12;
        protected ControlNode _lamp_13;
        protected ControlNode _lamp_14;
        protected ControlNode _lamp_15;
        protected ControlNode _lamp_16;
        protected ControlNode _lamp_17;
        protected ControlNode _lamp_18;
        protected ControlNode _lamp_19;
        protected ControlNode _lamp_20;
        protected ControlNode _lamp_21;
        protected ControlNode _lamp_22;
        protected ControlNode _lamp_23;
        protected ControlNode _lamp_24;
        protected ControlNode _lamp_25;
        protected ControlNode _lamp_26;
        protected ControlNode _lamp_27;
        protected ControlNode _lamp_28;
        protected ControlNode _lamp_29;
        protected ControlNode _lamp_30;
        protected ControlNode _lamp_31;
        protected ControlNode _lamp_32;
        protected ControlNode _lamp_33;
        protected ControlNode _lamp_34;
        protected ControlNode _lamp_35;
        protected ControlNode _lamp_36;
        protected ControlNode _lamp_37;
        protected ControlNode _lamp_38;
        protected ControlNode _lamp_39;
        protected ControlNode _lamp_40;
        protected ControlNode _lamp_41;
        protected ControlNode _lamp_42;
        protected ControlNode _lamp_43;
        protected ControlNode _lamp_44;
        protected ControlNode _lamp_45;
        protected ControlNode _lamp_46;
        protected ControlNode _lamp_47;
        protected ControlNode _lamp_48;
        protected ControlNode _lamp_49;
        protected ControlNode _lamp_50;
        protected ControlNode _lamp_51;
        protected ControlNode _lamp_52;
        protected ControlNode _lamp_53;
        protected ControlNode _lamp_54;
        protected ControlNode _lamp_55;
        protected ControlNode _lamp_56;
        protected ControlNode _lamp_57;
        protected ControlNode _lamp_61;
        /// <summary>
        /// Search root for the second set of border lamps, so InitializeComponents must assign it
        /// before those lookups.
        /// </summary>
        protected ContainerNode _iconBoxContainer;
        /// <summary>
        /// First of 32 border lamp nodes found under the content container, with ids 01 to 34
        /// except 08 and 28. The same ids are searched again under _iconBoxContainer into the
        /// _iconBoxContainerborder fields.
        /// </summary>
        protected ControlNode _border_lamp_01;
        protected ControlNode _border_lamp_02;
        protected ControlNode _border_lamp_03;
        protected ControlNode _border_lamp_04;
        protected ControlNode _border_lamp_05;
        protected ControlNode _border_lamp_06;
        protected ControlNode _border_lamp_07;
        protected ControlNode _border_lamp_09;
        protected ControlNode _border_lamp_10;
        protected ControlNode _border_lamp_11;
        protected ControlNode _border_lamp_12;
        protected ControlNode _border_lamp_13;
        protected ControlNode _border_lamp_14;
        protected ControlNode _border_lamp_15;
        protected ControlNode _border_lamp_16;
        protected ControlNode _border_lamp_17;
        protected ControlNode _border_lamp_18;
        protected ControlNode _border_lamp_19;
        protected ControlNode _border_lamp_20;
        protected ControlNode _border_lamp_21;
        protected ControlNode _border_lamp_22;
        protected ControlNode _border_lamp_23;
        protected ControlNode _border_lamp_24;
        protected ControlNode _border_lamp_25;
        protected ControlNode _border_lamp_26;
        protected ControlNode _border_lamp_27;
        protected ControlNode _border_lamp_29;
        protected ControlNode _border_lamp_30;
        protected ControlNode _border_lamp_31;
        protected ControlNode _border_lamp_32;
        protected ControlNode _border_lamp_33;
        protected ControlNode _border_lamp_34;
        /// <summary>
        /// The eight tile buttons that OnInitialize collects into _buttons.
        /// </summary>
        protected ButtonNode _iconBox1;
        protected ButtonNode _iconBox2;
        protected ButtonNode _iconBox3;
        protected ButtonNode _iconBox4;
        protected ButtonNode _iconBox5;
        protected ButtonNode _iconBox6;
        protected ButtonNode _iconBox7;
        protected ButtonNode _iconBox8;
        /// <summary>
        /// Buy button: its click raises BuyClicked, and it is the search root for _txt_price.
        /// </summary>
        protected ButtonNode _scratchBtn;
        /// <summary>
        /// Search root for the minimum and maximum multiplier texts.
        /// </summary>
        protected RenderStatesNode _rewardValue;
        /// <summary>
        /// Search root for _win_txt.
        /// </summary>
        protected RenderStatesNode _formula_txt;
        /// <summary>
        /// Close button: its click raises CloseClicked.
        /// </summary>
        protected ButtonNode _closeBtn;
        /// <summary>
        /// The coinContainer found under the content container. It is a separate field from
        /// _coin_scrach_iconscoinContainer, which uses the same id under coin_scrach_icons.
        /// </summary>
        protected ControlNode _coinContainer;
        /// <summary>
        /// Search root for _txt_won and _multiplayer_txt.
        /// </summary>
        protected RenderStatesNode _purchase_txt;
        /// <summary>
        /// Parent node that AddBenefitIcons adds controls to.
        /// </summary>
        protected ContainerNode _benefits_placeholder;
        protected ContainerNode _tooltip_placeholder;
        /// <summary>
        /// Per-tile scratch animation nodes gathered into _scratchAnimations. Each one is also the
        /// root for its tile's txt_icon_win lookup.
        /// </summary>
        protected ControlNode _iconState1;
        protected ControlNode _iconState2;
        protected ControlNode _iconState3;
        protected ControlNode _iconState4;
        protected ControlNode _iconState5;
        protected ControlNode _iconState6;
        protected ControlNode _iconState7;
        protected ControlNode _iconState8;
        /// <summary>
        /// Receives Appear and Disappear from SetButtonsLockState as the tiles are unlocked and
        /// locked.
        /// </summary>
        protected ControlNode _pickAnim;
        /// <summary>
        /// Receives the Icon event in SetWinState and is the search root for _icon and for its own
        /// coinContainer.
        /// </summary>
        protected ControlNode _coin_scrach_icons;
        /// <summary>
        /// Texts written in this class: the price by SetCost, min and max by SetMultipliers, and
        /// the win, won and multiplayer texts by SetResult.
        /// </summary>
        protected BitmapTextNode _txt_price;
        protected BitmapTextNode _txt_min;
        protected BitmapTextNode _txt_max;
        protected BitmapTextNode _win_txt;
        protected BitmapTextNode _txt_won;
        protected BitmapTextNode _multiplayer_txt;
        protected ButtonNode _fakeBtn;
        /// <summary>
        /// Collect button: its click raises CollectClicked.
        /// </summary>
        protected ButtonNode _collectBtn;
        /// <summary>
        /// Border lamps with the same ids as the _border_lamp_ fields, but searched under
        /// _iconBoxContainer instead of the content container.
        /// </summary>
        protected ControlNode _iconBoxContainerborder_lamp_01;
        protected ControlNode _iconBoxContainerborder_lamp_02;
        protected ControlNode _iconBoxContainerborder_lamp_03;
        protected ControlNode _iconBoxContainerborder_lamp_04;
        protected ControlNode _iconBoxContainerborder_lamp_05;
        protected ControlNode _iconBoxContainerborder_lamp_06;
        protected ControlNode _iconBoxContainerborder_lamp_07;
        protected ControlNode _iconBoxContainerborder_lamp_09;
        protected ControlNode _iconBoxContainerborder_lamp_10;
        protected ControlNode _iconBoxContainerborder_lamp_11;
        protected ControlNode _iconBoxContainerborder_lamp_12;
        protected ControlNode _iconBoxContainerborder_lamp_13;
        protected ControlNode _iconBoxContainerborder_lamp_14;
        protected ControlNode _iconBoxContainerborder_lamp_15;
        protected ControlNode _iconBoxContainerborder_lamp_16;
        protected ControlNode _iconBoxContainerborder_lamp_17;
        protected ControlNode _iconBoxContainerborder_lamp_18;
        protected ControlNode _iconBoxContainerborder_lamp_19;
        protected ControlNode _iconBoxContainerborder_lamp_20;
        protected ControlNode _iconBoxContainerborder_lamp_21;
        protected ControlNode _iconBoxContainerborder_lamp_22;
        protected ControlNode _iconBoxContainerborder_lamp_23;
        protected ControlNode _iconBoxContainerborder_lamp_24;
        protected ControlNode _iconBoxContainerborder_lamp_25;
        protected ControlNode _iconBoxContainerborder_lamp_26;
        protected ControlNode _iconBoxContainerborder_lamp_27;
        protected ControlNode _iconBoxContainerborder_lamp_29;
        protected ControlNode _iconBoxContainerborder_lamp_30;
        protected ControlNode _iconBoxContainerborder_lamp_31;
        protected ControlNode _iconBoxContainerborder_lamp_32;
        protected ControlNode _iconBoxContainerborder_lamp_33;
        protected ControlNode _iconBoxContainerborder_lamp_34;
        protected ControlNode _coin_scrach_iconscoinContainer;
        /// <summary>
        /// Node that receives the per-tile coin flight events, which SetWinState posts and awaits.
        /// </summary>
        protected ControlNode _icon;
        /// <summary>
        /// Intermediate containers on the path from each tile's scratch node down to its multiplier
        /// text.
        /// </summary>
        protected ContainerNode _iconState1txt_icon_win;
        protected ContainerNode _iconState2txt_icon_win;
        protected ContainerNode _iconState3txt_icon_win;
        protected ContainerNode _iconState4txt_icon_win;
        protected ContainerNode _iconState5txt_icon_win;
        protected ContainerNode _iconState6txt_icon_win;
        protected ContainerNode _iconState7txt_icon_win;
        protected ContainerNode _iconState8txt_icon_win;
        protected ContainerNode _iconState1txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState2txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState3txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState4txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState5txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState6txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState7txt_icon_wintxt_multiplayer;
        protected ContainerNode _iconState8txt_icon_wintxt_multiplayer;
        /// <summary>
        /// Multiplier text for each tile, collected into _multiplierTexts.
        /// </summary>
        protected BitmapTextNode _iconState1txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState2txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState3txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState4txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState5txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState6txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState7txt_icon_wintxt_multiplayertxt;
        protected BitmapTextNode _iconState8txt_icon_wintxt_multiplayertxt;

        /// <summary>
        /// Fills every node field by id. Each child search runs on a field set earlier in this
        /// method, so parents are looked up before their children; moving a parent below its
        /// children would search on a null reference. The base implementation runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The only lookup that starts from _sceneObject; every other node descends from this
            // one.
            _contentContainer = _sceneObject.FindById<ControlNode>("contentContainer");
            // Lamp ids are searched directly under the content container, in the same order as the
            // field declarations.
            _lamp_01 = _contentContainer.FindById<ControlNode>("lamp_01");
            _lamp_02 = _contentContainer.FindById<ControlNode>("lamp_02");
            _lamp_03 = _contentContainer.FindById<ControlNode>("lamp_03");
            _lamp_04 = _contentContainer.FindById<ControlNode>("lamp_04");
            _lamp_05 = _contentContainer.FindById<ControlNode>("lamp_05");
            _lamp_06 = _contentContainer.FindById<ControlNode>("lamp_06");
            _lamp_07 = _contentContainer.FindById<ControlNode>("lamp_07");
            _lamp_08 = _contentContainer.FindById<ControlNode>("lamp_08");
            _lamp_09 = _contentContainer.FindById<ControlNode>("lamp_09");
            _lamp_10 = _contentContainer.FindById<ControlNode>("lamp_10");
            _lamp_60 = _contentContainer.FindById<ControlNode>("lamp_60");
            _lamp_59 = _contentContainer.FindById<ControlNode>("lamp_59");
            _lamp_58 = _contentContainer.FindById<ControlNode>("lamp_58");
            _lamp_11 = _contentContainer.FindById<ControlNode>("lamp_11");
            _lamp_12 = _contentContainer.FindById<ControlNode>("lamp_12");
            _lamp_13 = _contentContainer.FindById<ControlNode>("lamp_13");
            _lamp_14 = _contentContainer.FindById<ControlNode>("lamp_14");
            _lamp_15 = _contentContainer.FindById<ControlNode>("lamp_15");
            _lamp_16 = _contentContainer.FindById<ControlNode>("lamp_16");
            _lamp_17 = _contentContainer.FindById<ControlNode>("lamp_17");
            _lamp_18 = _contentContainer.FindById<ControlNode>("lamp_18");
            _lamp_19 = _contentContainer.FindById<ControlNode>("lamp_19");
            _lamp_20 = _contentContainer.FindById<ControlNode>("lamp_20");
            _lamp_21 = _contentContainer.FindById<ControlNode>("lamp_21");
            _lamp_22 = _contentContainer.FindById<ControlNode>("lamp_22");
            _lamp_23 = _contentContainer.FindById<ControlNode>("lamp_23");
            _lamp_24 = _contentContainer.FindById<ControlNode>("lamp_24");
            _lamp_25 = _contentContainer.FindById<ControlNode>("lamp_25");
            _lamp_26 = _contentContainer.FindById<ControlNode>("lamp_26");
            _lamp_27 = _contentContainer.FindById<ControlNode>("lamp_27");
            _lamp_28 = _contentContainer.FindById<ControlNode>("lamp_28");
            _lamp_29 = _contentContainer.FindById<ControlNode>("lamp_29");
            _lamp_30 = _contentContainer.FindById<ControlNode>("lamp_30");
            _lamp_31 = _contentContainer.FindById<ControlNode>("lamp_31");
            _lamp_32 = _contentContainer.FindById<ControlNode>("lamp_32");
            _lamp_33 = _contentContainer.FindById<ControlNode>("lamp_33");
            _lamp_34 = _contentContainer.FindById<ControlNode>("lamp_34");
            _lamp_35 = _contentContainer.FindById<ControlNode>("lamp_35");
            _lamp_36 = _contentContainer.FindById<ControlNode>("lamp_36");
            _lamp_37 = _contentContainer.FindById<ControlNode>("lamp_37");
            _lamp_38 = _contentContainer.FindById<ControlNode>("lamp_38");
            _lamp_39 = _contentContainer.FindById<ControlNode>("lamp_39");
            _lamp_40 = _contentContainer.FindById<ControlNode>("lamp_40");
            _lamp_41 = _contentContainer.FindById<ControlNode>("lamp_41");
            _lamp_42 = _contentContainer.FindById<ControlNode>("lamp_42");
            _lamp_43 = _contentContainer.FindById<ControlNode>("lamp_43");
            _lamp_44 = _contentContainer.FindById<ControlNode>("lamp_44");
            _lamp_45 = _contentContainer.FindById<ControlNode>("lamp_45");
            _lamp_46 = _contentContainer.FindById<ControlNode>("lamp_46");
            _lamp_47 = _contentContainer.FindById<ControlNode>("lamp_47");
            _lamp_48 = _contentContainer.FindById<ControlNode>("lamp_48");
            _lamp_49 = _contentContainer.FindById<ControlNode>("lamp_49");
            _lamp_50 = _contentContainer.FindById<ControlNode>("lamp_50");
            _lamp_51 = _contentContainer.FindById<ControlNode>("lamp_51");
            _lamp_52 = _contentContainer.FindById<ControlNode>("lamp_52");
            _lamp_53 = _contentContainer.FindById<ControlNode>("lamp_53");
            _lamp_54 = _contentContainer.FindById<ControlNode>("lamp_54");
            _lamp_55 = _contentContainer.FindById<ControlNode>("lamp_55");
            _lamp_56 = _contentContainer.FindById<ControlNode>("lamp_56");
            _lamp_57 = _contentContainer.FindById<ControlNode>("lamp_57");
            _lamp_61 = _contentContainer.FindById<ControlNode>("lamp_61");
            // Assigned here so that the border lamp searches under it further down have a root.
            _iconBoxContainer = _contentContainer.FindById<ContainerNode>("iconBoxContainer");
            // These border lamp ids are searched under the content container; the same ids are
            // searched again under _iconBoxContainer further down.
            _border_lamp_01 = _contentContainer.FindById<ControlNode>("border_lamp_01");
            _border_lamp_02 = _contentContainer.FindById<ControlNode>("border_lamp_02");
            _border_lamp_03 = _contentContainer.FindById<ControlNode>("border_lamp_03");
            _border_lamp_04 = _contentContainer.FindById<ControlNode>("border_lamp_04");
            _border_lamp_05 = _contentContainer.FindById<ControlNode>("border_lamp_05");
            _border_lamp_06 = _contentContainer.FindById<ControlNode>("border_lamp_06");
            _border_lamp_07 = _contentContainer.FindById<ControlNode>("border_lamp_07");
            _border_lamp_09 = _contentContainer.FindById<ControlNode>("border_lamp_09");
            _border_lamp_10 = _contentContainer.FindById<ControlNode>("border_lamp_10");
            _border_lamp_11 = _contentContainer.FindById<ControlNode>("border_lamp_11");
            _border_lamp_12 = _contentContainer.FindById<ControlNode>("border_lamp_12");
            _border_lamp_13 = _contentContainer.FindById<ControlNode>("border_lamp_13");
            _border_lamp_14 = _contentContainer.FindById<ControlNode>("border_lamp_14");
            _border_lamp_15 = _contentContainer.FindById<ControlNode>("border_lamp_15");
            _border_lamp_16 = _contentContainer.FindById<ControlNode>("border_lamp_16");
            _border_lamp_17 = _contentContainer.FindById<ControlNode>("border_lamp_17");
            _border_lamp_18 = _contentContainer.FindById<ControlNode>("border_lamp_18");
            _border_lamp_19 = _contentContainer.FindById<ControlNode>("border_lamp_19");
            _border_lamp_20 = _contentContainer.FindById<ControlNode>("border_lamp_20");
            _border_lamp_21 = _contentContainer.FindById<ControlNode>("border_lamp_21");
            _border_lamp_22 = _contentContainer.FindById<ControlNode>("border_lamp_22");
            _border_lamp_23 = _contentContainer.FindById<ControlNode>("border_lamp_23");
            _border_lamp_24 = _contentContainer.FindById<ControlNode>("border_lamp_24");
            _border_lamp_25 = _contentContainer.FindById<ControlNode>("border_lamp_25");
            _border_lamp_26 = _contentContainer.FindById<ControlNode>("border_lamp_26");
            _border_lamp_27 = _contentContainer.FindById<ControlNode>("border_lamp_27");
            _border_lamp_29 = _contentContainer.FindById<ControlNode>("border_lamp_29");
            _border_lamp_30 = _contentContainer.FindById<ControlNode>("border_lamp_30");
            _border_lamp_31 = _contentContainer.FindById<ControlNode>("border_lamp_31");
            _border_lamp_32 = _contentContainer.FindById<ControlNode>("border_lamp_32");
            _border_lamp_33 = _contentContainer.FindById<ControlNode>("border_lamp_33");
            _border_lamp_34 = _contentContainer.FindById<ControlNode>("border_lamp_34");
            // Tile buttons: the ids iconBox1 to iconBox8 become tile indexes 0 to 7 through the
            // _buttons list.
            _iconBox1 = _contentContainer.FindById<ButtonNode>("iconBox1");
            _iconBox2 = _contentContainer.FindById<ButtonNode>("iconBox2");
            _iconBox3 = _contentContainer.FindById<ButtonNode>("iconBox3");
            _iconBox4 = _contentContainer.FindById<ButtonNode>("iconBox4");
            _iconBox5 = _contentContainer.FindById<ButtonNode>("iconBox5");
            _iconBox6 = _contentContainer.FindById<ButtonNode>("iconBox6");
            _iconBox7 = _contentContainer.FindById<ButtonNode>("iconBox7");
            _iconBox8 = _contentContainer.FindById<ButtonNode>("iconBox8");
            // Some ids start with a capital letter (ScratchBtn, CloseBtn, Purchase_txt,
            // CollectBtn) while their fields do not. The id string is what is matched.
            _scratchBtn = _contentContainer.FindById<ButtonNode>("ScratchBtn");
            _rewardValue = _contentContainer.FindById<RenderStatesNode>("rewardValue");
            _formula_txt = _contentContainer.FindById<RenderStatesNode>("formula_txt");
            _closeBtn = _contentContainer.FindById<ButtonNode>("CloseBtn");
            _coinContainer = _contentContainer.FindById<ControlNode>("coinContainer");
            _purchase_txt = _contentContainer.FindById<RenderStatesNode>("Purchase_txt");
            _benefits_placeholder = _contentContainer.FindById<ContainerNode>("benefits_placeholder");
            _tooltip_placeholder = _contentContainer.FindById<ContainerNode>("tooltip_placeholder");
            // The scratch node for each tile, each searched again below for its txt_icon_win
            // container.
            _iconState1 = _contentContainer.FindById<ControlNode>("iconState1");
            _iconState2 = _contentContainer.FindById<ControlNode>("iconState2");
            _iconState3 = _contentContainer.FindById<ControlNode>("iconState3");
            _iconState4 = _contentContainer.FindById<ControlNode>("iconState4");
            _iconState5 = _contentContainer.FindById<ControlNode>("iconState5");
            _iconState6 = _contentContainer.FindById<ControlNode>("iconState6");
            _iconState7 = _contentContainer.FindById<ControlNode>("iconState7");
            _iconState8 = _contentContainer.FindById<ControlNode>("iconState8");
            // The pick animation node and the coin icons group, used by SetButtonsLockState and
            // SetWinState.
            _pickAnim = _contentContainer.FindById<ControlNode>("pickAnim");
            _coin_scrach_icons = _contentContainer.FindById<ControlNode>("coin_scrach_icons");
            _fakeBtn = _contentContainer.FindById<ButtonNode>("fakeBtn");
            _collectBtn = _contentContainer.FindById<ButtonNode>("CollectBtn");
            // Second border lamp set, this time rooted at _iconBoxContainer, with the same ids as
            // the first set.
            _iconBoxContainerborder_lamp_01 = _iconBoxContainer.FindById<ControlNode>("border_lamp_01");
            _iconBoxContainerborder_lamp_02 = _iconBoxContainer.FindById<ControlNode>("border_lamp_02");
            _iconBoxContainerborder_lamp_03 = _iconBoxContainer.FindById<ControlNode>("border_lamp_03");
            _iconBoxContainerborder_lamp_04 = _iconBoxContainer.FindById<ControlNode>("border_lamp_04");
            _iconBoxContainerborder_lamp_05 = _iconBoxContainer.FindById<ControlNode>("border_lamp_05");
            _iconBoxContainerborder_lamp_06 = _iconBoxContainer.FindById<ControlNode>("border_lamp_06");
            _iconBoxContainerborder_lamp_07 = _iconBoxContainer.FindById<ControlNode>("border_lamp_07");
            _iconBoxContainerborder_lamp_09 = _iconBoxContainer.FindById<ControlNode>("border_lamp_09");
            _iconBoxContainerborder_lamp_10 = _iconBoxContainer.FindById<ControlNode>("border_lamp_10");
            _iconBoxContainerborder_lamp_11 = _iconBoxContainer.FindById<ControlNode>("border_lamp_11");
            _iconBoxContainerborder_lamp_12 = _iconBoxContainer.FindById<ControlNode>("border_lamp_12");
            _iconBoxContainerborder_lamp_13 = _iconBoxContainer.FindById<ControlNode>("border_lamp_13");
            _iconBoxContainerborder_lamp_14 = _iconBoxContainer.FindById<ControlNode>("border_lamp_14");
            _iconBoxContainerborder_lamp_15 = _iconBoxContainer.FindById<ControlNode>("border_lamp_15");
            _iconBoxContainerborder_lamp_16 = _iconBoxContainer.FindById<ControlNode>("border_lamp_16");
            _iconBoxContainerborder_lamp_17 = _iconBoxContainer.FindById<ControlNode>("border_lamp_17");
            _iconBoxContainerborder_lamp_18 = _iconBoxContainer.FindById<ControlNode>("border_lamp_18");
            _iconBoxContainerborder_lamp_19 = _iconBoxContainer.FindById<ControlNode>("border_lamp_19");
            _iconBoxContainerborder_lamp_20 = _iconBoxContainer.FindById<ControlNode>("border_lamp_20");
            _iconBoxContainerborder_lamp_21 = _iconBoxContainer.FindById<ControlNode>("border_lamp_21");
            _iconBoxContainerborder_lamp_22 = _iconBoxContainer.FindById<ControlNode>("border_lamp_22");
            _iconBoxContainerborder_lamp_23 = _iconBoxContainer.FindById<ControlNode>("border_lamp_23");
            _iconBoxContainerborder_lamp_24 = _iconBoxContainer.FindById<ControlNode>("border_lamp_24");
            _iconBoxContainerborder_lamp_25 = _iconBoxContainer.FindById<ControlNode>("border_lamp_25");
            _iconBoxContainerborder_lamp_26 = _iconBoxContainer.FindById<ControlNode>("border_lamp_26");
            _iconBoxContainerborder_lamp_27 = _iconBoxContainer.FindById<ControlNode>("border_lamp_27");
            _iconBoxContainerborder_lamp_29 = _iconBoxContainer.FindById<ControlNode>("border_lamp_29");
            _iconBoxContainerborder_lamp_30 = _iconBoxContainer.FindById<ControlNode>("border_lamp_30");
            _iconBoxContainerborder_lamp_31 = _iconBoxContainer.FindById<ControlNode>("border_lamp_31");
            _iconBoxContainerborder_lamp_32 = _iconBoxContainer.FindById<ControlNode>("border_lamp_32");
            _iconBoxContainerborder_lamp_33 = _iconBoxContainer.FindById<ControlNode>("border_lamp_33");
            _iconBoxContainerborder_lamp_34 = _iconBoxContainer.FindById<ControlNode>("border_lamp_34");
            // Found inside the scratch button, so SetCost writes onto that button.
            _txt_price = _scratchBtn.FindById<BitmapTextNode>("txt_price");
            // The minimum and maximum texts both live under rewardValue.
            _txt_min = _rewardValue.FindById<BitmapTextNode>("txt_min");
            _txt_max = _rewardValue.FindById<BitmapTextNode>("txt_max");
            // Win amount text under formula_txt.
            _win_txt = _formula_txt.FindById<BitmapTextNode>("win_txt");
            // Both of these texts sit under Purchase_txt.
            _txt_won = _purchase_txt.FindById<BitmapTextNode>("txt_won");
            _multiplayer_txt = _purchase_txt.FindById<BitmapTextNode>("multiplayer_txt");
            // Uses the same id, coinContainer, as _coinContainer but is searched under
            // coin_scrach_icons, so it is a separate field.
            _coin_scrach_iconscoinContainer = _coin_scrach_icons.FindById<ControlNode>("coinContainer");
            _icon = _coin_scrach_icons.FindById<ControlNode>("icon");
            // Each tile has a chain of lookups: iconStateN, then txt_icon_win, then
            // txt_multiplayer, then txt. Each level searches under the field set on the lines
            // before it.
            _iconState1txt_icon_win = _iconState1.FindById<ContainerNode>("txt_icon_win");
            _iconState2txt_icon_win = _iconState2.FindById<ContainerNode>("txt_icon_win");
            _iconState3txt_icon_win = _iconState3.FindById<ContainerNode>("txt_icon_win");
            _iconState4txt_icon_win = _iconState4.FindById<ContainerNode>("txt_icon_win");
            _iconState5txt_icon_win = _iconState5.FindById<ContainerNode>("txt_icon_win");
            _iconState6txt_icon_win = _iconState6.FindById<ContainerNode>("txt_icon_win");
            _iconState7txt_icon_win = _iconState7.FindById<ContainerNode>("txt_icon_win");
            _iconState8txt_icon_win = _iconState8.FindById<ContainerNode>("txt_icon_win");
            // Second step of the chain, searched under each tile's txt_icon_win.
            _iconState1txt_icon_wintxt_multiplayer = _iconState1txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState2txt_icon_wintxt_multiplayer = _iconState2txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState3txt_icon_wintxt_multiplayer = _iconState3txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState4txt_icon_wintxt_multiplayer = _iconState4txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState5txt_icon_wintxt_multiplayer = _iconState5txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState6txt_icon_wintxt_multiplayer = _iconState6txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState7txt_icon_wintxt_multiplayer = _iconState7txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            _iconState8txt_icon_wintxt_multiplayer = _iconState8txt_icon_win.FindById<ContainerNode>("txt_multiplayer");
            // Last step: the text nodes that _multiplierTexts holds.
            _iconState1txt_icon_wintxt_multiplayertxt = _iconState1txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState2txt_icon_wintxt_multiplayertxt = _iconState2txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState3txt_icon_wintxt_multiplayertxt = _iconState3txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState4txt_icon_wintxt_multiplayertxt = _iconState4txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState5txt_icon_wintxt_multiplayertxt = _iconState5txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState6txt_icon_wintxt_multiplayertxt = _iconState6txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState7txt_icon_wintxt_multiplayertxt = _iconState7txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            _iconState8txt_icon_wintxt_multiplayertxt = _iconState8txt_icon_wintxt_multiplayer.FindById<BitmapTextNode>("txt");
            // Base initialization runs after every field in this method is assigned.
            base.InitializeComponents();
        }



        /// <summary>
        /// Each method below sends one event to one node's state machine with SendEvent, whereas
        /// the tile and coin code above posts events through PostStateMachineEvent and
        /// PostStateMachineEventAsync. ContentContainer_Show is not called within this class.
        /// </summary>
        public void ContentContainer_Show()
        {
            _contentContainer.StateMachine.SendEvent(States.Show);
        }

        /// <summary>
        /// Called from SetPlayState before the tiles are unlocked.
        /// </summary>
        public void ContentContainer_BeforeScratch()
        {
            _contentContainer.StateMachine.SendEvent(States.BeforeScratch);
        }

        /// <summary>
        /// Called from CompletePick after every unpicked tile's Show task has finished.
        /// </summary>
        public void ContentContainer_Result()
        {
            _contentContainer.StateMachine.SendEvent(States.Result);
        }

        /// <summary>
        /// Each of the 61 lamps has an Off and a Wawe method that sends that event to its node. The
        /// pairs follow the field order, so Lamp60, Lamp59 and Lamp58 come right after Lamp10. None
        /// of them is called within this class.
        /// </summary>
        public void Lamp01_Off()
        {
            _lamp_01.StateMachine.SendEvent(States.Off);
        }

        public void Lamp01_Wawe()
        {
            _lamp_01.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp02_Off()
        {
            _lamp_02.StateMachine.SendEvent(States.Off);
        }

        public void Lamp02_Wawe()
        {
            _lamp_02.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp03_Off()
        {
            _lamp_03.StateMachine.SendEvent(States.Off);
        }

        public void Lamp03_Wawe()
        {
            _lamp_03.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp04_Off()
        {
            _lamp_04.StateMachine.SendEvent(States.Off);
        }

        public void Lamp04_Wawe()
        {
            _lamp_04.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp05_Off()
        {
            _lamp_05.StateMachine.SendEvent(States.Off);
        }

        public void Lamp05_Wawe()
        {
            _lamp_05.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp06_Off()
        {
            _lamp_06.StateMachine.SendEvent(States.Off);
        }

        public void Lamp06_Wawe()
        {
            _lamp_06.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp07_Off()
        {
            _lamp_07.StateMachine.SendEvent(States.Off);
        }

        public void Lamp07_Wawe()
        {
            _lamp_07.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp08_Off()
        {
            _lamp_08.StateMachine.SendEvent(States.Off);
        }

        public void Lamp08_Wawe()
        {
            _lamp_08.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp09_Off()
        {
            _lamp_09.StateMachine.SendEvent(States.Off);
        }

        public void Lamp09_Wawe()
        {
            _lamp_09.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp10_Off()
        {
            _lamp_10.StateMachine.SendEvent(States.Off);
        }

        public void Lamp10_Wawe()
        {
            _lamp_10.StateMachine.SendEvent(States.Wawe);
        }

        /// <summary>
        /// Lamp60_Off and Lamp60_Wawe target _lamp_60, even though they sit between Lamp10 and
        /// Lamp11 in the listing.
        /// </summary>
        public void Lamp60_Off()
        {
            _lamp_60.StateMachine.SendEvent(States.Off);
        }

        public void Lamp60_Wawe()
        {
            _lamp_60.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp59_Off()
        {
            _lamp_59.StateMachine.SendEvent(States.Off);
        }

        public void Lamp59_Wawe()
        {
            _lamp_59.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp58_Off()
        {
            _lamp_58.StateMachine.SendEvent(States.Off);
        }

        public void Lamp58_Wawe()
        {
            _lamp_58.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp11_Off()
        {
            _lamp_11.StateMachine.SendEvent(States.Off);
        }

        public void Lamp11_Wawe()
        {
            _lamp_11.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp12_Off()
        {
            _lamp_12.StateMachine.SendEvent(States.Off);
        }

        public void Lamp12_Wawe()
        {
            _lamp_12.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp13_Off()
        {
            _lamp_13.StateMachine.SendEvent(States.Off);
        }

        public void Lamp13_Wawe()
        {
            _lamp_13.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp14_Off()
        {
            _lamp_14.StateMachine.SendEvent(States.Off);
        }

        public void Lamp14_Wawe()
        {
            _lamp_14.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp15_Off()
        {
            _lamp_15.StateMachine.SendEvent(States.Off);
        }

        public void Lamp15_Wawe()
        {
            _lamp_15.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp16_Off()
        {
            _lamp_16.StateMachine.SendEvent(States.Off);
        }

        public void Lamp16_Wawe()
        {
            _lamp_16.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp17_Off()
        {
            _lamp_17.StateMachine.SendEvent(States.Off);
        }

        public void Lamp17_Wawe()
        {
            _lamp_17.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp18_Off()
        {
            _lamp_18.StateMachine.SendEvent(States.Off);
        }

        public void Lamp18_Wawe()
        {
            _lamp_18.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp19_Off()
        {
            _lamp_19.StateMachine.SendEvent(States.Off);
        }

        public void Lamp19_Wawe()
        {
            _lamp_19.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp20_Off()
        {
            _lamp_20.StateMachine.SendEvent(States.Off);
        }

        public void Lamp20_Wawe()
        {
            _lamp_20.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp21_Off()
        {
            _lamp_21.StateMachine.SendEvent(States.Off);
        }

        public void Lamp21_Wawe()
        {
            _lamp_21.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp22_Off()
        {
            _lamp_22.StateMachine.SendEvent(States.Off);
        }

        public void Lamp22_Wawe()
        {
            _lamp_22.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp23_Off()
        {
            _lamp_23.StateMachine.SendEvent(States.Off);
        }

        public void Lamp23_Wawe()
        {
            _lamp_23.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp24_Off()
        {
            _lamp_24.StateMachine.SendEvent(States.Off);
        }

        public void Lamp24_Wawe()
        {
            _lamp_24.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp25_Off()
        {
            _lamp_25.StateMachine.SendEvent(States.Off);
        }

        public void Lamp25_Wawe()
        {
            _lamp_25.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp26_Off()
        {
            _lamp_26.StateMachine.SendEvent(States.Off);
        }

        public void Lamp26_Wawe()
        {
            _lamp_26.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp27_Off()
        {
            _lamp_27.StateMachine.SendEvent(States.Off);
        }

        public void Lamp27_Wawe()
        {
            _lamp_27.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp28_Off()
        {
            _lamp_28.StateMachine.SendEvent(States.Off);
        }

        public void Lamp28_Wawe()
        {
            _lamp_28.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp29_Off()
        {
            _lamp_29.StateMachine.SendEvent(States.Off);
        }

        public void Lamp29_Wawe()
        {
            _lamp_29.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp30_Off()
        {
            _lamp_30.StateMachine.SendEvent(States.Off);
        }

        public void Lamp30_Wawe()
        {
            _lamp_30.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp31_Off()
        {
            _lamp_31.StateMachine.SendEvent(States.Off);
        }

        public void Lamp31_Wawe()
        {
            _lamp_31.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp32_Off()
        {
            _lamp_32.StateMachine.SendEvent(States.Off);
        }

        public void Lamp32_Wawe()
        {
            _lamp_32.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp33_Off()
        {
            _lamp_33.StateMachine.SendEvent(States.Off);
        }

        public void Lamp33_Wawe()
        {
            _lamp_33.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp34_Off()
        {
            _lamp_34.StateMachine.SendEvent(States.Off);
        }

        public void Lamp34_Wawe()
        {
            _lamp_34.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp35_Off()
        {
            _lamp_35.StateMachine.SendEvent(States.Off);
        }

        public void Lamp35_Wawe()
        {
            _lamp_35.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp36_Off()
        {
            _lamp_36.StateMachine.SendEvent(States.Off);
        }

        public void Lamp36_Wawe()
        {
            _lamp_36.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp37_Off()
        {
            _lamp_37.StateMachine.SendEvent(States.Off);
        }

        public void Lamp37_Wawe()
        {
            _lamp_37.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp38_Off()
        {
            _lamp_38.StateMachine.SendEvent(States.Off);
        }

        public void Lamp38_Wawe()
        {
            _lamp_38.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp39_Off()
        {
            _lamp_39.StateMachine.SendEvent(States.Off);
        }

        public void Lamp39_Wawe()
        {
            _lamp_39.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp40_Off()
        {
            _lamp_40.StateMachine.SendEvent(States.Off);
        }

        public void Lamp40_Wawe()
        {
            _lamp_40.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp41_Off()
        {
            _lamp_41.StateMachine.SendEvent(States.Off);
        }

        public void Lamp41_Wawe()
        {
            _lamp_41.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp42_Off()
        {
            _lamp_42.StateMachine.SendEvent(States.Off);
        }

        public void Lamp42_Wawe()
        {
            _lamp_42.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp43_Off()
        {
            _lamp_43.StateMachine.SendEvent(States.Off);
        }

        public void Lamp43_Wawe()
        {
            _lamp_43.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp44_Off()
        {
            _lamp_44.StateMachine.SendEvent(States.Off);
        }

        public void Lamp44_Wawe()
        {
            _lamp_44.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp45_Off()
        {
            _lamp_45.StateMachine.SendEvent(States.Off);
        }

        public void Lamp45_Wawe()
        {
            _lamp_45.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp46_Off()
        {
            _lamp_46.StateMachine.SendEvent(States.Off);
        }

        public void Lamp46_Wawe()
        {
            _lamp_46.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp47_Off()
        {
            _lamp_47.StateMachine.SendEvent(States.Off);
        }

        public void Lamp47_Wawe()
        {
            _lamp_47.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp48_Off()
        {
            _lamp_48.StateMachine.SendEvent(States.Off);
        }

        public void Lamp48_Wawe()
        {
            _lamp_48.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp49_Off()
        {
            _lamp_49.StateMachine.SendEvent(States.Off);
        }

        public void Lamp49_Wawe()
        {
            _lamp_49.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp50_Off()
        {
            _lamp_50.StateMachine.SendEvent(States.Off);
        }

        public void Lamp50_Wawe()
        {
            _lamp_50.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp51_Off()
        {
            _lamp_51.StateMachine.SendEvent(States.Off);
        }

        public void Lamp51_Wawe()
        {
            _lamp_51.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp52_Off()
        {
            _lamp_52.StateMachine.SendEvent(States.Off);
        }

        public void Lamp52_Wawe()
        {
            _lamp_52.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp53_Off()
        {
            _lamp_53.StateMachine.SendEvent(States.Off);
        }

        public void Lamp53_Wawe()
        {
            _lamp_53.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp54_Off()
        {
            _lamp_54.StateMachine.SendEvent(States.Off);
        }

        public void Lamp54_Wawe()
        {
            _lamp_54.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp55_Off()
        {
            _lamp_55.StateMachine.SendEvent(States.Off);
        }

        public void Lamp55_Wawe()
        {
            _lamp_55.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp56_Off()
        {
            _lamp_56.StateMachine.SendEvent(States.Off);
        }

        public void Lamp56_Wawe()
        {
            _lamp_56.StateMachine.SendEvent(States.Wawe);
        }

        public void Lamp57_Off()
        {
            _lamp_57.StateMachine.SendEvent(States.Off);
        }

        public void Lamp57_Wawe()
        {
            _lamp_57.StateMachine.SendEvent(States.Wawe);
        }

        /// <summary>
        /// Last lamp pair, for _lamp_61.
        /// </summary>
        public void Lamp61_Off()
        {
            _lamp_61.StateMachine.SendEvent(States.Off);
        }

        public void Lamp61_Wawe()
        {
            _lamp_61.StateMachine.SendEvent(States.Wawe);
        }

        /// <summary>
        /// Off and Wawe for each of the 32 border lamps found under _iconBoxContainer. Ids 08 and
        /// 28 have no methods because they have no fields.
        /// </summary>
        public void IconBoxContainerborderLamp01_Off()
        {
            _iconBoxContainerborder_lamp_01.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp01_Wawe()
        {
            _iconBoxContainerborder_lamp_01.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp02_Off()
        {
            _iconBoxContainerborder_lamp_02.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp02_Wawe()
        {
            _iconBoxContainerborder_lamp_02.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp03_Off()
        {
            _iconBoxContainerborder_lamp_03.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp03_Wawe()
        {
            _iconBoxContainerborder_lamp_03.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp04_Off()
        {
            _iconBoxContainerborder_lamp_04.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp04_Wawe()
        {
            _iconBoxContainerborder_lamp_04.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp05_Off()
        {
            _iconBoxContainerborder_lamp_05.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp05_Wawe()
        {
            _iconBoxContainerborder_lamp_05.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp06_Off()
        {
            _iconBoxContainerborder_lamp_06.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp06_Wawe()
        {
            _iconBoxContainerborder_lamp_06.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp07_Off()
        {
            _iconBoxContainerborder_lamp_07.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp07_Wawe()
        {
            _iconBoxContainerborder_lamp_07.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp09_Off()
        {
            _iconBoxContainerborder_lamp_09.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp09_Wawe()
        {
            _iconBoxContainerborder_lamp_09.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp10_Off()
        {
            _iconBoxContainerborder_lamp_10.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp10_Wawe()
        {
            _iconBoxContainerborder_lamp_10.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp11_Off()
        {
            _iconBoxContainerborder_lamp_11.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp11_Wawe()
        {
            _iconBoxContainerborder_lamp_11.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp12_Off()
        {
            _iconBoxContainerborder_lamp_12.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp12_Wawe()
        {
            _iconBoxContainerborder_lamp_12.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp13_Off()
        {
            _iconBoxContainerborder_lamp_13.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp13_Wawe()
        {
            _iconBoxContainerborder_lamp_13.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp14_Off()
        {
            _iconBoxContainerborder_lamp_14.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp14_Wawe()
        {
            _iconBoxContainerborder_lamp_14.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp15_Off()
        {
            _iconBoxContainerborder_lamp_15.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp15_Wawe()
        {
            _iconBoxContainerborder_lamp_15.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp16_Off()
        {
            _iconBoxContainerborder_lamp_16.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp16_Wawe()
        {
            _iconBoxContainerborder_lamp_16.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp17_Off()
        {
            _iconBoxContainerborder_lamp_17.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp17_Wawe()
        {
            _iconBoxContainerborder_lamp_17.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp18_Off()
        {
            _iconBoxContainerborder_lamp_18.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp18_Wawe()
        {
            _iconBoxContainerborder_lamp_18.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp19_Off()
        {
            _iconBoxContainerborder_lamp_19.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp19_Wawe()
        {
            _iconBoxContainerborder_lamp_19.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp20_Off()
        {
            _iconBoxContainerborder_lamp_20.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp20_Wawe()
        {
            _iconBoxContainerborder_lamp_20.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp21_Off()
        {
            _iconBoxContainerborder_lamp_21.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp21_Wawe()
        {
            _iconBoxContainerborder_lamp_21.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp22_Off()
        {
            _iconBoxContainerborder_lamp_22.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp22_Wawe()
        {
            _iconBoxContainerborder_lamp_22.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp23_Off()
        {
            _iconBoxContainerborder_lamp_23.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp23_Wawe()
        {
            _iconBoxContainerborder_lamp_23.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp24_Off()
        {
            _iconBoxContainerborder_lamp_24.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp24_Wawe()
        {
            _iconBoxContainerborder_lamp_24.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp25_Off()
        {
            _iconBoxContainerborder_lamp_25.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp25_Wawe()
        {
            _iconBoxContainerborder_lamp_25.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp26_Off()
        {
            _iconBoxContainerborder_lamp_26.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp26_Wawe()
        {
            _iconBoxContainerborder_lamp_26.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp27_Off()
        {
            _iconBoxContainerborder_lamp_27.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp27_Wawe()
        {
            _iconBoxContainerborder_lamp_27.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp29_Off()
        {
            _iconBoxContainerborder_lamp_29.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp29_Wawe()
        {
            _iconBoxContainerborder_lamp_29.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp30_Off()
        {
            _iconBoxContainerborder_lamp_30.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp30_Wawe()
        {
            _iconBoxContainerborder_lamp_30.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp31_Off()
        {
            _iconBoxContainerborder_lamp_31.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp31_Wawe()
        {
            _iconBoxContainerborder_lamp_31.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp32_Off()
        {
            _iconBoxContainerborder_lamp_32.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp32_Wawe()
        {
            _iconBoxContainerborder_lamp_32.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp33_Off()
        {
            _iconBoxContainerborder_lamp_33.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp33_Wawe()
        {
            _iconBoxContainerborder_lamp_33.StateMachine.SendEvent(States.Wawe);
        }

        public void IconBoxContainerborderLamp34_Off()
        {
            _iconBoxContainerborder_lamp_34.StateMachine.SendEvent(States.Off);
        }

        public void IconBoxContainerborderLamp34_Wawe()
        {
            _iconBoxContainerborder_lamp_34.StateMachine.SendEvent(States.Wawe);
        }

        /// <summary>
        /// Off and Wawe for the border lamps found under the content container. These target the
        /// _border_lamp_ fields, not the _iconBoxContainerborder ones above.
        /// </summary>
        public void BorderLamp01_Off()
        {
            _border_lamp_01.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp01_Wawe()
        {
            _border_lamp_01.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp02_Off()
        {
            _border_lamp_02.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp02_Wawe()
        {
            _border_lamp_02.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp03_Off()
        {
            _border_lamp_03.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp03_Wawe()
        {
            _border_lamp_03.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp04_Off()
        {
            _border_lamp_04.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp04_Wawe()
        {
            _border_lamp_04.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp05_Off()
        {
            _border_lamp_05.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp05_Wawe()
        {
            _border_lamp_05.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp06_Off()
        {
            _border_lamp_06.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp06_Wawe()
        {
            _border_lamp_06.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp07_Off()
        {
            _border_lamp_07.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp07_Wawe()
        {
            _border_lamp_07.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp09_Off()
        {
            _border_lamp_09.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp09_Wawe()
        {
            _border_lamp_09.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp10_Off()
        {
            _border_lamp_10.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp10_Wawe()
        {
            _border_lamp_10.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp11_Off()
        {
            _border_lamp_11.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp11_Wawe()
        {
            _border_lamp_11.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp12_Off()
        {
            _border_lamp_12.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp12_Wawe()
        {
            _border_lamp_12.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp13_Off()
        {
            _border_lamp_13.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp13_Wawe()
        {
            _border_lamp_13.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp14_Off()
        {
            _border_lamp_14.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp14_Wawe()
        {
            _border_lamp_14.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp15_Off()
        {
            _border_lamp_15.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp15_Wawe()
        {
            _border_lamp_15.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp16_Off()
        {
            _border_lamp_16.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp16_Wawe()
        {
            _border_lamp_16.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp17_Off()
        {
            _border_lamp_17.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp17_Wawe()
        {
            _border_lamp_17.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp18_Off()
        {
            _border_lamp_18.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp18_Wawe()
        {
            _border_lamp_18.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp19_Off()
        {
            _border_lamp_19.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp19_Wawe()
        {
            _border_lamp_19.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp20_Off()
        {
            _border_lamp_20.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp20_Wawe()
        {
            _border_lamp_20.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp21_Off()
        {
            _border_lamp_21.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp21_Wawe()
        {
            _border_lamp_21.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp22_Off()
        {
            _border_lamp_22.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp22_Wawe()
        {
            _border_lamp_22.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp23_Off()
        {
            _border_lamp_23.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp23_Wawe()
        {
            _border_lamp_23.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp24_Off()
        {
            _border_lamp_24.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp24_Wawe()
        {
            _border_lamp_24.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp25_Off()
        {
            _border_lamp_25.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp25_Wawe()
        {
            _border_lamp_25.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp26_Off()
        {
            _border_lamp_26.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp26_Wawe()
        {
            _border_lamp_26.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp27_Off()
        {
            _border_lamp_27.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp27_Wawe()
        {
            _border_lamp_27.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp29_Off()
        {
            _border_lamp_29.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp29_Wawe()
        {
            _border_lamp_29.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp30_Off()
        {
            _border_lamp_30.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp30_Wawe()
        {
            _border_lamp_30.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp31_Off()
        {
            _border_lamp_31.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp31_Wawe()
        {
            _border_lamp_31.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp32_Off()
        {
            _border_lamp_32.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp32_Wawe()
        {
            _border_lamp_32.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp33_Off()
        {
            _border_lamp_33.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp33_Wawe()
        {
            _border_lamp_33.StateMachine.SendEvent(States.Wawe);
        }

        public void BorderLamp34_Off()
        {
            _border_lamp_34.StateMachine.SendEvent(States.Off);
        }

        public void BorderLamp34_Wawe()
        {
            _border_lamp_34.StateMachine.SendEvent(States.Wawe);
        }

        /// <summary>
        /// Up, Down, Hover and Dis for each tile button, sent to the button's own state machine.
        /// They do not change the Disabled flag that SetButtonsLockState sets.
        /// </summary>
        public void IconBox1_Up()
        {
            _iconBox1.StateMachine.SendEvent(States.Up);
        }

        public void IconBox1_Down()
        {
            _iconBox1.StateMachine.SendEvent(States.Down);
        }

        public void IconBox1_Hover()
        {
            _iconBox1.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox1_Dis()
        {
            _iconBox1.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox2_Up()
        {
            _iconBox2.StateMachine.SendEvent(States.Up);
        }

        public void IconBox2_Down()
        {
            _iconBox2.StateMachine.SendEvent(States.Down);
        }

        public void IconBox2_Hover()
        {
            _iconBox2.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox2_Dis()
        {
            _iconBox2.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox3_Up()
        {
            _iconBox3.StateMachine.SendEvent(States.Up);
        }

        public void IconBox3_Down()
        {
            _iconBox3.StateMachine.SendEvent(States.Down);
        }

        public void IconBox3_Hover()
        {
            _iconBox3.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox3_Dis()
        {
            _iconBox3.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox4_Up()
        {
            _iconBox4.StateMachine.SendEvent(States.Up);
        }

        public void IconBox4_Down()
        {
            _iconBox4.StateMachine.SendEvent(States.Down);
        }

        public void IconBox4_Hover()
        {
            _iconBox4.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox4_Dis()
        {
            _iconBox4.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox5_Up()
        {
            _iconBox5.StateMachine.SendEvent(States.Up);
        }

        public void IconBox5_Down()
        {
            _iconBox5.StateMachine.SendEvent(States.Down);
        }

        public void IconBox5_Hover()
        {
            _iconBox5.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox5_Dis()
        {
            _iconBox5.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox6_Up()
        {
            _iconBox6.StateMachine.SendEvent(States.Up);
        }

        public void IconBox6_Down()
        {
            _iconBox6.StateMachine.SendEvent(States.Down);
        }

        public void IconBox6_Hover()
        {
            _iconBox6.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox6_Dis()
        {
            _iconBox6.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox7_Up()
        {
            _iconBox7.StateMachine.SendEvent(States.Up);
        }

        public void IconBox7_Down()
        {
            _iconBox7.StateMachine.SendEvent(States.Down);
        }

        public void IconBox7_Hover()
        {
            _iconBox7.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox7_Dis()
        {
            _iconBox7.StateMachine.SendEvent(States.Dis);
        }

        public void IconBox8_Up()
        {
            _iconBox8.StateMachine.SendEvent(States.Up);
        }

        public void IconBox8_Down()
        {
            _iconBox8.StateMachine.SendEvent(States.Down);
        }

        public void IconBox8_Hover()
        {
            _iconBox8.StateMachine.SendEvent(States.Hover);
        }

        public void IconBox8_Dis()
        {
            _iconBox8.StateMachine.SendEvent(States.Dis);
        }

        /// <summary>
        /// Up, Down and Hover for the buy button; it has no Dis method.
        /// </summary>
        public void ScratchBtn_Up()
        {
            _scratchBtn.StateMachine.SendEvent(States.Up);
        }

        public void ScratchBtn_Down()
        {
            _scratchBtn.StateMachine.SendEvent(States.Down);
        }

        public void ScratchBtn_Hover()
        {
            _scratchBtn.StateMachine.SendEvent(States.Hover);
        }

        /// <summary>
        /// Only Up is provided for the close button.
        /// </summary>
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Show and AfterTap for the coinContainer directly under the content container.
        /// </summary>
        public void CoinContainer_Show()
        {
            _coinContainer.StateMachine.SendEvent(States.Show);
        }

        public void CoinContainer_AfterTap()
        {
            _coinContainer.StateMachine.SendEvent(States.AfterTap);
        }

        /// <summary>
        /// Statick, Scratch and Show for each tile's scratch node. IconStateN_Scratch sends the
        /// same event that RevealScratchedIcon posts, and IconStateN_Show sends the one that
        /// RevealUnpickedIcons posts.
        /// </summary>
        public void IconState1_Statick()
        {
            _iconState1.StateMachine.SendEvent(States.Statick);
        }

        public void IconState1_Scratch()
        {
            _iconState1.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState1_Show()
        {
            _iconState1.StateMachine.SendEvent(States.Show);
        }

        public void IconState2_Statick()
        {
            _iconState2.StateMachine.SendEvent(States.Statick);
        }

        public void IconState2_Scratch()
        {
            _iconState2.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState2_Show()
        {
            _iconState2.StateMachine.SendEvent(States.Show);
        }

        public void IconState3_Statick()
        {
            _iconState3.StateMachine.SendEvent(States.Statick);
        }

        public void IconState3_Scratch()
        {
            _iconState3.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState3_Show()
        {
            _iconState3.StateMachine.SendEvent(States.Show);
        }

        public void IconState4_Statick()
        {
            _iconState4.StateMachine.SendEvent(States.Statick);
        }

        public void IconState4_Scratch()
        {
            _iconState4.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState4_Show()
        {
            _iconState4.StateMachine.SendEvent(States.Show);
        }

        public void IconState5_Statick()
        {
            _iconState5.StateMachine.SendEvent(States.Statick);
        }

        public void IconState5_Scratch()
        {
            _iconState5.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState5_Show()
        {
            _iconState5.StateMachine.SendEvent(States.Show);
        }

        public void IconState6_Statick()
        {
            _iconState6.StateMachine.SendEvent(States.Statick);
        }

        public void IconState6_Scratch()
        {
            _iconState6.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState6_Show()
        {
            _iconState6.StateMachine.SendEvent(States.Show);
        }

        public void IconState7_Statick()
        {
            _iconState7.StateMachine.SendEvent(States.Statick);
        }

        public void IconState7_Scratch()
        {
            _iconState7.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState7_Show()
        {
            _iconState7.StateMachine.SendEvent(States.Show);
        }

        public void IconState8_Statick()
        {
            _iconState8.StateMachine.SendEvent(States.Statick);
        }

        public void IconState8_Scratch()
        {
            _iconState8.StateMachine.SendEvent(States.Scratch);
        }

        public void IconState8_Show()
        {
            _iconState8.StateMachine.SendEvent(States.Show);
        }

        /// <summary>
        /// SetButtonsLockState calls Appear and Disappear; Static is not called within this class.
        /// </summary>
        public void PickAnim_Appear()
        {
            _pickAnim.StateMachine.SendEvent(States.Appear);
        }

        public void PickAnim_Static()
        {
            _pickAnim.StateMachine.SendEvent(States.Static);
        }

        public void PickAnim_Disappear()
        {
            _pickAnim.StateMachine.SendEvent(States.Disappear);
        }

        /// <summary>
        /// Default and Icon for coin_scrach_icons. SetWinState calls CoinScrachIcons_Icon just
        /// before the coin flight.
        /// </summary>
        public void CoinScrachIcons_Default()
        {
            _coin_scrach_icons.StateMachine.SendEvent(States.Default);
        }

        public void CoinScrachIcons_Icon()
        {
            _coin_scrach_icons.StateMachine.SendEvent(States.Icon);
        }

        /// <summary>
        /// Show and AfterTap for the coinContainer nested in coin_scrach_icons.
        /// </summary>
        public void CoinScrachIconscoinContainer_Show()
        {
            _coin_scrach_iconscoinContainer.StateMachine.SendEvent(States.Show);
        }

        public void CoinScrachIconscoinContainer_AfterTap()
        {
            _coin_scrach_iconscoinContainer.StateMachine.SendEvent(States.AfterTap);
        }

        /// <summary>
        /// Sends one tile's coin flight event with SendEvent. SetWinState uses the same event names
        /// through _coinFlyAnimations, but posts and awaits them instead.
        /// </summary>
        public void Icon_Icon1()
        {
            _icon.StateMachine.SendEvent(States.Icon1);
        }

        public void Icon_Icon2()
        {
            _icon.StateMachine.SendEvent(States.Icon2);
        }

        public void Icon_Icon3()
        {
            _icon.StateMachine.SendEvent(States.Icon3);
        }

        public void Icon_Icon4()
        {
            _icon.StateMachine.SendEvent(States.Icon4);
        }

        public void Icon_Icon5()
        {
            _icon.StateMachine.SendEvent(States.Icon5);
        }

        public void Icon_Icon6()
        {
            _icon.StateMachine.SendEvent(States.Icon6);
        }

        public void Icon_Icon7()
        {
            _icon.StateMachine.SendEvent(States.Icon7);
        }

        public void Icon_Icon8()
        {
            _icon.StateMachine.SendEvent(States.Icon8);
        }

        /// <summary>
        /// Only Up is provided for fakeBtn, which has no click handler in this class.
        /// </summary>
        public void FakeBtn_Up()
        {
            _fakeBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Only Up is provided for the collect button, whose clicks raise CollectClicked.
        /// </summary>
        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion
    }
}
