/*
 * Binds seventeen icon nodes from a scene object by id, collects them into one list in a fixed
 * order that is not numeric, and hands callers a copy of that list rotated to a random start.
 * InitializeComponents fills the fields and OnInitialize reads them, so the list only holds the
 * found nodes if the lookup runs first. Each paired per-icon method sends a "default" or "anim"
 * event to one icon's state machine.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    [DynamicSceneResource("CollectiblesAlwaysWinMachine/AwmBonus/icons{_gold}.object", SceneAspect.None)]
    public class AwmIconUIControl : UiControl
    {
        /// <summary>
        /// Event strings passed to SendEvent by the per-icon methods below.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Anim = "anim";
        }




        /// <summary>
        /// Each field stays null until InitializeComponents finds the node with the matching
        /// "icon_N" id; the order of these declarations has no effect.
        /// </summary>
        protected ControlNode _icon_16 = null;
        protected ControlNode _icon_15 = null;
        protected ControlNode _icon_14 = null;
        protected ControlNode _icon_13 = null;
        protected ControlNode _icon_12 = null;
        protected ControlNode _icon_11 = null;
        protected ControlNode _icon_10 = null;
        protected ControlNode _icon_9 = null;
        protected ControlNode _icon_8 = null;
        protected ControlNode _icon_7 = null;
        protected ControlNode _icon_6 = null;
        protected ControlNode _icon_5 = null;
        protected ControlNode _icon_4 = null;
        protected ControlNode _icon_3 = null;
        protected ControlNode _icon_2 = null;
        protected ControlNode _icon_1 = null;
        protected ControlNode _icon_0 = null;

        /// <summary>
        /// Filled in OnInitialize; GetIconsList only rotates this order and never reshuffles it, so
        /// neighbouring icons stay neighbours in every result.
        /// </summary>
        private readonly List<ControlNode> _iconsList = new List<ControlNode>();
        

        public AwmIconUIControl(AbstractNode root)
            : base(root)
        {
        }
        

        /// <summary>
        /// Builds and returns a new list holding each entry of _iconsList once, starting at a
        /// random position and wrapping around to the front.
        /// </summary>
        public List<ControlNode> GetIconsList()
        {
            // Next(0, 16) excludes its upper bound, so the start is 0 to 15; a new Random is
            // created on every call.
            var rndIndex = new System.Random().Next(0, 16);
            var tmpList = new List<ControlNode>();
            // The loop runs exactly _iconsList.Count times; with 17 icons and a start of 5, i goes
            // from 5 to 21.
            for (var i = rndIndex; i < _iconsList.Count + rndIndex; i++)
            {
                // Indices past the end wrap back by subtracting the count: with 17 icons and start
                // 5, i = 17 to 21 read entries 0 to 4, so the result is entries 5 to 16 followed
                // by 0 to 4. An empty _iconsList gives an empty result.
                tmpList.Add(i >= _iconsList.Count ? _iconsList[i - _iconsList.Count] : _iconsList[i]);
            }
            return tmpList;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The order here (0, 6, 2, 13, 4, ...) is what callers of GetIconsList see, up to
            // rotation; changing it changes which icons appear next to each other.
            _iconsList.AddRange(new List<ControlNode>
            {
                _icon_0, _icon_6, _icon_2, _icon_13, _icon_4, _icon_3,
                    _icon_7, _icon_5, _icon_8, _icon_12, _icon_11, _icon_9,
                    _icon_15, _icon_10, _icon_1, _icon_16, _icon_14
            });
        }
        /// <summary>
        /// Each Default/Anim pair targets one icon node; calling any of these before
        /// InitializeComponents has assigned the field dereferences null.
        /// </summary>
        public void Icon16_Default()
        {
            _icon_16.StateMachine.SendEvent(States.Default);
        }
        public void Icon16_Anim()
        {
            _icon_16.StateMachine.SendEvent(States.Anim);
        }

        public void Icon15_Default()
        {
            _icon_15.StateMachine.SendEvent(States.Default);
        }
        public void Icon15_Anim()
        {
            _icon_15.StateMachine.SendEvent(States.Anim);
        }

        public void Icon14_Default()
        {
            _icon_14.StateMachine.SendEvent(States.Default);
        }
        public void Icon14_Anim()
        {
            _icon_14.StateMachine.SendEvent(States.Anim);
        }

        public void Icon13_Default()
        {
            _icon_13.StateMachine.SendEvent(States.Default);
        }
        public void Icon13_Anim()
        {
            _icon_13.StateMachine.SendEvent(States.Anim);
        }

        public void Icon12_Default()
        {
            _icon_12.StateMachine.SendEvent(States.Default);
        }
        public void Icon12_Anim()
        {
            _icon_12.StateMachine.SendEvent(States.Anim);
        }

        public void Icon11_Default()
        {
            _icon_11.StateMachine.SendEvent(States.Default);
        }
        public void Icon11_Anim()
        {
            _icon_11.StateMachine.SendEvent(States.Anim);
        }

        public void Icon10_Default()
        {
            _icon_10.StateMachine.SendEvent(States.Default);
        }
        public void Icon10_Anim()
        {
            _icon_10.StateMachine.SendEvent(States.Anim);
        }

        public void Icon9_Default()
        {
            _icon_9.StateMachine.SendEvent(States.Default);
        }
        public void Icon9_Anim()
        {
            _icon_9.StateMachine.SendEvent(States.Anim);
        }

        public void Icon8_Default()
        {
            _icon_8.StateMachine.SendEvent(States.Default);
        }
        public void Icon8_Anim()
        {
            _icon_8.StateMachine.SendEvent(States.Anim);
        }

        public void Icon7_Default()
        {
            _icon_7.StateMachine.SendEvent(States.Default);
        }
        public void Icon7_Anim()
        {
            _icon_7.StateMachine.SendEvent(States.Anim);
        }

        public void Icon6_Default()
        {
            _icon_6.StateMachine.SendEvent(States.Default);
        }
        public void Icon6_Anim()
        {
            _icon_6.StateMachine.SendEvent(States.Anim);
        }

        public void Icon5_Default()
        {
            _icon_5.StateMachine.SendEvent(States.Default);
        }
        public void Icon5_Anim()
        {
            _icon_5.StateMachine.SendEvent(States.Anim);
        }

        public void Icon4_Default()
        {
            _icon_4.StateMachine.SendEvent(States.Default);
        }
        public void Icon4_Anim()
        {
            _icon_4.StateMachine.SendEvent(States.Anim);
        }

        public void Icon3_Default()
        {
            _icon_3.StateMachine.SendEvent(States.Default);
        }
        public void Icon3_Anim()
        {
            _icon_3.StateMachine.SendEvent(States.Anim);
        }

        public void Icon2_Default()
        {
            _icon_2.StateMachine.SendEvent(States.Default);
        }
        public void Icon2_Anim()
        {
            _icon_2.StateMachine.SendEvent(States.Anim);
        }

        public void Icon1_Default()
        {
            _icon_1.StateMachine.SendEvent(States.Default);
        }
        public void Icon1_Anim()
        {
            _icon_1.StateMachine.SendEvent(States.Anim);
        }

        public void Icon0_Default()
        {
            _icon_0.StateMachine.SendEvent(States.Default);
        }
        public void Icon0_Anim()
        {
            _icon_0.StateMachine.SendEvent(States.Anim);
        }
        

        /// <summary>
        /// Each string must match a node id in the scene object; the lookups finish before the base
        /// initialization runs.
        /// </summary>
        protected override void InitializeComponents()
        {

            _icon_16 = _sceneObject.FindById<ControlNode>("icon_16");
            _icon_15 = _sceneObject.FindById<ControlNode>("icon_15");
            _icon_14 = _sceneObject.FindById<ControlNode>("icon_14");
            _icon_13 = _sceneObject.FindById<ControlNode>("icon_13");
            _icon_12 = _sceneObject.FindById<ControlNode>("icon_12");
            _icon_11 = _sceneObject.FindById<ControlNode>("icon_11");
            _icon_10 = _sceneObject.FindById<ControlNode>("icon_10");
            _icon_9 = _sceneObject.FindById<ControlNode>("icon_9");
            _icon_8 = _sceneObject.FindById<ControlNode>("icon_8");
            _icon_7 = _sceneObject.FindById<ControlNode>("icon_7");
            _icon_6 = _sceneObject.FindById<ControlNode>("icon_6");
            _icon_5 = _sceneObject.FindById<ControlNode>("icon_5");
            _icon_4 = _sceneObject.FindById<ControlNode>("icon_4");
            _icon_3 = _sceneObject.FindById<ControlNode>("icon_3");
            _icon_2 = _sceneObject.FindById<ControlNode>("icon_2");
            _icon_1 = _sceneObject.FindById<ControlNode>("icon_1");
            _icon_0 = _sceneObject.FindById<ControlNode>("icon_0");
            
            base.InitializeComponents();
        }
    }
}
