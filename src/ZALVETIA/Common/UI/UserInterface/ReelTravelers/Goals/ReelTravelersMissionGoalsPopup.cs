/*
 * Drives a mission-goals popup loaded from a scene file. InitializeComponents finds the popup, its
 * buttons, the content node and five goal lines with their texts. OnInitialize plays the intro
 * whenever the popup opens and wires both buttons to closing. SetMilestoneGoals writes up to five
 * goal texts, puts each achieved goal's line into its done state and picks the content layout that
 * matches the goal count. Closing awaits the outro on the popup node and then closes with
 * Unit.Nothing, and the play button raises OnPlayBtnClicked before taking the same path.
 */
using ZALVETIA.Common.UI.Model.ReelTravelers;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Goals
{
    [SceneResource("ReelTravelers/MissionPopup/sceneMain.object")]
    public class ReelTravelersMissionGoalsPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Event names for this control's node state machines; the methods below pass the same
        /// strings as literals.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Intro = "intro";
            public const string Outro = "outro";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string OneLine = "oneLine";
            public const string TwoLine = "twoLine";
            public const string ThreeLine = "threeLine";
            public const string FourLine = "fourLine";
            public const string FiveLine = "fiveLine";
            public const string Done = "done";
        }

        protected ControlNode _popUp;
        protected ContainerNode _machineIconHolder;
        protected ButtonNode _playBtn;
        protected ControlNode _content;
        protected MultilineBitmapTextNode _machineNameText;
        protected ButtonNode _closeBtn;
        protected ControlNode _line_1;
        protected ControlNode _line_2;
        protected ControlNode _line_3;
        protected ControlNode _line_4;
        protected ControlNode _line_5;
        protected BitmapTextNode _textLine1;
        protected BitmapTextNode _textLine2;
        protected BitmapTextNode _textLine3;
        protected BitmapTextNode _textLine4;
        protected BitmapTextNode _textLine5;

        /// <summary>
        /// Raised when the play button is clicked, while the popup is still open and before its
        /// outro starts.
        /// </summary>
        public event Action OnPlayBtnClicked;

        public ReelTravelersMissionGoalsPopup(ContainerNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            // The intro event is sent each time OnOpened fires, not only the first time.
            OnOpened += PopUp_Intro;
            _playBtn.Clicked += OnPlay;
            _closeBtn.Clicked += OnClose;
        }

        /// <summary>
        /// The popup stays on screen until the outro event posted to its state machine has
        /// completed, and only then closes with the empty Unit result.
        /// </summary>
        private async void OnClose()
        {
            await _popUp.PostStateMachineEventAsync("outro");
            Close(Unit.Nothing);
        }

        private void OnPlay()
        {
            // Listeners run first; OnClose is not awaited, so OnPlay returns once the outro has
            // been posted.
            OnPlayBtnClicked?.Invoke();
            OnClose();
        }

        public void SetIcon(AbstractNode node)
        {
            // AddChild removes nothing, so each call adds another node to the icon holder.
            _machineIconHolder.AddChild(node);
        }

        public void SetMilestoneGoals(
            IList<GoalModel> goals)
        {
            // Positions are 1-based to match the line numbers, and the counter advances for every
            // goal, including those past the fifth that get no line.
            var currentGoal = 1;
            foreach(var achievement in goals)
            {
                var pair = TakeNextGoalUiElementPairInTurn(currentGoal);
                // Null for positions above five, so extra goals change no text or state.
                if (pair != null)
                {
                    pair.Item2.TextRenderer.Text = achievement.GoalText;
                    // Only the status TASK_ACHIEVED, compared ignoring case, switches the line to
                    // done; any other status, null or empty, leaves the line's state as it was.
                    if (!String.IsNullOrEmpty(achievement.Status) && achievement.Status.Equals("TASK_ACHIEVED", StringComparison.OrdinalIgnoreCase))
                    {
                        pair.Item1?.Invoke();
                    }
                }
                currentGoal++;
            }

            // currentGoal ends one past the number of goals: three goals leave it at 4, so three
            // lines are shown, while an empty list leaves 0 and no layout event is sent.
            SetActiveContentLines(currentGoal-1);
        }
            
        /// <summary>
        /// Maps a 1-based position to the done action and text node of that line; positions outside
        /// 1 to 5 give null.
        /// </summary>
        private Tuple<Action, BitmapTextNode> TakeNextGoalUiElementPairInTurn(int index)
        {
            switch (index)
            {
                case 1:
                    return new Tuple<Action, BitmapTextNode>(Line1_Done, _textLine1);
                case 2:
                    return new Tuple<Action, BitmapTextNode>(Line2_Done, _textLine2);
                case 3:
                    return new Tuple<Action, BitmapTextNode>(Line3_Done, _textLine3);
                case 4:
                    return new Tuple<Action, BitmapTextNode>(Line4_Done, _textLine4);
                case 5:
                    return new Tuple<Action, BitmapTextNode>(Line5_Done, _textLine5);
                default:
                    return null;
            }
        }

        private void SetActiveContentLines(int goalsCount)
        {
            // Zero goals send no event, so the content keeps whatever layout it already had.
            if(goalsCount < 1) return;
            switch (goalsCount)
            {
                case 1:
                    Content_OneLine();
                    break;
                case 2:
                    Content_TwoLine();
                    break;
                case 3:
                    Content_ThreeLine();
                    break;
                case 4:
                    Content_FourLine();
                    break;
                case 5:
                    Content_FiveLine();
                    break;
                // More than five goals still get the five-line layout, because only five lines
                // exist and the rest were skipped.
                default:
                    Content_FiveLine();
                    break;
            }
        }

        public void SetMachineName(string name)
        {
            _machineNameText.TextRenderer.Text = name;
        }

        public void PopUp_Default()
        {
            _popUp.StateMachine.SendEvent("default");
        }

        public void PopUp_Intro()
        {
            _popUp.StateMachine.SendEvent("intro");
        }

        public void PopUp_Outro()
        {
            _popUp.StateMachine.SendEvent("outro");
        }

        public void PlayBtn_Up()
        {
            _playBtn.StateMachine.SendEvent("up");
        }

        public void PlayBtn_Dis()
        {
            _playBtn.StateMachine.SendEvent("dis");
        }

        public void Content_OneLine()
        {
            _content.StateMachine.SendEvent("oneLine");
        }

        public void Content_TwoLine()
        {
            _content.StateMachine.SendEvent("twoLine");
        }

        public void Content_ThreeLine()
        {
            _content.StateMachine.SendEvent("threeLine");
        }

        public void Content_FourLine()
        {
            _content.StateMachine.SendEvent("fourLine");
        }

        public void Content_FiveLine()
        {
            _content.StateMachine.SendEvent("fiveLine");
        }

        /// <summary>
        /// SetMilestoneGoals reaches only the Done methods, through the tuple for each line; the
        /// Default methods are public for callers that reset a line.
        /// </summary>
        public void Line1_Default()
        {
            _line_1.StateMachine.SendEvent("default");
        }

        public void Line1_Done()
        {
            _line_1.StateMachine.SendEvent("done");
        }

        public void Line2_Default()
        {
            _line_2.StateMachine.SendEvent("default");
        }

        public void Line2_Done()
        {
            _line_2.StateMachine.SendEvent("done");
        }

        public void Line3_Default()
        {
            _line_3.StateMachine.SendEvent("default");
        }

        public void Line3_Done()
        {
            _line_3.StateMachine.SendEvent("done");
        }

        public void Line4_Default()
        {
            _line_4.StateMachine.SendEvent("default");
        }

        public void Line4_Done()
        {
            _line_4.StateMachine.SendEvent("done");
        }

        public void Line5_Default()
        {
            _line_5.StateMachine.SendEvent("default");
        }

        public void Line5_Done()
        {
            _line_5.StateMachine.SendEvent("done");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void CloseBtn_Dis()
        {
            _closeBtn.StateMachine.SendEvent("dis");
        }

        #region MonosyneSceneControl

        protected override void InitializeComponents()
        {
            // Each lookup runs under the node found before it, so popUp must be found before its
            // children and each line before its text, and base.InitializeComponents runs only
            // after every field is set.
            _popUp = _sceneObject.FindById<ControlNode>("popUp");
            _machineIconHolder = _popUp.FindById<ContainerNode>("machineIconHolder");
            _playBtn = _popUp.FindById<ButtonNode>("playBtn");
            _content = _popUp.FindById<ControlNode>("content");
            _machineNameText = _popUp.FindById<MultilineBitmapTextNode>("machineNameText");
            _closeBtn = _popUp.FindById<ButtonNode>("closeBtn");
            _line_1 = _content.FindById<ControlNode>("line_1");
            _line_2 = _content.FindById<ControlNode>("line_2");
            _line_3 = _content.FindById<ControlNode>("line_3");
            _line_4 = _content.FindById<ControlNode>("line_4");
            _line_5 = _content.FindById<ControlNode>("line_5");
            _textLine1 = _line_1.FindById<BitmapTextNode>("textLine1");
            _textLine2 = _line_2.FindById<BitmapTextNode>("textLine2");
            _textLine3 = _line_3.FindById<BitmapTextNode>("textLine3");
            _textLine4 = _line_4.FindById<BitmapTextNode>("textLine4");
            _textLine5 = _line_5.FindById<BitmapTextNode>("textLine5");
            base.InitializeComponents();
        }

        #endregion MonosyneSceneControl
    }
}
