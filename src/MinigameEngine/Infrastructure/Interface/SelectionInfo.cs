using System.Collections.Generic;
using System.Linq;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>
    /// The buttons of a pick group by index and id, and which of them the player has selected.
    /// </summary>
    public class SelectionInfo
    {
        public SelectionInfo(List<int> allIndex, List<string> allId)
        {
            AllIndex = allIndex;
            AllId = allId;
            AllSelectedIndex = new List<int>();
            AllSelectedId = new List<string>();
            CurrentSelectedIndex = -1;
        }

        public List<int> AllIndex { get; }

        public List<string> AllId { get; private set; }

        public List<int> AllSelectedIndex { get; }

        public List<string> AllSelectedId { get; }

        /// <summary>
        /// The last selected button, or -1 and null before any selection.
        /// </summary>
        public int CurrentSelectedIndex { get; private set; }

        public string CurrentSelectedId { get; private set; }

        public List<int> NotSelectedIndex => AllIndex.Except(AllSelectedIndex).ToList();

        public List<string> NotSelectedId => AllId.Except(AllSelectedId).ToList();

        /// <summary>
        /// Records a selection; a button selected again stays listed once and becomes the current one.
        /// </summary>
        public void Select(int index, string id)
        {
            if (!AllSelectedIndex.Contains(index))
            {
                AllSelectedIndex.Add(index);
            }

            if (!AllSelectedId.Contains(id))
            {
                AllSelectedId.Add(id);
            }

            CurrentSelectedIndex = index;
            CurrentSelectedId = id;
        }

        /// <summary>
        /// With true every selection is forgotten; false keeps them.
        /// </summary>
        public void RestoreDefaults(bool restoreDefaults)
        {
            if (!restoreDefaults)
            {
                return;
            }

            AllSelectedIndex.Clear();
            AllSelectedId.Clear();
            CurrentSelectedIndex = -1;
            CurrentSelectedId = null;
        }

        /// <summary>
        /// Takes the buttons' current ids, as the scene may have renamed them.
        /// </summary>
        public void UpdateAll(List<string> allIds)
        {
            AllId = allIds;
        }
    }
}
