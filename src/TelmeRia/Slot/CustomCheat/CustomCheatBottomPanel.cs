/*
 * Runs the strip of cheat configuration panels along the bottom of the cheat screen. Create finds
 * the Add, Remove and Spins buttons and fits the panel holder into the screen width the navigator
 * leaves free. It then fills a horizontal scroll area with one panel per config and checks the
 * first one. Each panel's text shows its reels as dot-joined numbers, one line per reel. Button
 * clicks and panel selections change the panels, then report out through the public Action fields.
 * _viewReels holds the reels copied into each newly added panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ContentSystem;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Resource;
using Monosyne.Resource.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.SlotUi.Footer.Cheats;
using Slots.Common.SlotUi.MachineViews.MiniGames.FreeSpins.Fs42;
using ReelsEngine.V2ToV3Migration;


namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatBottomPanel
    {
        /// <summary>
        /// Callbacks for the owner. RemovePanel and ChangedPanel receive the panel's index in the
        /// strip.
        /// </summary>
        public Action AddPanel;
        public Action Spins;
        public Action<int> RemovePanel;
        public Action<int> ChangedPanel;

        private readonly GameComponent _rootScene;
        private readonly List<CheatItemUiControl> _panels = new List<CheatItemUiControl>();
        private readonly Func<CheatItemUiControl> _cheatItemFunc;
        private readonly Game _game;

        private SceneResource _panelResorces;
        private ScrollAreaNode _scrollArea;
        private CheatItemUiControl _activePanel;
        private ButtonNode _removeBtn;
        private ButtonNode _addBtn;
        private ButtonNode _spinsBtn;

        private List<List<int>> _viewReels;

        public CustomCheatBottomPanel(GameComponent rootScene, Func<CheatItemUiControl> cheatItemFunc)
        {
            _rootScene = rootScene;
            _cheatItemFunc = cheatItemFunc;
            _game = rootScene.Game;
        }

        CheatItemUiControl ActivePanel
        {
            get => _activePanel;
            // The setter unchecks the old panel before checking the new one. It therefore needs
            // _activePanel to be non-null, which is why Create assigns the field directly.
            set
            {
                _activePanel.CheckBox.Checked = false;
                _activePanel = value;
                _activePanel.CheckBox.Checked = true;
            }
        }

        public void Create(List<List<int>> viewReels, List<CheatConfigDto> configs)
        {
            _addBtn = _rootScene.BfSearch<ButtonNode>("AddBtn");
            _removeBtn = _rootScene.BfSearch<ButtonNode>("RemoveBtn");
            _spinsBtn = _rootScene.BfSearch<ButtonNode>("SpinsBtn");
            _addBtn.Clicked += AddBtnOnClicked;
            _removeBtn.Clicked += OnRemoveBtnClicked;
            _spinsBtn.Clicked += SpinsBtnClicked;

            // The screen rectangle comes from the projection planes. The holder is set to the
            // screen width minus the navigator's width and placed so its right edge meets the
            // navigator's position.
            var screenRect = RectangleF.ToRectangle(_game.RenderContext.DeviceContext.ProjectionState.Description.Planes);
            var panelHolder = _rootScene.BfSearch<ContainerNode>("cheatsPanel");
            var navigator = _rootScene.BfSearch<AbstractNode>("navigationContorls");
            var navigatorCornerPoint = navigator.TransformModel.Position;
            panelHolder.BoundingRect = new Rectangle(new Size(screenRect.Width - navigator.BoundingRect.Width, panelHolder.BoundingRect.Height));
            panelHolder.TransformModel.Position = new Vector2D(navigatorCornerPoint.X - panelHolder.BoundingRect.Width, panelHolder.TransformModel.Position.Y);
            // The scroll area starts with an empty size. CreatePanel grows its ContentSize as
            // panels are added.
            _scrollArea = new ScrollAreaNode(_game, Size.Empty) { TouchableArea = panelHolder.BoundingRect };
            panelHolder.AddChild(_scrollArea);

            for (var i = 0; i < configs.Count; i++)
            {
                var cheatConfigDto = configs[i].ViewReels;
                CreatePanel(cheatConfigDto);
            }

            // Requires at least one config, otherwise _panels is empty here.
            _activePanel = _panels[0];
            _activePanel.Checked = true;

            if (_panels.Count <= 1)
            {
                SetActiveRemoveButton(false);
            }
            ViewReelsUpdate(viewReels);
        }

        public void ViewReelsUpdate(List<List<int>> viewReels)
        {
            _viewReels = viewReels;
        }

        public void CurrentCheatUpdate(List<List<int>> currentConfig)
        {
            SetInfo(ActivePanel.CheckBox, currentConfig);
        }

        /// <summary>
        /// Each new panel sits directly to the right of the last one. ContentSize width then
        /// reaches the new panel's right edge, and its height is half a panel's height.
        /// </summary>
        private CheatItemUiControl CreatePanel(List<List<int>> currentConfig)
        {
            var currentPanel = _cheatItemFunc();
            currentPanel.CheckBox.TouchEvent += (a, b) => { OnConfigSelected(currentPanel); };
            SetInfo(currentPanel.CheckBox, currentConfig);

            if (_panels.Count > 0)
            {
                var lastPanelInfo = _panels.Last();
                currentPanel.TransformModel.Position = lastPanelInfo.TransformModel.Position + new Vector2D(lastPanelInfo.BoundingRect.Width, 0);
            }
            _scrollArea.AddContent(currentPanel);
            _scrollArea.ContentSize = new Size((int)(currentPanel.TransformModel.Position.X + currentPanel.BoundingRect.Width), (int)(currentPanel.BoundingRect.Height * 0.5));
            _panels.Add(currentPanel);
            return currentPanel;
        }

        /// <summary>
        /// Reels [[1,2],[3]] render as "1.2" and "3" on separate lines. An empty config gives empty
        /// text.
        /// </summary>
        private static void SetInfo(CheckBoxNode currentPanel, List<List<int>> currentConfig)
        {
            var countTxt = currentPanel.BfSearch<MultilineBitmapTextNode>("MixTxt");
            var builder = new StringBuilder();
            for (var i = 0; i < currentConfig.Count; i++)
            {
                for (var j = 0; j < currentConfig[i].Count; j++)
                {
                    builder.Append(currentConfig[i][j]);
                    if (j + 1 < currentConfig[i].Count)
                    {
                        builder.Append(".");
                    }
                }

                if (i + 1 < currentConfig.Count)
                {
                    builder.Append(Environment.NewLine);
                }
            }

            countTxt.TextRenderer.Text = builder.ToString();
        }

        /// <summary>
        /// AddPanel fires before the panel is built. The new panel copies the reels last passed to
        /// ViewReelsUpdate, becomes active, and is scrolled into view at the end of the strip.
        /// </summary>
        private void AddBtnOnClicked()
        {
            AddPanel?.Invoke();
            ActivePanel = CreatePanel(_viewReels);
            SetActiveRemoveButton(true);
            _scrollArea.ScrollTo(new Vector2D(_scrollArea.ContentSize.Width, 0));
        }

        private void SpinsBtnClicked()
        {
            Spins?.Invoke();
        }

        private void OnConfigSelected(CheatItemUiControl selectedCheckBox)
        {
            // Touching the already active panel only forces it checked again, and ChangedPanel is
            // not raised.
            if (selectedCheckBox.Equals(ActivePanel))
            {
                ActivePanel.CheckBox.Checked = true;
                return;
            }

            ActivePanel = selectedCheckBox;
            ChangedPanel?.Invoke(_panels.IndexOf(_activePanel));
        }

        /// <summary>
        /// The index is read before removal, so RemovePanel reports where the removed panel was.
        /// The remaining panels are packed again from x = 0 at panel-width steps, and the last one
        /// becomes active. The Remove button is disabled once a single panel is left.
        /// </summary>
        private void OnRemoveBtnClicked()
        {
            var lastIndexPanel = _panels.IndexOf(ActivePanel);
            var containerNode = ActivePanel;
            _panels.Remove(containerNode);
            _scrollArea.RemoveContent(containerNode);
            for (var i = 0; i < _panels.Count; i++)
            {
                _panels[i].TransformModel.Position = new Vector2D(_panels[i].BoundingRect.Width * i, 0);
            }

            ActivePanel = _panels.Last();

            _scrollArea.ContentSize = new Size((int)(ActivePanel.TransformModel.Position.X + ActivePanel.BoundingRect.Width), (int)(ActivePanel.BoundingRect.Height * 0.5));
            if (_panels.Count == 1)
            {
                SetActiveRemoveButton(false);
            }

            _scrollArea.ScrollTo(new Vector2D(_scrollArea.ContentSize.Width, 0));
            RemovePanel?.Invoke(lastIndexPanel);
        }

        private void SetActiveRemoveButton(bool enable)
        {
            // The visual state is posted to the button's state machine, and Disabled is set so
            // clicks are blocked as well.
            _removeBtn.PostStateMachineEvent(enable ? "up" : "dis");
            _removeBtn.Disabled = !enable;
        }
    }
}
