/*
 * Persists which store item states the player has already seen. SlotStoreItemsStorage loads one
 * list under keyPrefix plus _STORE_ITEMS_LIST, edits it in memory and marks it dirty only when a
 * value actually changes. Flush writes the whole list back only when it is dirty, and a setter
 * flushes on its own only when passed flush true.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    using System.Collections.Generic;

    using Slots.Common.DeviceInfo;

    /// <summary>
    /// In-memory view state of one store item; this class is not persisted itself.
    /// </summary>
    public class SlotStoreItemInfo
    {
        public int ItemId;
        public int ItemPrice;
        public StoreItemState ItemState;
        public bool ChangeOfStateWasShown;
    }

    /// <summary>
    /// Persisted record; a State of -1 means no state has been stored yet.
    /// </summary>
    public class StoreItemInfo
    {
        public int ItemId;
        public int PageId;
        public int State;
        public bool StateWasShowed;
    }

    public class SlotStoreItemsStorage
    {
        private const string StoreItemsKey = "_STORE_ITEMS_LIST";

        private readonly IKeyValueStorage _storage;
        private readonly string _keyPrefix;
        private readonly List<StoreItemInfo> _storeItemsInfo;
        private bool _haveChangesToStore;

        public SlotStoreItemsStorage(string keyPrefix, IKeyValueStorage storage)
        {
            _storage = storage;
            _keyPrefix = keyPrefix;
            _storeItemsInfo = _storage.Get(keyPrefix + StoreItemsKey, new List<StoreItemInfo>());
        }

        public StoreItemInfo GetStoreItemInfo(int id, int pageId)
        {
            // Matching is by ItemId only, and pageId is recorded only when a new entry is created.
            // A new entry is added without marking the list dirty, so it is written only together
            // with a later change.
            var itemInfo = _storeItemsInfo.Find(x => x.ItemId == id);
            if (itemInfo == null)
            {
                itemInfo = new StoreItemInfo { ItemId = id, PageId =  pageId, State = -1 };
                _storeItemsInfo.Add(itemInfo);
            }
            return itemInfo;
        }

        public void SaveStoreItemInfo(StoreItemInfo storeItemInfo, bool flush = false)
        {
            var itemInfo = GetStoreItemInfo(storeItemInfo.ItemId, storeItemInfo.PageId);
            // The dirty flag stays on until Flush and turns on when either stored field differs.
            _haveChangesToStore = _haveChangesToStore || itemInfo.State != storeItemInfo.State
                || itemInfo.StateWasShowed != storeItemInfo.StateWasShowed;
            itemInfo.State = storeItemInfo.State;
            itemInfo.StateWasShowed = storeItemInfo.StateWasShowed;
            FlushIfNeeded(flush);
        }

        public void SetItemState(int id, int pageId, int state, bool flush = false)
        {
            var itemInfo = GetStoreItemInfo(id, pageId);
            _haveChangesToStore = _haveChangesToStore || itemInfo.State != state;
            itemInfo.State = state;
            FlushIfNeeded(flush);
        }

        public void SetItemStateWasShowed(int id, int pageId, bool stateWasShowed, bool flush = false)
        {
            var itemInfo = GetStoreItemInfo(id, pageId);
            _haveChangesToStore = _haveChangesToStore || itemInfo.StateWasShowed != stateWasShowed;
            itemInfo.StateWasShowed = stateWasShowed;
            FlushIfNeeded(flush);
        }

        public void ClearStorage()
        {
            _storeItemsInfo.Clear();
            // Forced dirty so the emptied list is written even when nothing else is pending.
            _haveChangesToStore = true;
            Flush();
        }

        public void Flush()
        {
            if (!_haveChangesToStore)
            {
                return;
            }
            _storage.Put(_keyPrefix + StoreItemsKey, _storeItemsInfo);
            _haveChangesToStore = false;
        }

        private void FlushIfNeeded(bool flush)
        {
            if (flush)
            {
                Flush();
            }
        }
    }
}
