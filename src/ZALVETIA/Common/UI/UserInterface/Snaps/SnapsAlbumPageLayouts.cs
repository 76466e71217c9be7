/*
 * Defines four album page layouts and their shared abstract base. Two layouts have three photo
 * slots and two have two, and each is tied to its own scene resource. Each layout finds its named
 * scene nodes in InitializeComponents: first the holders and reward groups from the scene object,
 * then the empty, state, frame and photo children inside each holder. The base class, in
 * OnInitialize, asks the subclass to bundle those nodes into SnapsAlbumPhoto entries and exposes
 * them as Photos. The remaining public methods send named events to the state machine of a holder
 * or of its inner photoState node.
 */
namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    using System.Collections.Generic;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Slots.Common.Screen;
    using Slots.Common.Scene.Resources;

    /// <summary>
    /// Three-slot page bound to pageLayout3A.object. Apart from that path, its code matches
    /// SnapsAlbumPage3BLayout line for line, so edits to node ids or slot order here are not
    /// carried over to the B page.
    /// </summary>
    [NotUniquePerMoment(16)]
    [SceneResource("Snaps/Album/pageLayout3A.object", default(SceneAspect))]
    public class SnapsAlbumPage3ALayout : SnapsAlbumPageLayoutBase
    {
        /// <summary>
        /// Holder node for each slot. Each is a ControlNode whose state machine receives the empty,
        /// show and staticPhoto events, and each is also where the search for that slot's inner
        /// nodes starts.
        /// </summary>
        protected ControlNode _photoHolder3;
        protected ControlNode _photoHolder2;
        protected ControlNode _photoHolder1;
        /// <summary>
        /// Layout groups for each slot's rewards. They are looked up from the scene object directly
        /// rather than through a holder, so their ids must be unique within the page.
        /// </summary>
        protected LinearLayoutGroupNode _rewardHolder3;
        protected LinearLayoutGroupNode _rewardHolder2;
        protected LinearLayoutGroupNode _rewardHolder1;
        /// <summary>
        /// Empty placeholder for each slot, found as the child named photoEmpty under that slot's
        /// holder.
        /// </summary>
        protected ContainerNode _photoHolder3photoEmpty;
        protected ContainerNode _photoHolder2photoEmpty;
        protected ContainerNode _photoHolder1photoEmpty;
        /// <summary>
        /// photoState node for each slot. It is a ControlNode with its own state machine, driven by
        /// the left, right and straight events and separate from the holder's machine.
        /// </summary>
        protected ControlNode _photoHolder3photoState;
        protected ControlNode _photoHolder2photoState;
        protected ControlNode _photoHolder1photoState;
        /// <summary>
        /// Frame and photo containers sit under photoState rather than directly under the holder,
        /// so they can only be found after the photoState fields are set.
        /// </summary>
        protected ContainerNode _photoHolder3photoStateframe;
        protected ContainerNode _photoHolder2photoStateframe;
        protected ContainerNode _photoHolder1photoStateframe;
        protected ContainerNode _photoHolder3photoStatephoto;
        protected ContainerNode _photoHolder2photoStatephoto;
        protected ContainerNode _photoHolder1photoStatephoto;

        /// <summary>
        /// Passes the root node straight to the base. No scene lookups happen here, so every node
        /// field stays null until InitializeComponents assigns it.
        /// </summary>
        public SnapsAlbumPage3ALayout(AbstractNode rootNode) :
            base(rootNode)
        {
        }

        /// <summary>
        /// Builds the slot list in ascending order: Photos[0] is slot 1 and Photos[2] is slot 3,
        /// although the fields and lookups are written from 3 down to 1. Each argument list runs
        /// holder, state, empty, photo, frame, reward and must match the SnapsAlbumPhoto
        /// constructor. Swapping photo and frame would still compile, since both are
        /// ContainerNodes, but would hand the wrong node to the entry.
        /// </summary>
        protected override SnapsAlbumPhoto[] InitializeAlbumPhotos()
        {
            return new[]
            {
                new SnapsAlbumPhoto(_photoHolder1, _photoHolder1photoState, _photoHolder1photoEmpty,
                    _photoHolder1photoStatephoto, _photoHolder1photoStateframe, _rewardHolder1),
                new SnapsAlbumPhoto(_photoHolder2, _photoHolder2photoState, _photoHolder2photoEmpty,
                    _photoHolder2photoStatephoto, _photoHolder2photoStateframe, _rewardHolder2),
                new SnapsAlbumPhoto(_photoHolder3, _photoHolder3photoState, _photoHolder3photoEmpty,
                    _photoHolder3photoStatephoto, _photoHolder3photoStateframe, _rewardHolder3),
            };
        }

        /// <summary>
        /// Sends empty to slot 3's holder machine. States.Empty holds the same string, but this
        /// method uses the literal, so the two only agree as long as both are edited together.
        /// </summary>
        public void PhotoHolder3_Empty()
        {
            _photoHolder3.StateMachine.SendEvent("empty");
        }

        /// <summary>
        /// The show event goes to the same holder machine as empty and staticPhoto, so these three
        /// drive one machine, and whichever is sent last decides its state.
        /// </summary>
        public void PhotoHolder3_Show()
        {
            _photoHolder3.StateMachine.SendEvent("show");
        }

        public void PhotoHolder3_StaticPhoto()
        {
            _photoHolder3.StateMachine.SendEvent("staticPhoto");
        }

        /// <summary>
        /// Left, right and straight go to the inner photoState machine, not the holder's, so they
        /// change a different machine from the holder events above.
        /// </summary>
        public void PhotoHolder3photoState_Left()
        {
            _photoHolder3photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder3photoState_Right()
        {
            _photoHolder3photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder3photoState_Straight()
        {
            _photoHolder3photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Slot 2 methods follow the same pattern as slot 3, each bound to its own slot's fields.
        /// </summary>
        public void PhotoHolder2_Empty()
        {
            _photoHolder2.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder2_Show()
        {
            _photoHolder2.StateMachine.SendEvent("show");
        }

        public void PhotoHolder2_StaticPhoto()
        {
            _photoHolder2.StateMachine.SendEvent("staticPhoto");
        }

        public void PhotoHolder2photoState_Left()
        {
            _photoHolder2photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder2photoState_Right()
        {
            _photoHolder2photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder2photoState_Straight()
        {
            _photoHolder2photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Slot 1 methods mirror the others. Each one dereferences its field, so calling any of
        /// them before InitializeComponents has assigned that field throws a
        /// NullReferenceException.
        /// </summary>
        public void PhotoHolder1_Empty()
        {
            _photoHolder1.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder1_Show()
        {
            _photoHolder1.StateMachine.SendEvent("show");
        }

        public void PhotoHolder1_StaticPhoto()
        {
            _photoHolder1.StateMachine.SendEvent("staticPhoto");
        }

        /// <summary>
        /// The pose events for slot 1 reach only slot 1's photoState, leaving the other slots' pose
        /// unchanged.
        /// </summary>
        public void PhotoHolder1photoState_Left()
        {
            _photoHolder1photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder1photoState_Right()
        {
            _photoHolder1photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder1photoState_Straight()
        {
            _photoHolder1photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Finds every node by id in three tiers: holders and reward groups from the scene object,
        /// then photoEmpty and photoState inside each holder, then frame and photo inside each
        /// photoState. Each tier reads fields set by the one before, so moving a child lookup above
        /// its parent's would call FindById on a null field. The ids photoEmpty, photoState, frame
        /// and photo repeat in every slot, which is why each search starts at that slot's own node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _photoHolder3 = _sceneObject.FindById<ControlNode>("PhotoHolder3");
            _photoHolder2 = _sceneObject.FindById<ControlNode>("PhotoHolder2");
            _photoHolder1 = _sceneObject.FindById<ControlNode>("PhotoHolder1");
            _rewardHolder3 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder3");
            _rewardHolder2 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder2");
            _rewardHolder1 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder1");
            // Starting at the slot's holder keeps the three photoEmpty nodes apart, even though
            // they share one id.
            _photoHolder3photoEmpty = _photoHolder3.FindById<ContainerNode>("photoEmpty");
            _photoHolder2photoEmpty = _photoHolder2.FindById<ContainerNode>("photoEmpty");
            _photoHolder1photoEmpty = _photoHolder1.FindById<ContainerNode>("photoEmpty");
            _photoHolder3photoState = _photoHolder3.FindById<ControlNode>("photoState");
            _photoHolder2photoState = _photoHolder2.FindById<ControlNode>("photoState");
            _photoHolder1photoState = _photoHolder1.FindById<ControlNode>("photoState");
            // Frame and photo are searched under photoState, one level deeper than photoEmpty,
            // following the nesting in the scene resource.
            _photoHolder3photoStateframe = _photoHolder3photoState.FindById<ContainerNode>("frame");
            _photoHolder2photoStateframe = _photoHolder2photoState.FindById<ContainerNode>("frame");
            _photoHolder1photoStateframe = _photoHolder1photoState.FindById<ContainerNode>("frame");
            _photoHolder3photoStatephoto = _photoHolder3photoState.FindById<ContainerNode>("photo");
            _photoHolder2photoStatephoto = _photoHolder2photoState.FindById<ContainerNode>("photo");
            _photoHolder1photoStatephoto = _photoHolder1photoState.FindById<ContainerNode>("photo");
            // Base initialization runs last, after every field here is assigned, so any base work
            // that reaches these fields finds them set.
            base.InitializeComponents();
        }

        /// <summary>
        /// Names of the events the methods above send, gathered in one place for callers. The
        /// methods themselves send matching literals rather than these constants.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            public const string Show = "show";
            public const string StaticPhoto = "staticPhoto";
            public const string Left = "left";
            public const string Right = "right";
            public const string Straight = "straight";
        }
    }

    /// <summary>
    /// Second three-slot page, bound to pageLayout3B.object. The wiring below repeats the 3A page,
    /// so a change to node ids or slot order there needs the same change here.
    /// </summary>
    [NotUniquePerMoment(16)]
    [SceneResource("Snaps/Album/pageLayout3B.object", default(SceneAspect))]
    public class SnapsAlbumPage3BLayout : SnapsAlbumPageLayoutBase
    {
        /// <summary>
        /// Same per-slot node set as the 3A page: a holder, a reward group, and the empty, state,
        /// frame and photo nodes inside it.
        /// </summary>
        protected ControlNode _photoHolder3;
        protected ControlNode _photoHolder2;
        protected ControlNode _photoHolder1;
        protected LinearLayoutGroupNode _rewardHolder3;
        protected LinearLayoutGroupNode _rewardHolder2;
        protected LinearLayoutGroupNode _rewardHolder1;
        protected ContainerNode _photoHolder3photoEmpty;
        protected ContainerNode _photoHolder2photoEmpty;
        protected ContainerNode _photoHolder1photoEmpty;
        protected ControlNode _photoHolder3photoState;
        protected ControlNode _photoHolder2photoState;
        protected ControlNode _photoHolder1photoState;
        protected ContainerNode _photoHolder3photoStateframe;
        protected ContainerNode _photoHolder2photoStateframe;
        protected ContainerNode _photoHolder1photoStateframe;
        protected ContainerNode _photoHolder3photoStatephoto;
        protected ContainerNode _photoHolder2photoStatephoto;
        protected ContainerNode _photoHolder1photoStatephoto;

        /// <summary>
        /// As on the 3A page, nothing is looked up at construction time.
        /// </summary>
        public SnapsAlbumPage3BLayout(AbstractNode rootNode) :
            base(rootNode)
        {
        }

        /// <summary>
        /// Same slot order as the 3A page: index 0 is slot 1 and index 2 is slot 3.
        /// </summary>
        protected override SnapsAlbumPhoto[] InitializeAlbumPhotos()
        {
            return new[]
            {
                new SnapsAlbumPhoto(_photoHolder1, _photoHolder1photoState, _photoHolder1photoEmpty,
                    _photoHolder1photoStatephoto, _photoHolder1photoStateframe, _rewardHolder1),
                new SnapsAlbumPhoto(_photoHolder2, _photoHolder2photoState, _photoHolder2photoEmpty,
                    _photoHolder2photoStatephoto, _photoHolder2photoStateframe, _rewardHolder2),
                new SnapsAlbumPhoto(_photoHolder3, _photoHolder3photoState, _photoHolder3photoEmpty,
                    _photoHolder3photoStatephoto, _photoHolder3photoStateframe, _rewardHolder3),
            };
        }

        /// <summary>
        /// Holder events for slot 3 on this page, sent to the state machine of the node found under
        /// the id PhotoHolder3.
        /// </summary>
        public void PhotoHolder3_Empty()
        {
            _photoHolder3.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder3_Show()
        {
            _photoHolder3.StateMachine.SendEvent("show");
        }

        public void PhotoHolder3_StaticPhoto()
        {
            _photoHolder3.StateMachine.SendEvent("staticPhoto");
        }

        /// <summary>
        /// Targets slot 3's photoState machine, not its holder's.
        /// </summary>
        public void PhotoHolder3photoState_Left()
        {
            _photoHolder3photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder3photoState_Right()
        {
            _photoHolder3photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder3photoState_Straight()
        {
            _photoHolder3photoState.StateMachine.SendEvent("straight");
        }

        public void PhotoHolder2_Empty()
        {
            _photoHolder2.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder2_Show()
        {
            _photoHolder2.StateMachine.SendEvent("show");
        }

        public void PhotoHolder2_StaticPhoto()
        {
            _photoHolder2.StateMachine.SendEvent("staticPhoto");
        }

        public void PhotoHolder2photoState_Left()
        {
            _photoHolder2photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder2photoState_Right()
        {
            _photoHolder2photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder2photoState_Straight()
        {
            _photoHolder2photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Slot 1 holder events, identical in form to those of slots 2 and 3.
        /// </summary>
        public void PhotoHolder1_Empty()
        {
            _photoHolder1.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder1_Show()
        {
            _photoHolder1.StateMachine.SendEvent("show");
        }

        public void PhotoHolder1_StaticPhoto()
        {
            _photoHolder1.StateMachine.SendEvent("staticPhoto");
        }

        public void PhotoHolder1photoState_Left()
        {
            _photoHolder1photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder1photoState_Right()
        {
            _photoHolder1photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder1photoState_Straight()
        {
            _photoHolder1photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Same three-tier lookup as the 3A page. Parents must be found before their children, and
        /// base initialization comes last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _photoHolder3 = _sceneObject.FindById<ControlNode>("PhotoHolder3");
            _photoHolder2 = _sceneObject.FindById<ControlNode>("PhotoHolder2");
            _photoHolder1 = _sceneObject.FindById<ControlNode>("PhotoHolder1");
            _rewardHolder3 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder3");
            _rewardHolder2 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder2");
            _rewardHolder1 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder1");
            _photoHolder3photoEmpty = _photoHolder3.FindById<ContainerNode>("photoEmpty");
            _photoHolder2photoEmpty = _photoHolder2.FindById<ContainerNode>("photoEmpty");
            _photoHolder1photoEmpty = _photoHolder1.FindById<ContainerNode>("photoEmpty");
            _photoHolder3photoState = _photoHolder3.FindById<ControlNode>("photoState");
            _photoHolder2photoState = _photoHolder2.FindById<ControlNode>("photoState");
            _photoHolder1photoState = _photoHolder1.FindById<ControlNode>("photoState");
            _photoHolder3photoStateframe = _photoHolder3photoState.FindById<ContainerNode>("frame");
            _photoHolder2photoStateframe = _photoHolder2photoState.FindById<ContainerNode>("frame");
            _photoHolder1photoStateframe = _photoHolder1photoState.FindById<ContainerNode>("frame");
            _photoHolder3photoStatephoto = _photoHolder3photoState.FindById<ContainerNode>("photo");
            _photoHolder2photoStatephoto = _photoHolder2photoState.FindById<ContainerNode>("photo");
            _photoHolder1photoStatephoto = _photoHolder1photoState.FindById<ContainerNode>("photo");
            base.InitializeComponents();
        }

        /// <summary>
        /// Repeats the 3A constants. The strings are identical, so either set names the same
        /// events.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            public const string Show = "show";
            public const string StaticPhoto = "staticPhoto";
            public const string Left = "left";
            public const string Right = "right";
            public const string Straight = "straight";
        }
    }

    /// <summary>
    /// Two-slot page bound to pageLayout2A.object. Each slot has the same node shape as on the
    /// three-slot pages, just without slot 3, and the code matches SnapsAlbumPage2BLayout apart
    /// from the resource path.
    /// </summary>
    [NotUniquePerMoment(16)]
    [SceneResource("Snaps/Album/pageLayout2A.object", default(SceneAspect))]
    public class SnapsAlbumPage2ALayout : SnapsAlbumPageLayoutBase
    {
        /// <summary>
        /// Only two holders and their children are kept. This page has no slot 3 fields, so the
        /// three-slot methods have no counterpart here.
        /// </summary>
        protected ControlNode _photoHolder2;
        protected ControlNode _photoHolder1;
        protected LinearLayoutGroupNode _rewardHolder2;
        protected LinearLayoutGroupNode _rewardHolder1;
        protected ContainerNode _photoHolder2photoEmpty;
        protected ContainerNode _photoHolder1photoEmpty;
        protected ControlNode _photoHolder2photoState;
        protected ControlNode _photoHolder1photoState;
        protected ContainerNode _photoHolder2photoStateframe;
        protected ContainerNode _photoHolder1photoStateframe;
        protected ContainerNode _photoHolder2photoStatephoto;
        protected ContainerNode _photoHolder1photoStatephoto;

        /// <summary>
        /// Construction only hands the root node to the base, so the fields are set later.
        /// </summary>
        public SnapsAlbumPage2ALayout(AbstractNode rootNode) :
            base(rootNode)
        {
        }

        /// <summary>
        /// Returns two entries, so Photos.Count is 2 here against 3 on the three-slot pages.
        /// Callers that index Photos have to respect that count.
        /// </summary>
        protected override SnapsAlbumPhoto[] InitializeAlbumPhotos()
        {
            return new[]
            {
                new SnapsAlbumPhoto(_photoHolder1, _photoHolder1photoState, _photoHolder1photoEmpty,
                    _photoHolder1photoStatephoto, _photoHolder1photoStateframe, _rewardHolder1),
                new SnapsAlbumPhoto(_photoHolder2, _photoHolder2photoState, _photoHolder2photoEmpty,
                    _photoHolder2photoStatephoto, _photoHolder2photoStateframe, _rewardHolder2),
            };
        }

        /// <summary>
        /// Slot 2 holder events, sent to the node found under PhotoHolder2.
        /// </summary>
        public void PhotoHolder2_Empty()
        {
            _photoHolder2.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder2_Show()
        {
            _photoHolder2.StateMachine.SendEvent("show");
        }

        public void PhotoHolder2_StaticPhoto()
        {
            _photoHolder2.StateMachine.SendEvent("staticPhoto");
        }

        /// <summary>
        /// Pose events for slot 2 go to its photoState machine.
        /// </summary>
        public void PhotoHolder2photoState_Left()
        {
            _photoHolder2photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder2photoState_Right()
        {
            _photoHolder2photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder2photoState_Straight()
        {
            _photoHolder2photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Slot 1 holder events, the first entry in Photos.
        /// </summary>
        public void PhotoHolder1_Empty()
        {
            _photoHolder1.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder1_Show()
        {
            _photoHolder1.StateMachine.SendEvent("show");
        }

        public void PhotoHolder1_StaticPhoto()
        {
            _photoHolder1.StateMachine.SendEvent("staticPhoto");
        }

        public void PhotoHolder1photoState_Left()
        {
            _photoHolder1photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder1photoState_Right()
        {
            _photoHolder1photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder1photoState_Straight()
        {
            _photoHolder1photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Only slots 1 and 2 are looked up. A PhotoHolder3 node in the scene file would simply not
        /// be bound to anything here.
        /// </summary>
        protected override void InitializeComponents()
        {
            _photoHolder2 = _sceneObject.FindById<ControlNode>("PhotoHolder2");
            _photoHolder1 = _sceneObject.FindById<ControlNode>("PhotoHolder1");
            _rewardHolder2 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder2");
            _rewardHolder1 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder1");
            _photoHolder2photoEmpty = _photoHolder2.FindById<ContainerNode>("photoEmpty");
            _photoHolder1photoEmpty = _photoHolder1.FindById<ContainerNode>("photoEmpty");
            _photoHolder2photoState = _photoHolder2.FindById<ControlNode>("photoState");
            _photoHolder1photoState = _photoHolder1.FindById<ControlNode>("photoState");
            _photoHolder2photoStateframe = _photoHolder2photoState.FindById<ContainerNode>("frame");
            _photoHolder1photoStateframe = _photoHolder1photoState.FindById<ContainerNode>("frame");
            _photoHolder2photoStatephoto = _photoHolder2photoState.FindById<ContainerNode>("photo");
            _photoHolder1photoStatephoto = _photoHolder1photoState.FindById<ContainerNode>("photo");
            // Called after both slots are resolved, in the same order as on the three-slot pages.
            base.InitializeComponents();
        }

        /// <summary>
        /// Same event names as the other pages, so one set of strings serves every layout.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            public const string Show = "show";
            public const string StaticPhoto = "staticPhoto";
            public const string Left = "left";
            public const string Right = "right";
            public const string Straight = "straight";
        }
    }

    /// <summary>
    /// Second two-slot page, bound to pageLayout2B.object. Its wiring repeats the 2A page line for
    /// line.
    /// </summary>
    [NotUniquePerMoment(16)]
    [SceneResource("Snaps/Album/pageLayout2B.object", default(SceneAspect))]
    public class SnapsAlbumPage2BLayout : SnapsAlbumPageLayoutBase
    {
        /// <summary>
        /// Two slots' worth of nodes, with the same shape as on the 2A page.
        /// </summary>
        protected ControlNode _photoHolder2;
        protected ControlNode _photoHolder1;
        protected LinearLayoutGroupNode _rewardHolder2;
        protected LinearLayoutGroupNode _rewardHolder1;
        protected ContainerNode _photoHolder2photoEmpty;
        protected ContainerNode _photoHolder1photoEmpty;
        protected ControlNode _photoHolder2photoState;
        protected ControlNode _photoHolder1photoState;
        protected ContainerNode _photoHolder2photoStateframe;
        protected ContainerNode _photoHolder1photoStateframe;
        protected ContainerNode _photoHolder2photoStatephoto;
        protected ContainerNode _photoHolder1photoStatephoto;

        /// <summary>
        /// Fields stay null until InitializeComponents runs.
        /// </summary>
        public SnapsAlbumPage2BLayout(AbstractNode rootNode) :
            base(rootNode)
        {
        }

        /// <summary>
        /// Slot 1 first, then slot 2, as on the other pages, giving Photos a count of 2.
        /// </summary>
        protected override SnapsAlbumPhoto[] InitializeAlbumPhotos()
        {
            return new[]
            {
                new SnapsAlbumPhoto(_photoHolder1, _photoHolder1photoState, _photoHolder1photoEmpty,
                    _photoHolder1photoStatephoto, _photoHolder1photoStateframe, _rewardHolder1),
                new SnapsAlbumPhoto(_photoHolder2, _photoHolder2photoState, _photoHolder2photoEmpty,
                    _photoHolder2photoStatephoto, _photoHolder2photoStateframe, _rewardHolder2),
            };
        }

        /// <summary>
        /// Holder events for slot 2 on this page.
        /// </summary>
        public void PhotoHolder2_Empty()
        {
            _photoHolder2.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder2_Show()
        {
            _photoHolder2.StateMachine.SendEvent("show");
        }

        public void PhotoHolder2_StaticPhoto()
        {
            _photoHolder2.StateMachine.SendEvent("staticPhoto");
        }

        /// <summary>
        /// Slot 2 photoState pose events.
        /// </summary>
        public void PhotoHolder2photoState_Left()
        {
            _photoHolder2photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder2photoState_Right()
        {
            _photoHolder2photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder2photoState_Straight()
        {
            _photoHolder2photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Holder events for slot 1 on this page.
        /// </summary>
        public void PhotoHolder1_Empty()
        {
            _photoHolder1.StateMachine.SendEvent("empty");
        }

        public void PhotoHolder1_Show()
        {
            _photoHolder1.StateMachine.SendEvent("show");
        }

        public void PhotoHolder1_StaticPhoto()
        {
            _photoHolder1.StateMachine.SendEvent("staticPhoto");
        }

        /// <summary>
        /// Slot 1 photoState pose events.
        /// </summary>
        public void PhotoHolder1photoState_Left()
        {
            _photoHolder1photoState.StateMachine.SendEvent("left");
        }

        public void PhotoHolder1photoState_Right()
        {
            _photoHolder1photoState.StateMachine.SendEvent("right");
        }

        public void PhotoHolder1photoState_Straight()
        {
            _photoHolder1photoState.StateMachine.SendEvent("straight");
        }

        /// <summary>
        /// Holders and reward groups first, then their children, then base initialization, in the
        /// same order as the 2A page.
        /// </summary>
        protected override void InitializeComponents()
        {
            _photoHolder2 = _sceneObject.FindById<ControlNode>("PhotoHolder2");
            _photoHolder1 = _sceneObject.FindById<ControlNode>("PhotoHolder1");
            _rewardHolder2 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder2");
            _rewardHolder1 = _sceneObject.FindById<LinearLayoutGroupNode>("RewardHolder1");
            _photoHolder2photoEmpty = _photoHolder2.FindById<ContainerNode>("photoEmpty");
            _photoHolder1photoEmpty = _photoHolder1.FindById<ContainerNode>("photoEmpty");
            _photoHolder2photoState = _photoHolder2.FindById<ControlNode>("photoState");
            _photoHolder1photoState = _photoHolder1.FindById<ControlNode>("photoState");
            _photoHolder2photoStateframe = _photoHolder2photoState.FindById<ContainerNode>("frame");
            _photoHolder1photoStateframe = _photoHolder1photoState.FindById<ContainerNode>("frame");
            _photoHolder2photoStatephoto = _photoHolder2photoState.FindById<ContainerNode>("photo");
            _photoHolder1photoStatephoto = _photoHolder1photoState.FindById<ContainerNode>("photo");
            base.InitializeComponents();
        }

        /// <summary>
        /// Same event names as on the other pages.
        /// </summary>
        public static class States
        {
            public const string Empty = "empty";
            public const string Show = "show";
            public const string StaticPhoto = "staticPhoto";
            public const string Left = "left";
            public const string Right = "right";
            public const string Straight = "straight";
        }
    }

    /// <summary>
    /// Shared base for the page layouts. It owns the photo list and decides when it is built, so
    /// each subclass only has to say which nodes form each slot.
    /// </summary>
    public abstract class SnapsAlbumPageLayoutBase: UiControl
    {
        /// <summary>
        /// Null until OnInitialize runs, and assigned only there in this class.
        /// </summary>
        private SnapsAlbumPhoto[] _photos;

        /// <summary>
        /// Protected, so only the layout subclasses create instances, each passing its scene root.
        /// </summary>
        protected SnapsAlbumPageLayoutBase(AbstractNode rootNode)
            :base(rootNode) { }

        /// <summary>
        /// Returns the array as a read-only list without copying it, so callers see the same
        /// entries. Before OnInitialize it returns null rather than an empty list.
        /// </summary>
        public IReadOnlyList<SnapsAlbumPhoto> Photos { get { return _photos; } }

        /// <summary>
        /// Runs the UiControl initialization first and only then builds the photos, so whatever the
        /// base sets up is in place before the subclass reads its fields.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The subclass reads the node fields that InitializeComponents assigns. If they have
            // not been assigned yet, every SnapsAlbumPhoto is built from null nodes.
            _photos = InitializeAlbumPhotos();
        }

        /// <summary>
        /// Each subclass returns one entry per photo slot, in slot order, and the returned array
        /// becomes Photos unchanged.
        /// </summary>
        protected abstract SnapsAlbumPhoto[] InitializeAlbumPhotos();
    }
}
