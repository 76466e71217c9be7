using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Infrastructure.Enums;

namespace MinigameEngine.Infrastructure.Messaging
{
    /// <summary>
    /// A user's pick (or the picks a restore replays): the selected button indexes and the value sent to the server.
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
        /// <summary>
        /// One pick. A negative value means there is no value for the server.
        /// </summary>
        public SelectionEventArgs(int index, int valueToServer = -1)
            : this(new[] { index }, valueToServer)
        {
        }

        /// <summary>
        /// Several picks; the last one is the current <see cref="Index"/>.
        /// </summary>
        public SelectionEventArgs(IEnumerable<int> selectedIndexes, int valueToServer = -1)
        {
            AllSelectedIndex = selectedIndexes?.ToList() ?? new List<int>();
            Index = AllSelectedIndex.Count > 0 ? AllSelectedIndex[AllSelectedIndex.Count - 1] : -1;
            ValueToServer = valueToServer;
        }

        public int Index { get; }

        public List<int> AllSelectedIndex { get; }

        public int ValueToServer { get; }

        public SendType SendType { get; set; }

        /// <summary>
        /// Indexes the player touched that the server replaced by another pick; they are shown as touched.
        /// </summary>
        public List<int> RestoredIndex { get; } = new List<int>();

        /// <summary>
        /// Clears the buttons' selection and makes them touchable again.
        /// </summary>
        public bool RestoreDefaults { get; set; }
    }
}
