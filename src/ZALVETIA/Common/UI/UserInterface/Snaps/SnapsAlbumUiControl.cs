/*
 * Drives the snaps album popup scene. InitializeComponents resolves named scene nodes into fields,
 * and the public methods post state-machine events to those nodes or swap page layouts into holder
 * containers. A page turn stages the incoming layouts in the next or previous holders, plays the
 * page animation, then moves the layouts into the current holders and returns the pages node to
 * "static". Button events are forwarded directly to the button nodes, and back navigation is
 * routed to the close handlers. Closing can move the album toward a given point while its shrink
 * animation runs.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Improvements;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Snaps.Models;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
	[SceneResource("Snaps/Album/sceneMain.object")]
	public class SnapsAlbumUiControl
		: PopupV3Layout<SnapsPopUpScreenResult>
	{
		/// <summary>
		/// These node fields are null until InitializeComponents fills them from the scene, so the
		/// properties, events and methods below need it to have run first.
		/// </summary>
		protected ControlNode _bg_states;
		protected ControlNode _button_states;
		protected ControlNode _album_states;
		protected ControlNode _timer;

		protected RenderStatesNode _backgroundHolder;

		protected ContainerNode _rewardAreaHolder;
		protected BitmapTextNode _set_RewardTxt;
		protected LinearLayoutGroupNode _set_Reward;
		protected LinearLayoutGroupNode _grand_Reward;
		protected BitmapTextNode _grand_RewardTxt;
		protected RenderStatesNode _logoHolder;
		protected ButtonNode _closeButton;
		protected ButtonNode _infoButton;
		protected ContainerNode _albumHolder;

		protected ControlNode _pages;
		protected ButtonNode _leftButton;
		protected ButtonNode _rightButton;
		protected LinearLayoutGroupNode _dotsPlaceholder;

		protected BitmapTextNode _hours;
		protected BitmapTextNode _minutes;
		protected BitmapTextNode _seconds;
		protected BitmapTextNode _days;

		protected RenderStatesNode _pageRight;
		protected RenderStatesNode _pageLeft;
		protected ContainerNode _pageRightNext;
		protected ContainerNode _pageLeftNext;
		protected ContainerNode _pageLeftPrevious;
		protected ContainerNode _pageRightPrevious;

		protected ContainerNode _pageRightLayoutHolder;
		protected ContainerNode _pageLeftLayoutHolder;
		protected ContainerNode _pageRightNextLayoutHolder;
		protected ContainerNode _pageLeftNextLayoutHolder;
		protected ContainerNode _pageLeftPreviousLayoutHolder;
		protected ContainerNode _pageRightPreviousLayoutHolder;

		/// <summary>
		/// Callers place their own content into these holders; the properties only return the nodes
		/// found in InitializeComponents.
		/// </summary>
		public ContainerNode BackgroundHolder
		{
			get { return _backgroundHolder; }
		}

		public ContainerNode AlbumCoverHolder
		{
			get { return _albumHolder; }
		}

		public ContainerNode LogoHolder
		{
			get { return _logoHolder; }
		}

		public ContainerNode HeaderBackgroundHolder
		{
			get { return _rewardAreaHolder; }
		}

		public LinearLayoutGroupNode SetRewardHolder
		{
			get { return _set_Reward; }
		}

		public LinearLayoutGroupNode AlbumRewardHolder
		{
			get { return _grand_Reward; }
		}

		public ContainerNode PageLeftLayoutHolder
		{
			get { return _pageLeftLayoutHolder; }
		}

		public ContainerNode PageRightLayoutHolder
		{
			get { return _pageRightLayoutHolder; }
		}

		public ContainerNode PageLeftNextLayoutHolder
		{
			get { return _pageLeftNextLayoutHolder; }
		}

		public ContainerNode PageRightNextLayoutHolder
		{
			get { return _pageRightNextLayoutHolder; }
		}

		public ContainerNode PageLeftPreviousLayoutHolder
		{
			get { return _pageLeftPreviousLayoutHolder; }
		}

		public ContainerNode PageRightPreviousLayoutHolder
		{
			get { return _pageRightPreviousLayoutHolder; }
		}

		/// <summary>
		/// Handlers attach to the button node itself, with no intermediate event, so they are
		/// called whenever that button raises Clicked.
		/// </summary>
		public event Action InfoButtonClicked {
			add { _infoButton.Clicked += value; }
			remove { _infoButton.Clicked -= value; }
		}

		public event Action ArrowLeftButtonClicked
		{
			add { _leftButton.Clicked += value; }
			remove { _leftButton.Clicked -= value; }
		}

		public event Action ArrowRightButtonClicked
		{
			add { _rightButton.Clicked += value; }
			remove { _rightButton.Clicked -= value; }
		}

		/// <summary>
		/// A close handler is also subscribed to back navigation, so OnNavigateBack calls the same
		/// handler as a click on the close button. Removing the handler detaches it from both.
		/// </summary>
		public event Action CloseButtonClicked
		{
			add { _closeButton.Clicked += value; 
				NavigatedBack += value;}
			remove { _closeButton.Clicked -= value; 
				NavigatedBack -= value;}
		}

		/// <summary>
		/// Has subscribers only through CloseButtonClicked.
		/// </summary>
		private event Action NavigatedBack;
		public SnapsAlbumUiControl(ContainerNode node) : base(node)
		{
		}

		/// <summary>
		/// The background intro is awaited before the buttons' intro is posted, and the album intro
		/// is awaited last, so the three parts animate one after another.
		/// </summary>
		public async Task ShowAlbumAsync(CancellationToken token)
		{
			await _bg_states.PostStateMachineEventAsync("intro", token).WithCancellation(token);
			_button_states.PostStateMachineEvent("intro");
			await _album_states.PostStateMachineEventAsync("intro", token);
		}

		/// <summary>
		/// The four arrow methods only change the visual state of the button ("up" or "disabled");
		/// the Clicked subscriptions are left as they are.
		/// </summary>
		public void EnableArrowLeft()
		{
			LeftButton_Up();
		}

		public void DisableArrowLeft()
		{
			LeftButton_Disabled();
		}

		public void EnableArrowRight()
		{
			RightButton_Up();
		}

		public void DisableArrowRight()
		{
			RightButton_Disabled();
		}

		public void UpdateAlbumTitle(string title)
		{
			_grand_RewardTxt.TextRenderer.Text = title;
		}

		public void UpdateSetTitle(string title)
		{
			_set_RewardTxt.TextRenderer.Text = title;
		}

		/// <summary>
		/// The new pages are placed in the "next" holders before the animation so they are visible
		/// while it plays. Afterwards they are moved into the current holders, and SetCurrentPage
		/// resets the pages node to "static". On cancellation the await throws, so the next holders
		/// keep the layouts and the current pages stay as they were.
		/// </summary>
		public async Task TurnPageForward(
			SnapsAlbumPageLayoutBase leftPage,
			SnapsAlbumPageLayoutBase rightPage,
			CancellationToken token)
		{
			SetNextPage(leftPage, rightPage);
			await _pages.PostStateMachineEventAsync("next_page", token).
				WithCancellation(token);
			ClearNextPage();
			SetCurrentPage(leftPage, rightPage);
		}

		/// <summary>
		/// Works like TurnPageForward, but stages the layouts in the "previous" holders and plays
		/// "previous_page".
		/// </summary>
		public async Task TurnPageBack(
			SnapsAlbumPageLayoutBase leftPage,
			SnapsAlbumPageLayoutBase rightPage,
			CancellationToken token)
		{
			SetPreviousPage(leftPage, rightPage);
			await _pages.PostStateMachineEventAsync("previous_page", token).
				WithCancellation(token);
			ClearPreviousPage();
			SetCurrentPage(leftPage, rightPage);
		}

		/// <summary>
		/// Each side's holder is emptied before the new layout is added, so it holds only one page
		/// at a time. Posting "static" ends any page-turn state left by the animation.
		/// </summary>
		public void SetCurrentPage(SnapsAlbumPageLayoutBase leftPage, SnapsAlbumPageLayoutBase rightPage)
		{
			PageLeftLayoutHolder.RemoveAllChildren();
			PageLeftLayoutHolder.AddChild(leftPage);
			PageRightLayoutHolder.RemoveAllChildren();
			PageRightLayoutHolder.AddChild(rightPage);
			_pages.PostStateMachineEvent("static");
		}

		public void ClearCurrentPage()
		{
			PageLeftLayoutHolder.RemoveAllChildren();
			PageRightLayoutHolder.RemoveAllChildren();
		}

		public void SetNextPage(SnapsAlbumPageLayoutBase leftPage, SnapsAlbumPageLayoutBase rightPage)
		{
			PageLeftNextLayoutHolder.RemoveAllChildren();
			PageLeftNextLayoutHolder.AddChild(leftPage);
			PageRightNextLayoutHolder.RemoveAllChildren();
			PageRightNextLayoutHolder.AddChild(rightPage);
		}

		public void ClearNextPage()
		{
			PageLeftNextLayoutHolder.RemoveAllChildren();
			PageRightNextLayoutHolder.RemoveAllChildren();
		}

		public void SetPreviousPage(SnapsAlbumPageLayoutBase leftPage, SnapsAlbumPageLayoutBase rightPage)
		{
			PageLeftPreviousLayoutHolder.RemoveAllChildren();
			PageLeftPreviousLayoutHolder.AddChild(leftPage);
			PageRightPreviousLayoutHolder.RemoveAllChildren();
			PageRightPreviousLayoutHolder.AddChild(rightPage);
		}

		public void ClearPreviousPage()
		{
			PageLeftPreviousLayoutHolder.RemoveAllChildren();
			PageRightPreviousLayoutHolder.RemoveAllChildren();
		}

		/// <summary>
		/// The plain close reports success with a null second argument.
		/// </summary>
		public override void Close()
		{
			Close(new SnapsPopUpScreenResult(SnapsCompletedStatus.Succeeded, null));
		}

		/// <summary>
		/// Plays the closing sequence. It awaits "outro_enlarge", then runs a movement toward the
		/// target together with the "outro_shrink" enter action, and finally awaits "glow". The
		/// temporary target node is disposed when the method ends, including on cancellation.
		/// </summary>
		public async Task CloseToDestinationAsync(Vector2D destinationCenter, CancellationToken token)
		{
			using (var destinationNode = new AbstractNode(Game))
			{
				// The world position of the album's centre, found by converting half the width and
				// half the height of its bounding rect from local to world space.
				var bookCoinAdjustVector = _album_states.CalculateLocalToWorld(
					new Vector2D(_album_states.BoundingRect.Width * 0.5f,
						_album_states.BoundingRect.Height * 0.5f));
				// The target is the album's world position shifted by destinationCenter minus the
				// album centre, so the album's centre, rather than its origin, ends up at
				// destinationCenter. For example, with the position at (0,0) and the centre at
				// (50,40), a destination of (300,200) places the target at (250,160).
				destinationNode.TransformModel.WorldTransform.Position =
					_album_states.TransformModel.WorldTransform.Position +
					destinationCenter - bookCoinAdjustVector;
				
				// The movement lasts as long as the "outro_shrink" state, so it ends together with
				// the shrink animation it runs beside.
				var moveToObjectV3 = 
					new MoveToObjectV3(_album_states, destinationNode)
					{
						InterpolateFunction = Vector2D.LinearInterpolation,
						DurationInMilliseconds = _album_states.FindStateDuration("outro_shrink")
					};
				
				var movementAction = moveToObjectV3;
				// The shrink is run through the state's own enter action rather than by posting
				// "outro_shrink", so the parallel group can wait for it and the movement together.
				var shrinkAction = _album_states.StateMachine.
					FindStateById("outro_shrink").EnterAction;

				var outroAction = new ParallelInterval(movementAction, shrinkAction);

				var taskCompletionSource = new TaskCompletionSource();
				// Runs the action on the game's frame pulse, so the outro advances once per frame
				// instead of blocking the method.
				var actionActivator = new ActionActivator(Game.FramePulse, null);

				await _album_states.PostStateMachineEventAsync("outro_enlarge", token).
					WithCancellation(token);
				// On cancellation the task is cancelled and the outro is ended. TrySet is used
				// because Done and cancellation can both fire, and only the first one takes
				// effect. Disposing the registration after the await stops later cancellation from
				// ending the outro.
				using (token.Register(() =>
				{
					taskCompletionSource.TrySetCanceled();
					outroAction.End();
				}))
				{
					// The Done handler is attached before Start, so an outro that finishes
					// immediately still completes the task.
					outroAction.Done += ()=> taskCompletionSource.TrySetResult();
					actionActivator.Action = outroAction;
					actionActivator.Start();
					await taskCompletionSource.Task;
				}
				await _album_states.PostStateMachineEventAsync("glow", token).
					WithCancellation(token);
			}
		}

		/// <summary>
		/// Dots are added in order, and HighlightDot relies on that order: a dot's position among
		/// the placeholder's children is its index.
		/// </summary>
		public void AddDot(SnapsAlbumDotUiControl dot)
		{
			_dotsPlaceholder.AddLayoutElementAsChild(dot);
		}

		/// <summary>
		/// Turns on only the dot at the given position and turns every other dot off. An index
		/// outside the range therefore turns off all dots. Cast throws if the placeholder holds a
		/// child that is not a dot.
		/// </summary>
		public void HighlightDot(int index)
		{
			_dotsPlaceholder.Children.Cast<SnapsAlbumDotUiControl>()
				.ForEach((dot, i) =>
				{
					if (i == index)
						dot.DotStates_On();
					else
						dot.DotStates_Off();
				});
		}

		/// <summary>
		/// Shows days only when TotalDays is strictly greater than 2. For example, 3 days and 5
		/// hours shows "3 days", while exactly 2 days falls through and shows "48", "00", "00". In
		/// the hours branch, 1 day 3:04:05 gives TotalHours 27.07, shown as "27", "04", "05". Hours
		/// can go past 24 and are truncated, not rounded.
		/// </summary>
		public void UpdateFeatureClosingTimer(TimeSpan timeSpan)
		{
			if (timeSpan.TotalDays > 2)
			{
				Timer_ShowDays();
				_days.TextLineRenderer.Text = $"{(int)timeSpan.TotalDays} days";
			}
			else
			{
				Timer_ShowHours();
				_hours.TextLineRenderer.Text = $"{(int)timeSpan.TotalHours:00}";
				_minutes.TextLineRenderer.Text = $"{timeSpan.Minutes:00}";
				_seconds.TextLineRenderer.Text = $"{timeSpan.Seconds:00}";
			}
		}

		public void HideFeatureClosingTimer()
		{
			Timer_Hide();
		}

		/// <summary>
		/// Dots are removed with disposal, while the six page holders are only emptied, before the
		/// base class disposes the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_dotsPlaceholder.RemoveAllChildren(ComponentRemoveMode.Dispose);
				ClearNextPage();
				ClearCurrentPage();
				ClearPreviousPage();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Names of the state-machine events used by this scene. The methods in this class post the
		/// same strings as literals rather than through these constants.
		/// </summary>
		public static class States
		{
			public const string Empty = "empty";
			public const string Intro = "intro";
			public const string Outro = "outro";
			public const string Up = "up";
			public const string Static = "static";
			public const string OutroEnlarge = "outro_enlarge";
			public const string OutroShrink = "outro_shrink";
			public const string Glow = "glow";

			public const string NextPage = "next_page";
			public const string PreviousPage = "previous_page";

			public const string Disabled = "disabled";
			public const string Hide = "hide";
			public const string ShowHours = "showHours";
			public const string ShowDays = "showDays";
		}

		/// <summary>
		/// Invokes the close handlers registered through CloseButtonClicked and returns true in
		/// every case, whether or not any handler is attached.
		/// </summary>
		public override bool OnNavigateBack()
		{
			NavigatedBack?.Invoke();
			return true;
		}

		/// <summary>
		/// Each of the wrappers below sends one fixed event through the node's StateMachine and
		/// returns without waiting for any animation.
		/// </summary>
		public void BgStates_Empty()
		{
			_bg_states.StateMachine.SendEvent("empty");
		}

		public void BgStates_Intro()
		{
			_bg_states.StateMachine.SendEvent("intro");
		}

		public void BgStates_Outro()
		{
			_bg_states.StateMachine.SendEvent("outro");
		}

		public void ButtonStates_Empty()
		{
			_button_states.StateMachine.SendEvent("empty");
		}

		public void ButtonStates_Intro()
		{
			_button_states.StateMachine.SendEvent("intro");
		}

		public void ButtonStates_Outro()
		{
			_button_states.StateMachine.SendEvent("outro");
		}

		public void CloseButton_Up()
		{
			_closeButton.StateMachine.SendEvent("up");
		}

		public void InfoButton_Up()
		{
			_infoButton.StateMachine.SendEvent("up");
		}

		public void AlbumStates_Empty()
		{
			_album_states.StateMachine.SendEvent("empty");
		}

		public void AlbumStates_Intro()
		{
			_album_states.StateMachine.SendEvent("intro");
		}

		public void AlbumStates_Static()
		{
			_album_states.StateMachine.SendEvent("static");
		}

		public void AlbumStates_OutroEnlarge()
		{
			_album_states.StateMachine.SendEvent("outro_enlarge");
		}

		public void AlbumStates_OutroShrink()
		{
			_album_states.StateMachine.SendEvent("outro_shrink");
		}

		public void AlbumStates_Glow()
		{
			_album_states.StateMachine.SendEvent("glow");
		}

		public void Pages_Static()
		{
			_pages.StateMachine.SendEvent("static");
		}

		public void Pages_NextPage()
		{
			_pages.StateMachine.SendEvent("next_page");
		}

		public void Pages_PreviousPage()
		{
			_pages.StateMachine.SendEvent("previous_page");
		}

		public void Pages_Intro()
		{
			_pages.StateMachine.SendEvent("intro");
		}

		public void LeftButton_Up()
		{
			_leftButton.StateMachine.SendEvent("up");
		}

		public void LeftButton_Disabled()
		{
			_leftButton.StateMachine.SendEvent("disabled");
		}

		public void RightButton_Up()
		{
			_rightButton.StateMachine.SendEvent("up");
		}

		public void RightButton_Disabled()
		{
			_rightButton.StateMachine.SendEvent("disabled");
		}

		public void Timer_Hide()
		{
			_timer.StateMachine.SendEvent("hide");
		}

		public void Timer_ShowHours()
		{
			_timer.StateMachine.SendEvent("showHours");
		}

		public void Timer_ShowDays()
		{
			_timer.StateMachine.SendEvent("showDays");
		}

		/// <summary>
		/// The lookups are made in order because each one searches inside a node found earlier: the
		/// page nodes are found under "pages", which is found under "album_states". All six page
		/// holders share the id "LayoutHolder", so each one must be looked up from its own page
		/// node. The base initialization is called last.
		/// </summary>
		protected override void InitializeComponents()
		{
			_bg_states = _sceneObject.FindById<ControlNode>("bg_states");
			_button_states = _sceneObject.FindById<ControlNode>("button_states");
			_album_states = _sceneObject.FindById<ControlNode>("album_states");
			_timer = _sceneObject.FindById<ControlNode>("timer");

			_backgroundHolder = _bg_states.FindById<RenderStatesNode>("BackgroundHolder");
			_rewardAreaHolder = _button_states.FindById<ContainerNode>("rewardAreaHolder");
			_set_RewardTxt = _button_states.FindById<BitmapTextNode>("set_RewardTxt");
			_set_Reward = _button_states.FindById<LinearLayoutGroupNode>("set_Reward");
			_grand_Reward = _button_states.FindById<LinearLayoutGroupNode>("grand_Reward");
			_grand_RewardTxt = _button_states.FindById<BitmapTextNode>("grand_RewardTxt");
			_logoHolder = _button_states.FindById<RenderStatesNode>("logoHolder");
			_closeButton = _button_states.FindById<ButtonNode>("closeButton");
			_infoButton = _button_states.FindById<ButtonNode>("infoButton");
			_albumHolder = _album_states.FindById<ContainerNode>("albumHolder");

			_pages = _album_states.FindById<ControlNode>("pages");
			_leftButton = _album_states.FindById<ButtonNode>("leftButton");
			_rightButton = _album_states.FindById<ButtonNode>("rightButton");
			_dotsPlaceholder = _album_states.FindById<LinearLayoutGroupNode>("dotsPlaceholder");

			_hours = _timer.FindById<BitmapTextNode>("hours");
			_minutes = _timer.FindById<BitmapTextNode>("minutes");
			_seconds = _timer.FindById<BitmapTextNode>("seconds");
			_days = _timer.FindById<BitmapTextNode>("days");

			_pageRight = _pages.FindById<RenderStatesNode>("pageRight");
			_pageLeft = _pages.FindById<RenderStatesNode>("pageLeft");
			_pageRightNext = _pages.FindById<ContainerNode>("pageRightNext");
			_pageLeftNext = _pages.FindById<ContainerNode>("pageLeftNext");
			_pageLeftPrevious = _pages.FindById<ContainerNode>("pageLeftPrevious");
			_pageRightPrevious = _pages.FindById<ContainerNode>("pageRightPrevious");

			_pageRightLayoutHolder = _pageRight.FindById<ContainerNode>("LayoutHolder");
			_pageLeftLayoutHolder = _pageLeft.FindById<ContainerNode>("LayoutHolder");
			_pageRightNextLayoutHolder = _pageRightNext.FindById<ContainerNode>("LayoutHolder");
			_pageLeftNextLayoutHolder = _pageLeftNext.FindById<ContainerNode>("LayoutHolder");
			_pageLeftPreviousLayoutHolder = _pageLeftPrevious.FindById<ContainerNode>("LayoutHolder");
			_pageRightPreviousLayoutHolder = _pageRightPrevious.FindById<ContainerNode>("LayoutHolder");

			base.InitializeComponents();
		}
	}
}
