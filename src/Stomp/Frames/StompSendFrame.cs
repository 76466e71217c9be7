/*
 * SEND frame whose properties write straight into the base Headers map; the getter returns null
 * for a missing header.
 */
using System.Globalization;

namespace Stomp.Frames
{
    public class StompSendFrame : StompFrameBase
    {
        public override StompCommand Command => StompCommand.Send;

        public string Destination
        {
            get => GetHeader("destination");
            set => Headers["destination"] = value;
        }

        /// <summary>
        /// The body's length in encoded bytes.
        /// </summary>
        public int ContentLength
        {
            // Written with the invariant culture, so 1024 becomes "1024"; the frame never derives
            // this value from Body.
            set => Headers["content-length"] = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
