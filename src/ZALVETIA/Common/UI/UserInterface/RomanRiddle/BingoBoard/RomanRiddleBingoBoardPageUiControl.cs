/*
 * Wraps a scene layout for a bingo board page. InitializeComponents looks up named nodes for a
 * popup, 25 tiles, 25 Pegasus holders, 25 cell tooltip holders, a bottom tooltip holder, a
 * blackout overlay and a background sound node. OnInitialize then gathers the numbered fields into
 * three index-aligned lists and relays the popup's "showBingoAnimFinished" scene event as
 * StartAnimationFinished. Callers drive visuals and sound through small wrappers that send string
 * events to each node's state machine. ShowActionWithFadeAsync shows the blackout, awaits a caller
 * action, then hides the blackout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Hercules.BingoBoard;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.BingoBoard
{
    /// <summary>
    /// Ties this control to a scene resource path given as a string; the ids passed to FindById in
    /// InitializeComponents are looked up in the scene object this control works with.
    /// </summary>
    [SceneResource("RomanRiddle/BingoBoard/sceneMain.object")]
	public class RomanRiddleBingoBoardPageUiControl: LayoutUiControl, IBingoBoardPage
	{
        #region States
        
        /// <summary>
        /// Event names sent through StateMachine.SendEvent by the wrapper methods below. Show and
        /// Idle go to both _popupAnim and _tileAnim, the three blackout names to _blackoutBoard,
        /// and the two sound names to _bgSoundsBingo.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Sent by PopupAnim_Show and TileAnim_Show; Idle is sent by the matching _Idle
            /// wrappers.
            /// </summary>
            public const string Show = "show";
            public const string Idle = "idle";
            
            /// <summary>
            /// InitBlackout has its own wrapper, BlackoutBoard_InitBlackout, but
            /// ShowActionWithFadeAsync sends only ShowBlackout and HideBlackout.
            /// </summary>
            public const string InitBlackout = "initBlackout";
            public const string ShowBlackout = "showBlackout";
            public const string HideBlackout = "hideBlackout";

            /// <summary>
            /// These two use snake_case, unlike the camelCase names above, so the string sent is
            /// exactly "sound_play" or "sound_stop".
            /// </summary>
            public const string SoundPlay = "sound_play";
            public const string SoundStop = "sound_stop";
        }
        #endregion
        
        #region Component node
        
        /// <summary>
        /// Root node for the popup; InitializeComponents resolves _tileAnim, _toltipBottomHolder,
        /// _blackoutBoard and _bgSoundsBingo under it, so it must be assigned before those lookups.
        /// </summary>
        protected ControlNode                   _popupAnim;
        protected ControlNode                   _topPanelHolder;
        /// <summary>
        /// Cell tooltip holders 1 to 25 are looked up directly on the scene object, not under
        /// _popupAnim, and become CellTooltipHolders at indices 0 to 24.
        /// </summary>
        protected ControlNode                   _cellTooltipHolder1;
        protected ControlNode                   _cellTooltipHolder2;
        protected ControlNode                   _cellTooltipHolder3;
        protected ControlNode                   _cellTooltipHolder4;
        protected ControlNode                   _cellTooltipHolder5;
        protected ControlNode                   _cellTooltipHolder6;
        protected ControlNode                   _cellTooltipHolder7;
        protected ControlNode                   _cellTooltipHolder8;
        protected ControlNode                   _cellTooltipHolder9;
        protected ControlNode                   _cellTooltipHolder10;
        protected ControlNode                   _cellTooltipHolder11;
        protected ControlNode                   _cellTooltipHolder12;
        protected ControlNode                   _cellTooltipHolder13;
        protected ControlNode                   _cellTooltipHolder14;
        protected ControlNode                   _cellTooltipHolder15;
        protected ControlNode                   _cellTooltipHolder16;
        protected ControlNode                   _cellTooltipHolder17;
        protected ControlNode                   _cellTooltipHolder18;
        protected ControlNode                   _cellTooltipHolder19;
        protected ControlNode                   _cellTooltipHolder20;
        protected ControlNode                   _cellTooltipHolder21;
        protected ControlNode                   _cellTooltipHolder22;
        protected ControlNode                   _cellTooltipHolder23;
        protected ControlNode                   _cellTooltipHolder24;
        protected ControlNode                   _cellTooltipHolder25;
        
        /// <summary>
        /// Parent of all tile and Pegasus holders; it must be found before those 50 lookups run.
        /// </summary>
        protected ControlNode                   _tileAnim;
        /// <summary>
        /// Exposed unchanged through InfoTooltipHolder.
        /// </summary>
        protected ContainerNode                 _toltipBottomHolder;
        /// <summary>
        /// Receives the blackout events, including the pair that ShowActionWithFadeAsync sends
        /// around the awaited action.
        /// </summary>
        protected ControlNode                   _blackoutBoard;
        /// <summary>
        /// Receives SoundPlay and SoundStop through PlayMusic and StopMusic or their wrappers.
        /// </summary>
        protected ControlNode                   _bgSoundsBingo;

        /// <summary>
        /// Declared as RenderStatesNode but collected into the ContainerNode list CellHolders,
        /// which compiles only because RenderStatesNode converts implicitly to ContainerNode;
        /// _holderTileN lands at index N-1.
        /// </summary>
        protected RenderStatesNode          _holderTile1;
        protected RenderStatesNode          _holderTile2;
        protected RenderStatesNode          _holderTile3;
        protected RenderStatesNode          _holderTile4;
        protected RenderStatesNode          _holderTile5;
        protected RenderStatesNode          _holderTile6;
        protected RenderStatesNode          _holderTile7;
        protected RenderStatesNode          _holderTile8;
        protected RenderStatesNode          _holderTile9;
        protected RenderStatesNode          _holderTile10;
        protected RenderStatesNode          _holderTile11;
        protected RenderStatesNode          _holderTile12;
        protected RenderStatesNode          _holderTile13;
        protected RenderStatesNode          _holderTile14;
        protected RenderStatesNode          _holderTile15;
        protected RenderStatesNode          _holderTile16;
        protected RenderStatesNode          _holderTile17;
        protected RenderStatesNode          _holderTile18;
        protected RenderStatesNode          _holderTile19;
        protected RenderStatesNode          _holderTile20;
        protected RenderStatesNode          _holderTile21;
        protected RenderStatesNode          _holderTile22;
        protected RenderStatesNode          _holderTile23;
        protected RenderStatesNode          _holderTile24;
        protected RenderStatesNode          _holderTile25;
        
        /// <summary>
        /// _holderPegasusN lands at PegasusHolders index N-1, the same index as _holderTileN in
        /// CellHolders.
        /// </summary>
        protected ContainerNode                 _holderPegasus1;
        protected ContainerNode                 _holderPegasus2;
        protected ContainerNode                 _holderPegasus3;
        protected ContainerNode                 _holderPegasus4;
        protected ContainerNode                 _holderPegasus5;
        protected ContainerNode                 _holderPegasus6;
        protected ContainerNode                 _holderPegasus7;
        protected ContainerNode                 _holderPegasus8;
        protected ContainerNode                 _holderPegasus9;
        protected ContainerNode                 _holderPegasus10;
        protected ContainerNode                 _holderPegasus11;
        protected ContainerNode                 _holderPegasus12;
        protected ContainerNode                 _holderPegasus13;
        protected ContainerNode                 _holderPegasus14;
        protected ContainerNode                 _holderPegasus15;
        protected ContainerNode                 _holderPegasus16;
        protected ContainerNode                 _holderPegasus17;
        protected ContainerNode                 _holderPegasus18;
        protected ContainerNode                 _holderPegasus19;
        protected ContainerNode                 _holderPegasus20;
        protected ContainerNode                 _holderPegasus21;
        protected ContainerNode                 _holderPegasus22;
        protected ContainerNode                 _holderPegasus23;
        protected ContainerNode                 _holderPegasus24;
        protected ContainerNode                 _holderPegasus25;
        #endregion
        
        /// <summary>
        /// Read-only view of the tooltip holder found under _popupAnim; it is null until
        /// InitializeComponents has run.
        /// </summary>
        public ContainerNode InfoTooltipHolder => _toltipBottomHolder;
        /// <summary>
        /// Filled once in OnInitialize with 25 tile holders in numeric order; a caller using index
        /// i gets holderTile(i+1), so index 0 is holderTile1 and index 24 is holderTile25.
        /// </summary>
        public IList<ContainerNode> CellHolders { get; private set; }
        /// <summary>
        /// Index-aligned with CellHolders: index 3 here is holderPegasus4, the same cell as
        /// holderTile4 at CellHolders index 3.
        /// </summary>
        public IList<ContainerNode> PegasusHolders { get; private set; }
        /// <summary>
        /// Index-aligned with the other two lists; every list holds 25 entries, and an entry is
        /// null if its lookup found nothing.
        /// </summary>
        public IList<ContainerNode> CellTooltipHolders { get; private set; }
        
        /// <summary>
        /// Raised when the popup reports "showBingoAnimFinished"; when no handler is subscribed the
        /// raise is skipped.
        /// </summary>
        public event Action StartAnimationFinished;
        
        /// <summary>
        /// Passes the root node to LayoutUiControl; no nodes are resolved here, so every field
        /// stays null until InitializeComponents runs.
        /// </summary>
        public RomanRiddleBingoBoardPageUiControl(AbstractNode rootNode) : base(rootNode)
		{
		}
        
        /// <summary>
        /// Builds the holder lists and wires the popup event. It reads the fields that
        /// InitializeComponents assigns, so it needs that method to have run first; otherwise the
        /// lists fill with nulls and the _popupAnim access throws a NullReferenceException.
        /// </summary>
        protected override void OnInitialize()
        {
            // The base initialization runs first, before the lists exist.
            base.OnInitialize();

            // Fresh lists replace any from an earlier call, and the private setters keep outside
            // code from swapping them; the order written here defines every index mapping that
            // callers rely on.
            CellHolders = new List<ContainerNode>()
            {
                _holderTile1, _holderTile2, _holderTile3, _holderTile4, _holderTile5, _holderTile6, _holderTile7, 
                _holderTile8, _holderTile9, _holderTile10, _holderTile11, _holderTile12, _holderTile13, _holderTile14,
                _holderTile15, _holderTile16, _holderTile17, _holderTile18, _holderTile19, _holderTile20, _holderTile21,
                _holderTile22, _holderTile23, _holderTile24, _holderTile25
            };
            
            // Same numeric order as CellHolders, keeping the two lists aligned by cell.
            PegasusHolders = new List<ContainerNode>()
            {
                _holderPegasus1, _holderPegasus2, _holderPegasus3, _holderPegasus4, _holderPegasus5, _holderPegasus6, 
                _holderPegasus7, _holderPegasus8, _holderPegasus9, _holderPegasus10, _holderPegasus11, _holderPegasus12, 
                _holderPegasus13, _holderPegasus14, _holderPegasus15, _holderPegasus16, _holderPegasus17, _holderPegasus18, 
                _holderPegasus19, _holderPegasus20, _holderPegasus21, _holderPegasus22, _holderPegasus23, _holderPegasus24,
                _holderPegasus25
            };
            
            // ControlNode fields are stored in a ContainerNode list, which relies on ControlNode
            // converting to ContainerNode as well.
            CellTooltipHolders = new List<ContainerNode>()
            {
                _cellTooltipHolder1, _cellTooltipHolder2, _cellTooltipHolder3, _cellTooltipHolder4, _cellTooltipHolder5, _cellTooltipHolder6, _cellTooltipHolder7, 
                _cellTooltipHolder8, _cellTooltipHolder9, _cellTooltipHolder10, _cellTooltipHolder11, _cellTooltipHolder12, _cellTooltipHolder13, _cellTooltipHolder14,
                _cellTooltipHolder15, _cellTooltipHolder16, _cellTooltipHolder17, _cellTooltipHolder18, _cellTooltipHolder19, _cellTooltipHolder20, _cellTooltipHolder21,
                _cellTooltipHolder22, _cellTooltipHolder23, _cellTooltipHolder24, _cellTooltipHolder25
            };
            
            // Removes any filters already on the popup node, so after this method only the
            // bingo-finished filter below is attached; without it, filters added earlier would
            // remain alongside it.
            _popupAnim.EventFilters.Clear();
            
            // Matches scene events by the exact name "showBingoAnimFinished" and forwards each
            // match to StartAnimationFinished.
            _popupAnim.EventFilters.Add(new EventFilterByEventName("showBingoAnimFinished", () =>
            {
                // The null-conditional call reads the current handler list when the scene event
                // arrives, so handlers subscribed after OnInitialize are still invoked.
                StartAnimationFinished?.Invoke();
            }));
        }

        /// <summary>
        /// Brackets an asynchronous action with the blackout. The order is fixed: ShowBlackout is
        /// sent, the action's task is awaited, and only after it completes is HideBlackout sent. If
        /// action is null, or the task it returns is null, a NullReferenceException is thrown; if
        /// the task faults, the exception propagates and HideBlackout is not sent.
        /// </summary>
        public async Task ShowActionWithFadeAsync(Func<Task> action)
        {
            // Sent before the action starts, so the overlay's show event goes out before any of
            // the action's own work.
            BlackoutBoard_ShowBlackout();
            
            // Awaiting, not firing and forgetting, delays the hide until the action's task
            // finishes.
            await action.Invoke();

            // Reached only when the awaited task completes without throwing.
            BlackoutBoard_HideBlackout();
        }
        
        /// <summary>
        /// Public alias for BgSoundsBingo_SoundPlay, sending "sound_play" to the sound node.
        /// </summary>
        public void PlayMusic()
        {
            BgSoundsBingo_SoundPlay();
        }
        
        /// <summary>
        /// Public alias for BgSoundsBingo_SoundStop, sending "sound_stop" to the sound node.
        /// </summary>
        public void StopMusic()
        {
            BgSoundsBingo_SoundStop();
        }

        #region Animations

        /// <summary>
        /// Each wrapper below sends one States constant to one node's state machine; the reaction
        /// to the event is defined by that node's state machine.
        /// </summary>
        public void PopupAnim_Show()
        {
            _popupAnim.StateMachine.SendEvent(States.Show);
        }

        /// <summary>
        /// Sends the same Idle name that TileAnim_Idle sends, but to the popup node's own state
        /// machine.
        /// </summary>
        public void PopupAnim_Idle()
        {
            _popupAnim.StateMachine.SendEvent(States.Idle);
        }
        
        /// <summary>
        /// Targets the node that holds every tile and Pegasus holder, so this one event goes to the
        /// parent of all 50 cell nodes.
        /// </summary>
        public void TileAnim_Show()
        {
            _tileAnim.StateMachine.SendEvent(States.Show);
        }

        public void TileAnim_Idle()
        {
            _tileAnim.StateMachine.SendEvent(States.Idle);
        }
        
        /// <summary>
        /// Sends InitBlackout, which ShowActionWithFadeAsync never sends; any call to it comes from
        /// outside this class.
        /// </summary>
        public void BlackoutBoard_InitBlackout()
        {
            _blackoutBoard.StateMachine.SendEvent(States.InitBlackout);
        }
        
        /// <summary>
        /// Also called by ShowActionWithFadeAsync before it awaits its action.
        /// </summary>
        public void BlackoutBoard_ShowBlackout()
        {
            _blackoutBoard.StateMachine.SendEvent(States.ShowBlackout);
        }
        
        /// <summary>
        /// Also called by ShowActionWithFadeAsync after its action's task completes successfully.
        /// </summary>
        public void BlackoutBoard_HideBlackout()
        {
            _blackoutBoard.StateMachine.SendEvent(States.HideBlackout);
        }
        
        /// <summary>
        /// Same event that PlayMusic sends; the two entry points behave the same.
        /// </summary>
        public void BgSoundsBingo_SoundPlay()
        {
            _bgSoundsBingo.StateMachine.SendEvent(States.SoundPlay);
        }
        
        public void BgSoundsBingo_SoundStop()
        {
            _bgSoundsBingo.StateMachine.SendEvent(States.SoundStop);
        }
        #endregion

        /// <summary>
        /// Resolves every node by id in three lookup scopes: the scene object for the popup, top
        /// panel and cell tooltips; _popupAnim for its four children; and _tileAnim for the 50 tile
        /// and Pegasus holders. A parent must be resolved before its children, so this order cannot
        /// be changed freely. The base method is called last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Resolved first, because the four lookups that follow it depend on this node.
            _popupAnim                 = _sceneObject.FindById<ControlNode>("PopupAnim");
            _topPanelHolder            = _sceneObject.FindById<ControlNode>("topPanelHolder");
            // These 25 ids follow the pattern "cellTooltipHolder" plus 1 to 25, and each id feeds
            // the field with the same number.
            _cellTooltipHolder1        = _sceneObject.FindById<ControlNode>("cellTooltipHolder1");
            _cellTooltipHolder2        = _sceneObject.FindById<ControlNode>("cellTooltipHolder2");
            _cellTooltipHolder3        = _sceneObject.FindById<ControlNode>("cellTooltipHolder3");
            _cellTooltipHolder4        = _sceneObject.FindById<ControlNode>("cellTooltipHolder4");
            _cellTooltipHolder5        = _sceneObject.FindById<ControlNode>("cellTooltipHolder5");
            _cellTooltipHolder6        = _sceneObject.FindById<ControlNode>("cellTooltipHolder6");
            _cellTooltipHolder7        = _sceneObject.FindById<ControlNode>("cellTooltipHolder7");
            _cellTooltipHolder8        = _sceneObject.FindById<ControlNode>("cellTooltipHolder8");
            _cellTooltipHolder9        = _sceneObject.FindById<ControlNode>("cellTooltipHolder9");
            _cellTooltipHolder10       = _sceneObject.FindById<ControlNode>("cellTooltipHolder10");
            _cellTooltipHolder11       = _sceneObject.FindById<ControlNode>("cellTooltipHolder11");
            _cellTooltipHolder12       = _sceneObject.FindById<ControlNode>("cellTooltipHolder12");
            _cellTooltipHolder13       = _sceneObject.FindById<ControlNode>("cellTooltipHolder13");
            _cellTooltipHolder14       = _sceneObject.FindById<ControlNode>("cellTooltipHolder14");
            _cellTooltipHolder15       = _sceneObject.FindById<ControlNode>("cellTooltipHolder15");
            _cellTooltipHolder16       = _sceneObject.FindById<ControlNode>("cellTooltipHolder16");
            _cellTooltipHolder17       = _sceneObject.FindById<ControlNode>("cellTooltipHolder17");
            _cellTooltipHolder18       = _sceneObject.FindById<ControlNode>("cellTooltipHolder18");
            _cellTooltipHolder19       = _sceneObject.FindById<ControlNode>("cellTooltipHolder19");
            _cellTooltipHolder20       = _sceneObject.FindById<ControlNode>("cellTooltipHolder20");
            _cellTooltipHolder21       = _sceneObject.FindById<ControlNode>("cellTooltipHolder21");
            _cellTooltipHolder22       = _sceneObject.FindById<ControlNode>("cellTooltipHolder22");
            _cellTooltipHolder23       = _sceneObject.FindById<ControlNode>("cellTooltipHolder23");
            _cellTooltipHolder24       = _sceneObject.FindById<ControlNode>("cellTooltipHolder24");
            _cellTooltipHolder25       = _sceneObject.FindById<ControlNode>("cellTooltipHolder25");
            // Searched inside the popup node, not the whole scene, so these ids need only be
            // unique under _popupAnim.
            _tileAnim                  = _popupAnim.FindById<ControlNode>("tileAnim");
            _toltipBottomHolder        = _popupAnim.FindById<ContainerNode>("toltipBottomHolder");
            // The id "BgSoundsBingo" on the next line starts with a capital letter, unlike its
            // neighbours; the lookup uses the exact string.
            _blackoutBoard             = _popupAnim.FindById<ControlNode>("blackoutBoard");
            _bgSoundsBingo             = _popupAnim.FindById<ControlNode>("BgSoundsBingo");
            // Searched under _tileAnim as RenderStatesNode, the type later stored in CellHolders.
            _holderTile1               = _tileAnim.FindById<RenderStatesNode>("holderTile1");
            _holderTile2               = _tileAnim.FindById<RenderStatesNode>("holderTile2");
            _holderTile3               = _tileAnim.FindById<RenderStatesNode>("holderTile3");
            _holderTile4               = _tileAnim.FindById<RenderStatesNode>("holderTile4");
            _holderTile5               = _tileAnim.FindById<RenderStatesNode>("holderTile5");
            _holderTile6               = _tileAnim.FindById<RenderStatesNode>("holderTile6");
            _holderTile7               = _tileAnim.FindById<RenderStatesNode>("holderTile7");
            _holderTile8               = _tileAnim.FindById<RenderStatesNode>("holderTile8");
            _holderTile9               = _tileAnim.FindById<RenderStatesNode>("holderTile9");
            _holderTile10              = _tileAnim.FindById<RenderStatesNode>("holderTile10");
            _holderTile11              = _tileAnim.FindById<RenderStatesNode>("holderTile11");
            _holderTile12              = _tileAnim.FindById<RenderStatesNode>("holderTile12");
            _holderTile13              = _tileAnim.FindById<RenderStatesNode>("holderTile13");
            _holderTile14              = _tileAnim.FindById<RenderStatesNode>("holderTile14");
            _holderTile15              = _tileAnim.FindById<RenderStatesNode>("holderTile15");
            _holderTile16              = _tileAnim.FindById<RenderStatesNode>("holderTile16");
            _holderTile17              = _tileAnim.FindById<RenderStatesNode>("holderTile17");
            _holderTile18              = _tileAnim.FindById<RenderStatesNode>("holderTile18");
            _holderTile19              = _tileAnim.FindById<RenderStatesNode>("holderTile19");
            _holderTile20              = _tileAnim.FindById<RenderStatesNode>("holderTile20");
            _holderTile21              = _tileAnim.FindById<RenderStatesNode>("holderTile21");
            _holderTile22              = _tileAnim.FindById<RenderStatesNode>("holderTile22");
            _holderTile23              = _tileAnim.FindById<RenderStatesNode>("holderTile23");
            _holderTile24              = _tileAnim.FindById<RenderStatesNode>("holderTile24");
            _holderTile25              = _tileAnim.FindById<RenderStatesNode>("holderTile25");
            // Searched under _tileAnim as ContainerNode; each numbered id pairs with the tile
            // holder of the same number.
            _holderPegasus1            = _tileAnim.FindById<ContainerNode>("holderPegasus1");
            _holderPegasus2            = _tileAnim.FindById<ContainerNode>("holderPegasus2");
            _holderPegasus3            = _tileAnim.FindById<ContainerNode>("holderPegasus3");
            _holderPegasus4            = _tileAnim.FindById<ContainerNode>("holderPegasus4");
            _holderPegasus5            = _tileAnim.FindById<ContainerNode>("holderPegasus5");
            _holderPegasus6            = _tileAnim.FindById<ContainerNode>("holderPegasus6");
            _holderPegasus7            = _tileAnim.FindById<ContainerNode>("holderPegasus7");
            _holderPegasus8            = _tileAnim.FindById<ContainerNode>("holderPegasus8");
            _holderPegasus9            = _tileAnim.FindById<ContainerNode>("holderPegasus9");
            _holderPegasus10           = _tileAnim.FindById<ContainerNode>("holderPegasus10");
            _holderPegasus11           = _tileAnim.FindById<ContainerNode>("holderPegasus11");
            _holderPegasus12           = _tileAnim.FindById<ContainerNode>("holderPegasus12");
            _holderPegasus13           = _tileAnim.FindById<ContainerNode>("holderPegasus13");
            _holderPegasus14           = _tileAnim.FindById<ContainerNode>("holderPegasus14");
            _holderPegasus15           = _tileAnim.FindById<ContainerNode>("holderPegasus15");
            _holderPegasus16           = _tileAnim.FindById<ContainerNode>("holderPegasus16");
            _holderPegasus17           = _tileAnim.FindById<ContainerNode>("holderPegasus17");
            _holderPegasus18           = _tileAnim.FindById<ContainerNode>("holderPegasus18");
            _holderPegasus19           = _tileAnim.FindById<ContainerNode>("holderPegasus19");
            _holderPegasus20           = _tileAnim.FindById<ContainerNode>("holderPegasus20");
            _holderPegasus21           = _tileAnim.FindById<ContainerNode>("holderPegasus21");
            _holderPegasus22           = _tileAnim.FindById<ContainerNode>("holderPegasus22");
            _holderPegasus23           = _tileAnim.FindById<ContainerNode>("holderPegasus23");
            _holderPegasus24           = _tileAnim.FindById<ContainerNode>("holderPegasus24");
            _holderPegasus25           = _tileAnim.FindById<ContainerNode>("holderPegasus25");

            // Called after every field has been assigned, so any base logic that runs here sees
            // the resolved nodes.
            base.InitializeComponents();
        }
	}
}
