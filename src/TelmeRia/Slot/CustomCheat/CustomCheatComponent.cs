/*
 * Builds a developer panel for editing the reel layout that the game session sends as its cheat
 * value. A long touch on the cheat area calls CheatAreaOnLongTouch. The first touch builds the
 * whole panel through Create, and every touch toggles the panel between shown and hidden. The
 * panel has two grids: the current config grid shows the active layout, and the all icons grid is
 * used to pick a replacement icon. A bottom panel lists every saved layout. CustomCheatConfig
 * holds the layouts. When the panel closes, the active layout is written to the session as a
 * string, and all layouts are saved to storage under one key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using ContentSystem;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Events.Filters;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Monosyne.Zip;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Screen;
using Slots.Common.SlotUi.Footer.Cheats;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatComponent : SlotComponent, IRunnerComponent
    {
        private const string CUSTOM_CHEAT_INFO = "CustomCheat";
        private readonly IGraphicsSlotParams _graphicsSlotParams;

        private ZipArchive _assetsZipFile;
        private CheatPanelUiControl _cheatScene;
        private bool _isActive;

        private CustomCheatGrid _allIconsGrid;
        private CustomCheatGrid _currentConfigGrid;
        private CheatIconInfo _changeCheatIconInfo;
        private CustomCheatEventFilter _eventFilter;
        private CustomCheatBottomPanel _bottomPanel;

        private int _columnsCount;
        private int _rowsCount;

        private ContentNode _contentNode;

        private CustomCheatConfig _cheatConfigs;
        /// <summary>
        /// This reads the live spin result. Outer list entries are rows, since Create takes the row
        /// count from its Count, and each inner list is one row's icons.
        /// </summary>
        private List<List<int>> ViewReels => SpinResult.viewReels;
        private readonly List<CheatConfigDto> _unSupportedConfigDtos = new();

        public CustomCheatComponent(IGraphicsSlotParams graphicsSlotParams)
        {
            _graphicsSlotParams = graphicsSlotParams;
        }

        public override void Subscribe()
        {
            MachineEnvironment.CheatArea.LongTouch += CheatAreaOnLongTouch;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Only refreshes the bottom panel once Create has built it. Before the first long
            // touch nothing happens.
            _bottomPanel?.ViewReelsUpdate(ViewReelsCopy);
        }

        /// <summary>
        /// Deep copies the live reels, inner lists included. A layout built from it can then be
        /// edited without changing the spin result. For example, {{1,2},{3,4}} becomes two new
        /// lists that hold the same numbers.
        /// </summary>
        private List<List<int>> ViewReelsCopy
        {
            get
            {
                var viewReelsCopy = ViewReels;
                var listCopy = new List<List<int>>(viewReelsCopy.Count);
                listCopy.AddRange(viewReelsCopy.Select(reelIcons => new List<int>(reelIcons)));
                return listCopy;
            }
        }

         private void Create()
        {
            var size = RectangleF.ToRectangle(MachineEnvironment.Game.RenderContext.DeviceContext.ProjectionState.Description.Planes);
            var iconModel = MachineEnvironment.IconModel;

            _cheatScene = MachineEnvironment.UiFactory.CreateAndInitialize<CheatPanelUiControl>();
            _cheatScene.DrawOrder = int.MaxValue;
            _cheatScene.DrawOrder = int.MaxValue;
            MachineEnvironment.GameScene.AddChild(_cheatScene);
            MachineEnvironment.Tickable.AddChild(_cheatScene);
            _cheatScene.TransformModel.Position = new Vector2D(size.Width, size.Height);

            Utils.SetVisibility(_cheatScene.NoIcon, false);

            _cheatScene.AllIconsButton.Clicked += OnAllIconsButtonClicked;
            _cheatScene.CurrentCheatButton.Clicked += OnCurrentCheatButtonClicked;

            _cheatScene.CurrentCheatButton.Checked = true;

            // The column count is taken from the first row, so ViewReels must hold at least one
            // row before the panel is first created.
            _columnsCount = ViewReels[0].Count;
            _rowsCount = ViewReels.Count;

            // The row and column counts above must be set before the stored configs are read,
            // because IsValidConfigForCurrentSlot compares against them.
            _contentNode = MachineEnvironment.FeaturesContentProvider.Get("Dev/CustomCheat");

            _allIconsGrid = new CustomCheatAllIconsGrid(_contentNode, _cheatScene.IconsHolder, iconModel, _columnsCount, _rowsCount);
            _allIconsGrid.Create();
            _allIconsGrid.Clicked += OnAllIconsGridClicked;

            _currentConfigGrid = new CustomCheatGrid(_contentNode, _cheatScene.CheatHolder, iconModel, _columnsCount, _rowsCount);
            _currentConfigGrid.Create();
            _currentConfigGrid.Clicked += OnCurrentConfigGridClicked;

            _eventFilter = new CustomCheatEventFilter(_cheatScene);

            _cheatConfigs = new CustomCheatConfig();
            // Stored configs are split three ways. Configs that match this slot's size go into the
            // editor. Configs with reels of another shape are kept aside so they can be saved
            // again later. Configs with null reels are dropped.
            if (MachineEnvironment.Storage.Contains(CUSTOM_CHEAT_INFO))
            {
                foreach (var dto in MachineEnvironment.Storage.Get<List<CheatConfigDto>>(CUSTOM_CHEAT_INFO))
                {
                    if (IsValidConfigForCurrentSlot(dto))
                    {
                        _cheatConfigs.AddConfig(dto.ViewReels, dto.Type, dto.Name);
                    }
                    else if (dto.ViewReels != null)
                    {
                        _unSupportedConfigDtos.Add(dto);
                    }
                }
            }

            // When nothing valid was stored, the current spin's reels become the single layout.
            // This keeps ActiveViewReels from indexing into an empty list.
            if (_cheatConfigs.AllConfigs.Count == 0)
            {
                _cheatConfigs.AddConfig(ViewReelsCopy);
            }

            // создание начальной сетки иконок
            var reelLine = ReelsProbe.ToReelLine(_cheatConfigs.ActiveViewReels, _columnsCount);
            // One icon is created per cell, row by row. The converted reel line is read by column
            // first and then by row, so each CheatIconInfo gets the icon id, its column and its
            // row.
            for (var rowIndex = 0; rowIndex < _rowsCount; rowIndex++)
            {
                for (var reelIndex = 0; reelIndex < _columnsCount; reelIndex++)
                {
                    _currentConfigGrid.CreateIcon(new CheatIconInfo(reelLine[reelIndex][rowIndex], reelIndex, rowIndex));
                }
            }

            _bottomPanel = new CustomCheatBottomPanel(_cheatScene, () => MachineEnvironment.UiFactory.CreateAndInitialize<CheatItemUiControl>());
            _bottomPanel.Create(ViewReelsCopy, _cheatConfigs.AllConfigs);
            _bottomPanel.AddPanel += OnAddPanel;
            _bottomPanel.RemovePanel += OnRemovePanel;
            _bottomPanel.ChangedPanel += OnChangedPanel;
            // Pressing the bottom panel's spins control runs the same toggle as a long touch,
            // which closes the panel and applies the layout.
            _bottomPanel.Spins += CheatAreaOnLongTouch;

            // The panel starts hidden. The toggle at the end of CheatAreaOnLongTouch then shows it
            // on the same first long touch.
            Utils.SetVisibility(_cheatScene, false);
            if (_graphicsSlotParams.InitialSlotOrientation == GameOrientation.Portrait)
            {
                // In portrait mode only the width is scaled to 65 percent. The height stays at
                // full scale.
                _cheatScene.TransformModel.Scale = new Vector2D(0.65f, 1f);
            }
        }

        private void OnAllIconsButtonClicked()
        {
            // Switches the icon area to the all icons view and sets the two tab buttons so only
            // the all icons tab is checked.
            _cheatScene.IconsPlaceholder_AllIcons();
            _cheatScene.CurrentCheatButton.Checked = false;
            _cheatScene.AllIconsButton.Checked = true;
        }

        private void OnCurrentCheatButtonClicked()
        {
            _cheatScene.IconsPlaceholder_CurrentCheat();
            _cheatScene.AllIconsButton.Checked = false;
            _cheatScene.CurrentCheatButton.Checked = true;
        }
        
        /// <summary>
        /// Stores which cell was touched, then switches to the all icons view so a replacement can
        /// be picked. OnAllIconsGridClicked relies on this stored cell.
        /// </summary>
        private void OnCurrentConfigGridClicked(CheatIconInfo info)
        {
            _changeCheatIconInfo = info;
            OnAllIconsButtonClicked();
        }
        
        /// <summary>
        /// The picked icon's id is written into the cell stored by OnCurrentConfigGridClicked. If
        /// no cell was touched first, the struct's default values (0, 0, 0) are used. Then the
        /// grid, the active layout and the bottom panel are updated, and the view returns to the
        /// current cheat tab.
        /// </summary>
        private void OnAllIconsGridClicked(CheatIconInfo info)
        {
            var index = info.DrawIndex;
            _changeCheatIconInfo.DrawIndex = index;
            _currentConfigGrid.ChangeIcon(_changeCheatIconInfo);
            // ChangeValue is passed the row before the column. The write lands at
            // ActiveViewReels[row][column], which matches the row-major layout.
            _cheatConfigs.ChangeValue(index, _changeCheatIconInfo.Row, _changeCheatIconInfo.Column);
            
            _bottomPanel.CurrentCheatUpdate(_cheatConfigs.ActiveViewReels);
            
            OnCurrentCheatButtonClicked();
        }

        private void OnChangedPanel(int configIndex)
        {
            _cheatConfigs.SetActiveConfig(configIndex);
            _currentConfigGrid.UpdateAll(_cheatConfigs.ActiveViewReels);
            OnCurrentCheatButtonClicked();
        }
        
        /// <summary>
        /// RemoveConfig makes the last remaining layout the active one, so the grid then shows that
        /// layout.
        /// </summary>
        private void OnRemovePanel(int configIndex)
        {
            _cheatConfigs.RemoveConfig(configIndex);
            _currentConfigGrid.UpdateAll(_cheatConfigs.ActiveViewReels);
            OnCurrentCheatButtonClicked();
        }

        private void OnAddPanel()
        {
            // A new layout starts as a copy of the current spin, is made active as the last entry,
            // and is shown in the grid.
            _cheatConfigs.AddConfig(ViewReelsCopy);
            _cheatConfigs.SetActiveConfig(_cheatConfigs.AllConfigs.Count - 1);
            _currentConfigGrid.UpdateAll(_cheatConfigs.ActiveViewReels);
            OnCurrentCheatButtonClicked();
        }

        private void CheatAreaOnLongTouch()
        {
            if (_cheatScene == null)
            {
                Create();
            }
            
            // The toggle runs only when a panel scene exists after the lazy Create.
            if (_cheatScene == null)
            {
                return;
            }

            _isActive = !_isActive;
            // The game scene is made inactive while the panel is shown and active again when the
            // panel is hidden.
            MachineEnvironment.GameScene.Active = !_isActive;
            Utils.SetVisibility(_cheatScene, _isActive);
            
            MachineEnvironment.EventAggregator.SendMessageAsync(new TelmeRia.Slot.Events.ReelsEvents.CustomCheat { IsActive = _isActive });
            
            // The event filter is added to the panel scene when the panel opens and removed when
            // it closes.
            _eventFilter.Enable = _isActive;
            // Work on close happens in a fixed order. First the session cheat value is set from
            // the active layout, then every layout is saved.
            if (!_isActive)
            {
                UpdateCheatConfig();

                // Добавление других конфигов
                var configList = new List<CheatConfigDto>(_cheatConfigs.AllConfigs);
                if (_unSupportedConfigDtos.Count > 0)
                {
                    // The unsupported configs are appended to a copy of the live list, so they are
                    // saved on every close without entering the configs used by the panel.
                    configList.AddRange(_unSupportedConfigDtos);
                }
                MachineEnvironment.Storage.Put(CUSTOM_CHEAT_INFO, configList);
            }
        }

        /// <summary>
        /// Turns the active layout into text. Each inner list is wrapped in braces, each value is
        /// followed by a comma, and each list is followed by a semicolon. For example,
        /// {{1,2},{3,4}} becomes "{1,2,};{3,4,};".
        /// </summary>
        private void UpdateCheatConfig()
        {
            var viewReels = _cheatConfigs.ActiveViewReels;

            var sb = new StringBuilder();
            foreach (var reelIcons in viewReels)
            {
                sb.Append("{");
                foreach (var icon in reelIcons)
                {
                    sb.Append(icon);
                    sb.Append(",");
                }
                sb.Append("};");
            }

            MachineEnvironment.GameSession.CheatValue = sb.ToString();
        }

        /// <summary>
        /// A stored layout is accepted only if it has the custom cheat type, non-null reels, the
        /// same row count, and a first row with the same column count. Rows after the first are not
        /// checked.
        /// </summary>
        private bool IsValidConfigForCurrentSlot(CheatConfigDto dto)
        {
            return dto.Type == ApiRequest.Cheat.CustomCheat
                   && dto.ViewReels != null
                   && dto.ViewReels.Count == _rowsCount
                   && dto.ViewReels[0].Count == _columnsCount;
        }

        /// <summary>
        /// The bottom panel handlers are removed only if Create has run, because the bottom panel
        /// exists only after that.
        /// </summary>
        public override void Unsubscribe()
        {
            MachineEnvironment.CheatArea.LongTouch -= CheatAreaOnLongTouch;
            
            if (_bottomPanel != null)
            {
                _bottomPanel.AddPanel -= OnAddPanel;
                _bottomPanel.RemovePanel -= OnRemovePanel;
                _bottomPanel.ChangedPanel -= OnChangedPanel;
                _bottomPanel.Spins -= CheatAreaOnLongTouch;
            }
        }

        /// <summary>
        /// Each resource is released only if it was created, so disposing before the first long
        /// touch is harmless.
        /// </summary>
        public override void Dispose()
        {
            _allIconsGrid?.Dispose();
            _currentConfigGrid?.Dispose();
            _cheatScene?.Dispose();
            _contentNode?.Dispose();
            _assetsZipFile?.Release();
        }
    }
}
