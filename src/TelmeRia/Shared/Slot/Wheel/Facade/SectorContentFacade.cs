using System;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Wheel.SectorContent;

namespace TelmeRia.Shared.Slot.Wheel.Facade
{
    /// <summary>
    /// A wheel sector's content shown on its scene object: the win amount is written, formatted,
    /// into the sector's text, and the content type is the sector object's state (the template
    /// filled with the type, "sector_{0}" by default). Both are shown at once and on every change;
    /// the content itself is the one given, read and written through this facade.
    /// </summary>
    public class SectorContentFacade : IWheelSectorContent
    {
        private readonly IWheelSectorContent _content;
        private readonly AbstractTextRendererNode _sectorTextObject;
        private readonly Func<long, string> _format;
        private readonly string _contentTypeStateTemplate;

        public SectorContentFacade(IWheelSectorContent content, ControlNode sectorObject,
            AbstractTextRendererNode sectorTextObject, Func<long, string> format, string contentTypeStateTemplate = "sector_{0}")
        {
            _content = content;
            SectorObject = sectorObject;
            _sectorTextObject = sectorTextObject;
            _format = format;
            _contentTypeStateTemplate = contentTypeStateTemplate;

            _content.WinAmountChanged += ShowWinAmount;
            _content.ContentTypeChanged += ShowContentType;
            ShowWinAmount(_content.WinAmount);
            ShowContentType(_content.ContentType);
        }

        public event Action<long> WinAmountChanged
        {
            add => _content.WinAmountChanged += value;
            remove => _content.WinAmountChanged -= value;
        }

        public event Action<int> ContentTypeChanged
        {
            add => _content.ContentTypeChanged += value;
            remove => _content.ContentTypeChanged -= value;
        }

        protected ControlNode SectorObject { get; }

        public int ContentType
        {
            get => _content.ContentType;
            set => _content.ContentType = value;
        }

        public long WinAmount
        {
            get => _content.WinAmount;
            set => _content.WinAmount = value;
        }

        private void ShowWinAmount(long winAmount)
        {
            if (_sectorTextObject != null)
                _sectorTextObject.TextRenderer.Text = _format(winAmount);
        }

        private void ShowContentType(int contentType)
        {
            SectorObject?.PostStateMachineEvent(string.Format(_contentTypeStateTemplate, contentType));
        }

        public void Dispose()
        {
            _content.WinAmountChanged -= ShowWinAmount;
            _content.ContentTypeChanged -= ShowContentType;
            _content.Dispose();
        }
    }
}
