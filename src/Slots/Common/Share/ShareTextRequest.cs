namespace Slots.Common.Share
{
    public class ShareTextRequest
    {
        public string Text { get; set; }

        /// <summary>Optional; also the share sheet's title.</summary>
        public string Subject { get; set; }
    }
}
