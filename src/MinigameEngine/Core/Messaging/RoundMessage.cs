/*
 * A round message that keeps most of its data in a string-keyed property bag. The typed properties
 * read and write fixed keys in Properties, and the indexer, GetPropertyValue and SetValue reach
 * the same bag, so components can add their own keys next to the built-in ones. The constructor
 * stores TotalWin, SelectedValue, OtherValues, AllValues, Picks and IsShare. States, SelectionArgs
 * and the selection key start absent and read as null. InitFromRoundMessage copies the bag, the
 * DynamicActions map and the restore flag from another message.
 */
#region Usings

using System.Collections.Generic;

using Monosyne.Actions;

using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Messaging;

#endregion

namespace MinigameEngine.Core.Messaging
{
    public class RoundMessage : BaseMessage, IRoundMessage
    {
        #region Fields

        /// <summary>
        /// Empty returns this one shared instance, so values set on it are seen by every caller of
        /// Empty.
        /// </summary>
        private static readonly RoundMessage EmptyMessage = new RoundMessage(MessageResult.Any);

        /// <summary>
        /// Value-typed entries must be stored with their exact boxed type. Writing an int under
        /// "TotalWin" through the indexer makes the TotalWin getter throw InvalidCastException.
        /// </summary>
        protected Dictionary<string, object> Properties = new Dictionary<string, object>();

        public Dictionary<string, AbstractAction> DynamicActions { get; private set; }

        #endregion

        #region Constructors

        public RoundMessage(MessageResult result = MessageResult.Any)
        {
            DynamicActions = new Dictionary<string, AbstractAction>();
            TotalWin = 0;
            SelectedValue = 0;
            OtherValues = new List<object>();
            AllValues = new List<object>();
            Picks = 1;
            IsShare = true;
            IsRestore = false;
            Result = result;
            SetPicksManually = false;
            IsRemoveFromDelayRounds = false;
        }

        public void InitFromRoundMessage(RoundMessage message)
        {
            // Copies into new dictionaries, so later adds or removals on either message don't
            // affect the other. The stored values themselves are shared.
            Properties = new Dictionary<string, object>(message.Properties);
            DynamicActions = new Dictionary<string, AbstractAction>(message.DynamicActions);
            // IsRestore is the only flag copied. Result, Name, Force, SetPicksManually and
            // IsRemoveFromDelayRounds keep this message's values.
            IsRestore = message.IsRestore;
        }

        #endregion

        #region Properties

        public static RoundMessage Empty
        {
            get
            {
                return EmptyMessage;
            }
        }

        #endregion

        #region Implementation of ISetupMessage

        public long TotalWin
        {
            get
            {
                // Unboxing a missing entry to long throws NullReferenceException, so this relies
                // on the key seeded by the constructor.
                return (long)GetPropertyValue("TotalWin");
            }

            set
            {
                SetValue("TotalWin", value);
            }
        }

        public long SelectedValue
        {
            get
            {
                return (long)GetPropertyValue("SelectedValue");
            }

            set
            {
                SetValue("SelectedValue", value);
            }
        }

        public IEnumerable<object> OtherValues
        {
            get
            {
                return (IEnumerable<object>)GetPropertyValue("OtherValues");
            }

            set
            {
                SetValue("OtherValues", value);
            }
        }

        public IEnumerable<object> AllValues
        {
            get
            {
                return (IEnumerable<object>)GetPropertyValue("AllValues");
            }

            set
            {
                SetValue("AllValues", value);
            }
        }

        public int Picks
        {
            get
            {
                return (int)GetPropertyValue("Picks");
            }

            set
            {
                SetValue("Picks", value);
            }
        }

        /// <summary>
        /// Held in a field, not in Properties, so InitFromRoundMessage does not copy it.
        /// ButtonsComponent uses it to force a pick reset.
        /// </summary>
        public bool SetPicksManually
        {
            get;
            set;
        }

        public bool IsShare
        {
            get
            {
                return (bool)GetPropertyValue("IsShare");
            }

            set
            {
                SetValue("IsShare", value);
            }
        }

        public SelectionEventArgs SelectionArgs
        {
            get
            {
                // Not seeded by the constructor, so this is null until a selection is set.
                return (SelectionEventArgs)GetPropertyValue("SelectionArgs");
            }

            set
            {
                SetValue("SelectionArgs", value);
            }
        }

        public object this[string key]
        {
            get { return GetPropertyValue(key); }
            set { SetValue(key, value); }
        }

        public object GetPropertyValue(string key)
        {
            if (!Properties.ContainsKey(key))
            {
                return null;
            }

            return Properties[key];
        }

        /// <summary>
        /// Adds or overwrites the key and returns this message so calls can be chained.
        /// </summary>
        public IRoundMessage SetValue(string key, object value)
        {
            if (Properties.ContainsKey(key))
            {
                Properties[key] = value;
                return this;
            }

            Properties.Add(key, value);
            return this;
        }

        #endregion

        #region Implementation of IChoiceMessage

        /// <summary>
        /// Writes under "currentSelectedIndex", the same key ButtonsComponent publishes when its
        /// Name is empty, so either can overwrite the other.
        /// </summary>
        public void ApplySelection(int index)
        {
            SetValue("currentSelectedIndex", index);
        }

        public object GetSelection()
        {
            return GetPropertyValue("currentSelectedIndex");
        }

        #endregion

        #region Implementation of IStatesMessage

        public IEnumerable<string> States
        {
            get
            {
                // Never seeded, so States reads null until assigned.
                return (IEnumerable<string>)GetPropertyValue("States");
            }

            set
            {
                SetValue("States", value);
            }
        }

        #endregion

        #region Implementation of ITransition

        /// <summary>
        /// Определяет удалит ли данный раунд из отложенных
        /// </summary>
        public bool IsRemoveFromDelayRounds { get; set; }

        #endregion
    }
}
