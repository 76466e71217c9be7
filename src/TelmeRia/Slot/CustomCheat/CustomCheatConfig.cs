/*
 * Keeps an ordered list of cheat layouts and the index of the active one. The active layout's
 * reels and type are read through that index, so the list must not be empty when they are read.
 * Layouts are stored by reference, which is why callers hand in copies they can then edit in
 * place.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.CustomCheat
{
    internal class CustomCheatConfig
    {
        private readonly List<CheatConfigDto> _allConfigs = new();
        public int ActiveIndex { get; private set; } = 0;

        /// <summary>
        /// Indexes the list directly. With no configs, or an index past the end, the List indexer
        /// throws.
        /// </summary>
        public List<List<int>> ActiveViewReels => _allConfigs[ActiveIndex].ViewReels;
        public List<CheatConfigDto> AllConfigs => _allConfigs;
        public ApiRequest.Cheat CheatType => _allConfigs[ActiveIndex].Type;

        public void RemoveSpecificConfigsForSlot()
        {
            // The query runs over an array snapshot, so removing items does not break the
            // enumeration. The active index goes back to 0 whenever anything is removed.
            foreach (var arrayConfig in _allConfigs.ToArray().Where(arrayConfig => arrayConfig.Type != ApiRequest.Cheat.CustomCheat))
            {
                _allConfigs.Remove(arrayConfig);
                ActiveIndex = 0;
            }
        }

        public void SetActiveConfig(int index) => ActiveIndex = index;

        /// <summary>
        /// Writes to the first index and then the second index of the active layout's reels,
        /// changing the stored layout itself.
        /// </summary>
        public void ChangeValue(int value, int column, int row) => ActiveViewReels[column][row] = value;

        public void AddConfig(List<List<int>> configValue, ApiRequest.Cheat type = ApiRequest.Cheat.CustomCheat, string name = "")
        {
            _allConfigs.Add(new CheatConfigDto
            {
                ViewReels = configValue,
                Type = type,
                Name = name
            });
        }

        /// <summary>
        /// The config is looked up by index and removed as that instance. The last remaining layout
        /// then becomes active. For example, removing index 0 of three leaves two layouts, and
        /// index 1 becomes active.
        /// </summary>
        public void RemoveConfig(int index)
        {
            var itemValue = _allConfigs[index];
            _allConfigs.Remove(itemValue);
            SetActiveConfig(_allConfigs.Count - 1);
        }
    }

    /// <summary>
    /// A plain data shape. Lists of it are read from and written to storage under the component's
    /// key.
    /// </summary>
    public class CheatConfigDto
    {
        public List<List<int>> ViewReels { get; set; }
        public ApiRequest.Cheat Type { get; set; }
        public string Name { get; set; }
    }
}
