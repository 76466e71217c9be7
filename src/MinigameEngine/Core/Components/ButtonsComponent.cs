/*
 * Turns a fixed list of scene buttons into one pickable set that counts touches against a pick
 * limit and tracks which buttons are selected. The constructor hooks a click delegate onto each
 * button and builds a SelectionInfo from the buttons' unique ids and list positions. A touch runs
 * OnButtonTouch, which locks that button, may lock the whole set, and raises OnTouch.
 * ProceedMessage takes round messages that can reset the pick limit and replay selections, then
 * writes the selection state back into the message under keys prefixed with the component name.
 * Enable only toggles the buttons that SelectionInfo lists as not selected.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;

using Monosyne.Components;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3.Widgets;

using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;

using AbstractButton = Monosyne.Scene.V2.Widgets.AbstractButton;

using ReelsEngine.V2ToV3Migration;
using MinigameEngine.Infrastructure.Executor.Extensions;

#endregion

namespace MinigameEngine.Core.Components
{
    public class ButtonsComponent : EventBaseEntity, IButtonsComponent
    {
        #region Constants

        private const string ComponentTemplate = "{0}.{1}";

        #endregion

        #region Fields

        private readonly List<GameComponent> _buttons;

        private readonly GameComponent _scene;

        /// <summary>
        /// Pick limit for the round. It stays 0 until a round message raises it, so before that the
        /// first touch locks the set.
        /// </summary>
        private int _picks;

        private bool _enable;

        private readonly SelectionInfo _info;

        /// <summary>
        /// Touches counted since the last pick reset. In Count mode a value from the server can
        /// overwrite it.
        /// </summary>
        private int _touchCount;

        private readonly List<Action> _clickHandlers = new List<Action>();

        #endregion

        #region Constructors

        public ButtonsComponent(List<GameComponent> buttons, ComponentConfiguration configuration, GameComponent rootScene)
        {
            _scene = rootScene;
            _buttons = buttons;
            SendValue = configuration.SendValue;
            Name = configuration.Name;

            foreach (var btn in _buttons)
            {
                // A new delegate is built for each button and kept so Dispose can unsubscribe it.
                var handler = BtnOnClicked(btn);
                _clickHandlers.Add(handler);
                GameComponentExtensions.SubscribeOnClicked(btn, handler);
            }

            var allId = new List<string>();
            var allIndex = new List<int>();
            foreach (var btnType in buttons)
            {
                var id = btnType.GetUniqueId(_scene);
                allId.Add(id);

                // IndexOf returns the first match, so a button listed twice is recorded under the
                // same index both times.
                allIndex.Add(_buttons.IndexOf(btnType));
            }

            _info = new SelectionInfo(allIndex, allId);

            // This runs EnableButtons, which reads _info, so it must stay after _info is built.
            Enable = false;
        }

        private Action BtnOnClicked(GameComponent btn)
        {
            return () => OnButtonTouch(btn);
        }

        #endregion

        #region Implementation of IRoundComponent

        public string Name
        {
            get;
            private set;
        }

        public GameComponent Source
        {
            get
            {
                return _scene;
            }
        }

        public SendType SendValue { get; private set; }

        public bool Enable
        {
            get
            {
                return _enable;
            }

            set
            {
                _enable = value;
                EnableButtons(_enable);
            }
        }

        public void ProceedMessage(IMessageCore msg)
        {
            var message = msg as IRoundMessage;
            if (message == null)
            {
                return;
            }

            // The count resets only when the limit grows or the message forces it. With _picks at
            // 3 and a message carrying Picks 3 without the manual flag, earlier touches still
            // count.
            if (message.Picks > _picks || message.SetPicksManually)
            {
                _picks = message.Picks;
                _touchCount = 0;
            }

            var selection = message.SelectionArgs;

            ApplyGameSelection(selection);

            // With Name "Chests" this key becomes "Chests.allId"; with an empty Name the bare keys
            // are used.
            message.SetValue(GetComponentKey(Constants.AllIdKey), _info.AllId);
            message.SetValue(GetComponentKey(Constants.AllIndexKey), _info.AllIndex);
            message.SetValue(GetComponentKey(Constants.CurrentSelectedIdKey), _info.CurrentSelectedId);
            message.SetValue(GetComponentKey(Constants.CurrentSelectedIndexKey), _info.CurrentSelectedIndex);
            message.SetValue(GetComponentKey(Constants.AllSelectedIdKey), _info.AllSelectedId);
            message.SetValue(GetComponentKey(Constants.AllSelectedIndexKey), _info.AllSelectedIndex);
            message.SetValue(GetComponentKey(Constants.NotSelectedIdKey), _info.NotSelectedId);
            message.SetValue(GetComponentKey(Constants.NotSelectedIdexKey), _info.NotSelectedIndex);
            message.SetValue(GetComponentKey(Constants.SelectionInfo), _info);

            // The selection state is written into the message before RestoreDefaults runs, and
            // only a selection that asks for defaults re-enables the set.
            if (selection != null)
            {
                _info.RestoreDefaults(selection.RestoreDefaults);
                if (selection.RestoreDefaults)
                {
                    Enable = true;
                }
            }
        }

        public SelectionInfo GetSelectionInfo()
        {
            return _info;
        }

        private void ApplyGameSelection(SelectionEventArgs selection)
        {
            if (selection == null)
            {
                return;
            }

            // In Count mode a non-negative ValueToServer replaces the touch count, so the next
            // touch continues from the server's number. Negative values leave it unchanged.
            if (SendValue == SendType.Count)
            {
                if (selection.ValueToServer >= 0)
                {
                    _touchCount = selection.ValueToServer;
                }
            }

            // Indexes at or past the button count are skipped. Each remaining index is marked
            // selected with its button's current unique id.
            foreach (var index in selection.AllSelectedIndex)
            {
                if (index >= _buttons.Count)
                {
                    continue;
                }

                var id = _buttons[index].GetUniqueId(_scene);
                _info.Select(index, id);
            }

            RestoreTochedButtons(selection.RestoredIndex);
        }

        /// <summary>
        /// Makes the listed buttons touchable again. A null list does nothing, and indexes at or
        /// beyond the button count are skipped.
        /// </summary>
        private void RestoreTochedButtons(IEnumerable<int> restoredIndex)
        {
            if (restoredIndex == null)
            {
                return;
            }

            foreach (var index in restoredIndex)
            {
                if (index >= _buttons.Count)
                {
                    continue;
                }

                GameComponentExtensions.SetButtonsTouchability(_buttons[index], true);
            }
        }
        #endregion

        #region Implementation of IComponent

        public void Start()
        {
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            // Handlers were added in button order, so handler i belongs to button i. The loop
            // stops at the shorter of the two lists.
            for (int i = 0; i < _buttons.Count && i < _clickHandlers.Count; i++)
            {
                GameComponentExtensions.UnsubscribeOnClicked(_buttons[i], _clickHandlers[i]);
            }

            _clickHandlers.Clear();
            // _buttons is the list passed to the constructor, so this also empties the caller's
            // list.
            _buttons.Clear();
        }
        #endregion

        #region Event handlers

        private void OnButtonTouch(GameComponent btn)
        {
            // Example: with _picks at 3, the third touch gives 3 - 3 = 0 and locks all unselected
            // buttons.
            _touchCount++;
            if ((_picks - _touchCount) <= 0)
            {
                Enable = false;
            }

            GameComponentExtensions.SetButtonsTouchability(btn, false);
            var index = _buttons.IndexOf(btn);
            var id = btn.GetUniqueId(_scene);

            // When the button's id is missing from the stored ids, every id is recomputed from the
            // scene and handed to UpdateAll.
            if (!_info.AllId.Contains(id))
            {
                var allIds = _buttons.Select(x => x.GetUniqueId(_scene)).ToList();
                _info.UpdateAll(allIds);
            }

            // An already selected button raises no event, even though the count has already been
            // increased and the button locked above.
            if (_info.AllSelectedIndex.Contains(index) && _info.AllSelectedId.Contains(id))
            {
                return;
            }

            // Count mode sends the touch ordinal, so the third touch sends 3. Any other mode sends
            // the button's position in the list.
            int value = SendValue == SendType.Count ? _touchCount : index;

            RaiseEvent(OnTouch, new SelectionEventArgs(index, value) { SendType = SendValue });
        }

        #endregion

        #region Utility methods

        private void EnableButtons(bool enable)
        {
            for (int i = 0; i < _buttons.Count; i++)
            {
                var btn = _buttons[i];
                // Buttons that are already selected keep their current touchability; only
                // unselected ones follow the flag.
                if (_info.NotSelectedIndex.Contains(i))
                {
                    GameComponentExtensions.SetButtonsTouchability(btn, enable);
                }
            }
        }

        private string GetComponentKey(string key)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return string.Format(ComponentTemplate, Name, key);
            }

            return key;
        }
        #endregion

        #region Implementation of IEntityContainer<SelectionEventArgs>

        public event EventHandler<SelectionEventArgs> OnTouch;

        #endregion
    }
}
