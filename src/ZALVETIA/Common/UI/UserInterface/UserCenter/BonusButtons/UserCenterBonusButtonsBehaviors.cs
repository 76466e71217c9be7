/*
 * Provides the dot indicators for the bonus buttons, a layout wrapper for button items, and the
 * behaviours that pick the default button and decide whether the buttons rotate on a timer.
 * UserCenterBonusButtonsBehaviorFactory chooses a behaviour from a flag value and the button
 * count. RotationBehavior raises Elapsed on a repeating GameTimer driven by a frame pulse. Each
 * priority behaviour returns the index of the first button of one control type and never starts a
 * timer. Dot items turn their Shown changes into events on a "dotStates" state machine, which
 * InitializeComponents must have located before any state method runs. The buttons factory serves
 * pages from its Buttons list by index.
 */
using System;
using System.Collections.Generic;
using XLog;
using ZALVETIA.Common.UserInterface.AlwaysWinMachine;
using ZALVETIA.Common.UI.UserInterface.TimeTravelBonus.ButtonScene;
using ZALVETIA.Common.UI.UserInterface.SuperBonus;
using ZALVETIA.Common.UI.UserInterface.GoddessWheel;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Layouts;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons
{
    #region Button Item

    [NotUniquePerMoment(4)]
    [SceneResource("UserCenter/BottomPanel/dot.object", SceneAspect.UiControl)]
    public class UserCenterBonusButtonDotItem : UserCenterBonusButtonDotItemBase
    {
        /// <summary>
        /// Starts false, so setting Shown to false first sends nothing; only a real change sends
        /// Show or Hide.
        /// </summary>
        private bool _shown = false;

        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
            public const string Show = "show";
            public const string Hide = "hide";
        }

        protected ControlNode _dotStates;

        public UserCenterBonusButtonDotItem(BoundsLayoutElementNode rootNode)
            : base(rootNode)
        {
        }

        public override bool Shown
        {
            get { return _shown; }
            set
            {
                // Setting the same value again sends no event, so the state machine never gets a
                // repeated Show or Hide; the flag is stored only after the event is sent.
                if (_shown == value)
                    return;
                if (value)
                {
                    DotStates_Show();
                }
                else
                {
                    DotStates_Hide();
                }
                _shown = value;
            }
        }

        public void DotStates_Off() { _dotStates.StateMachine.SendEvent(States.Off); }
        public void DotStates_On() { _dotStates.StateMachine.SendEvent(States.On); }
        public void DotStates_Show() { _dotStates.StateMachine.SendEvent(States.Show); }
        public void DotStates_Hide() { _dotStates.StateMachine.SendEvent(States.Hide); }

        protected override void InitializeComponents()
        {
            // The lookup runs before the base initialization, and every DotStates_ method depends
            // on it.
            _dotStates = _sceneObject.FindById<ControlNode>("dotStates");
            base.InitializeComponents();
        }
    }

    [NotUniquePerMoment(4)]
    [SceneResource("UserCenter/BottomPanel/Newdot.object", SceneAspect.UiControl)]
    public class UserCenterBonusButtonNewDotItem : UserCenterBonusButtonDotItemBase
    {
        /// <summary>
        /// Defaults to false, so the first Shown = true sends Show and the first Shown = false
        /// sends nothing.
        /// </summary>
        private bool _shown;

        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
            public const string Show = "show";
            public const string Hide = "hide";
        }

        protected ControlNode _dotStates;

        public UserCenterBonusButtonNewDotItem(BoundsLayoutElementNode rootNode)
            : base(rootNode) { }

        public override bool Shown
        {
            get { return _shown; }
            set
            {
                if (_shown == value)
                    return;
                if (value)
                    DotStates_Show();
                else
                    DotStates_Hide();
                _shown = value;
            }
        }

        public void DotStates_Off() { _dotStates.StateMachine.SendEvent(States.Off); }
        public void DotStates_On() { _dotStates.StateMachine.SendEvent(States.On); }
        public void DotStates_Show() { _dotStates.StateMachine.SendEvent(States.Show); }
        public void DotStates_Hide() { _dotStates.StateMachine.SendEvent(States.Hide); }

        protected override void InitializeComponents()
        {
            _dotStates = _sceneObject.FindById<ControlNode>("dotStates");
            base.InitializeComponents();
        }
    }

    public abstract class UserCenterBonusButtonDotItemBase : LayoutElementUiControl
    {
        public int Index { get; set; }
        public abstract bool Shown { get; set; }
        protected UserCenterBonusButtonDotItemBase(BoundsLayoutElementNode rootNode)
            : base(rootNode)
        {
        }
    }

    #endregion
    #region Button SceneObject

    public class UserCenterBonusButtonItemLayout : ScrollItemUiControl, ILayoutElementHolder, Slots.Common.Models.IDataView<object>
    {
        private BoundsLayoutElementNode _rootNode;

        public ILayoutElement LayoutElementInterface { get { return _rootNode.LayoutElementInterface; } }

        public UserCenterBonusButtonItemLayout(BoundsLayoutElementNode rootNode)
            : base(rootNode)
        {
            _rootNode = rootNode;
        }

        public void SetData(object model)
        {
        }
    }

    #endregion
    #region BehaviourFactory

    public class UserCenterBonusButtonsBehaviorFactory
    {
        /// <summary>
        /// The switch matches whole values, so a mask equal to none of the listed cases goes to
        /// default and gets RotationBehavior. For example, SbActive with 3 buttons gives
        /// RotationBehavior, but with isForced true it gives SbPriorityBehavior at any count.
        /// isForced has an effect only in the SbActive case.
        /// </summary>
        public IUserCenterBonusButtonsBehavior GetBehavior(BonusButtonsBehaviorFlags stateMask, int buttonsCount,
            bool isForced = false)
        {
            switch (stateMask)
            {
                case BonusButtonsBehaviorFlags.SbActive:
                    if (buttonsCount == 2 || isForced) return new SbPriorityBehavior();
                    else return new RotationBehavior();
                case BonusButtonsBehaviorFlags.AwmActive:
                    if (buttonsCount == 2) return new AwmPriorityBehavior();
                    else return new RotationBehavior();
                case BonusButtonsBehaviorFlags.GwActive:
                    if (buttonsCount == 2) return new GwPriorityBehavior();
                    else return new RotationBehavior();
                // None and TtbActive both give TtbPriorityBehavior whatever the button count.
                case BonusButtonsBehaviorFlags.None:
                case BonusButtonsBehaviorFlags.TtbActive:
                    return new TtbPriorityBehavior();
                default:
                    return new RotationBehavior();
            }
        }
    }

    public class RotationBehavior : IUserCenterBonusButtonsBehavior
    {
        private GameTimer _buttonsSwitcher;
        /// <summary>
        /// Interval handed to GameTimer for each switch, in that timer's own units.
        /// </summary>
        private const float ButtonsSwitchDelay = 4000f;

        public event Action Elapsed;

        public int GetDefaultButtonIndex(IList<UserCenterBonusButtonItemLayout> buttons) { return 0; }

        public void InitButtonSwitcher(IFramePulse framePulse)
        {
            // Calling InitButtonSwitcher again stops the earlier timer before it is replaced, so
            // only the newest timer keeps ticking.
            if (_buttonsSwitcher != null)
                _buttonsSwitcher.Stop();
            // Interval mode makes the timer fire repeatedly, not once.
            _buttonsSwitcher = new GameTimer(ButtonsSwitchDelay, framePulse, GameTimer.TimerMode.Interval);
            // The handler reads Elapsed at each tick, so subscribers added after
            // InitButtonSwitcher still get ticks, and having no subscribers is fine.
            _buttonsSwitcher.Elapsed += () =>
            {
                if (Elapsed != null) Elapsed();
            };
            _buttonsSwitcher.Start();
        }

        /// <summary>
        /// Does nothing until InitButtonSwitcher has created a timer.
        /// </summary>
        public void ResetButtonSwitcher()
        {
            if (_buttonsSwitcher != null)
                _buttonsSwitcher.Reset();
        }

        /// <summary>
        /// Stops the timer but keeps the reference, so a later InitButtonSwitcher stops it again
        /// and replaces it.
        /// </summary>
        public void Dispose()
        {
            if (_buttonsSwitcher != null)
                _buttonsSwitcher.Stop();
        }
    }

    #region Priority selectors

    public class TtbPriorityBehavior : IUserCenterBonusButtonsBehavior
    {
        public event Action Elapsed;

        /// <summary>
        /// Linear scan that returns the first TtbButtonUiControl, e.g. [Awm, Ttb, Sb] gives 1; with
        /// no match or an empty list it falls back to 0.
        /// </summary>
        public int GetDefaultButtonIndex(IList<UserCenterBonusButtonItemLayout> buttons)
        {
            for (int i = 0; i < buttons.Count; ++i)
            {
                if (buttons[i] is TtbButtonUiControl)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// No timer is created, so this behaviour raises no Elapsed events.
        /// </summary>
        public void InitButtonSwitcher(IFramePulse framePulse) { }

        public void ResetButtonSwitcher() { }

        public void Dispose() { }
    }

    public class SbPriorityBehavior : IUserCenterBonusButtonsBehavior
    {
        public event Action Elapsed;

        /// <summary>
        /// Same scan for SuperBonusLobbyWheelIconControl, falling back to 0 when none is found or
        /// the list is empty.
        /// </summary>
        public int GetDefaultButtonIndex(IList<UserCenterBonusButtonItemLayout> buttons)
        {
            for (int i = 0; i < buttons.Count; ++i)
            {
                if (buttons[i] is SuperBonusLobbyWheelIconControl)
                    return i;
            }
            return 0;
        }

        public void InitButtonSwitcher(IFramePulse framePulse) { }

        public void ResetButtonSwitcher() { }

        public void Dispose() { }
    }

    public class AwmPriorityBehavior : IUserCenterBonusButtonsBehavior
    {
        public event Action Elapsed;

        /// <summary>
        /// Same scan for AwmButtonUiControl, returning 0 when none matches.
        /// </summary>
        public int GetDefaultButtonIndex(IList<UserCenterBonusButtonItemLayout> buttons)
        {
            for (int i = 0; i < buttons.Count; ++i)
            {
                if (buttons[i] is AwmButtonUiControl)
                    return i;
            }
            return 0;
        }

        public void InitButtonSwitcher(IFramePulse framePulse) { }

        public void ResetButtonSwitcher() { }

        public void Dispose() { }
    }

    public class GwPriorityBehavior : IUserCenterBonusButtonsBehavior
    {
        public event Action Elapsed;

        /// <summary>
        /// Same scan for GoddessWheelButtonUiControl, returning 0 when none matches.
        /// </summary>
        public int GetDefaultButtonIndex(IList<UserCenterBonusButtonItemLayout> buttons)
        {
            for (int i = 0; i < buttons.Count; ++i)
            {
                if (buttons[i] is GoddessWheelButtonUiControl)
                    return i;
            }
            return 0;
        }

        public void InitButtonSwitcher(IFramePulse framePulse) { }

        public void ResetButtonSwitcher() { }

        public void Dispose() { }
    }

    #endregion

    #endregion
    #region ButtonsFactory

    public class UserCenterBonusButtonsFactory : Common.UI.UserInterface.Popups.ITutorialPageFactory
    {
        /// <summary>
        /// Callers fill this list; GetPage reads from it by position.
        /// </summary>
        public readonly IList<UserCenterBonusButtonItemLayout> Buttons = new List<UserCenterBonusButtonItemLayout>();

        public UserCenterBonusButtonsFactory(IUiControlFactory uiControlFactory)
        {
        }

        public T GetPage<T>(int index) where T : ScrollItemUiControl
        {
            // Returns null when the button at that index is not a T, and the List indexer throws
            // ArgumentOutOfRangeException for an index outside the list.
            return Buttons[index] as T;
        }
    }

    #endregion
}
