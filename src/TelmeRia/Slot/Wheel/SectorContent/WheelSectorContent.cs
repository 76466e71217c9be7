/*
 * Holds a wheel sector's content type and win amount, and raises an event carrying the new value
 * whenever either property is set, even when the value does not change.
 */
using System;

namespace TelmeRia.Slot.Wheel.SectorContent {
    public class WheelSectorContent : IWheelSectorContent, IDisposable {
        private int _contentType; // ^ Может быть связан с сервером, с "индексом содержимого ячейки барабана"
        private long _winAmount;

        public event Action<long> WinAmountChanged;
        public event Action<int> ContentTypeChanged;

        public virtual int ContentType {
            get => _contentType;
            set {
                _contentType = value;
                OnContentTypeChanged();
            }
        }

        public virtual long WinAmount {
            get => _winAmount;
            set {
                _winAmount = value;
                OnWinAmountChanged();
            }
        }
        
        /// <summary>
        /// Assigns the fields directly, so constructing an instance raises no change events.
        /// </summary>
        public WheelSectorContent(int contentType, long winAmount) {
            _contentType = contentType;
            _winAmount = winAmount;
        }

        protected void OnWinAmountChanged() {
            WinAmountChanged?.Invoke(_winAmount);
        }

        protected void OnContentTypeChanged() {
            ContentTypeChanged?.Invoke(_contentType);
        }

        /// <summary>
        /// Dispose releases nothing and leaves event subscribers in place.
        /// </summary>
        public void Dispose() { }
    }
}
