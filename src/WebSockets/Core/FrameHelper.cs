using System;

namespace WebSockets.Core
{
    /// <summary>
    /// Builds the frames the client sends and checks a fragmented message before any of it is
    /// written.
    /// </summary>
    internal static class FrameHelper
    {
        private const int MaxCloseReasonLength = 123;

        public static Frame MakeFrame(FrameOpCode opCode, ArraySegment<byte> payload, bool fin = true)
        {
            return new Frame {Fin = fin, OpCode = opCode, Payload = payload};
        }

        /// <summary>
        /// A reason needs a status, and the two must fit the 125 bytes of a control frame. The
        /// frame is left unmasked: a client's FrameWriter masks it when it is written.
        /// </summary>
        public static Frame MakeCloseFrame(WebSocketCloseStatus? closeStatus, ArraySegment<byte> reasonPayload, bool mask)
        {
            var reasonLength = reasonPayload.Array == null ? 0 : reasonPayload.Count;
            if (!closeStatus.HasValue && reasonLength > 0)
                throw new ArgumentException("A close reason can only be sent together with a close status", nameof(reasonPayload));
            if (reasonLength > MaxCloseReasonLength)
                throw new ArgumentException("Close reason must not be longer than " + MaxCloseReasonLength + " bytes", nameof(reasonPayload));

            var frame = MakeFrame(FrameOpCode.Close, reasonLength > 0 ? reasonPayload : new ArraySegment<byte>(new byte[0]));
            frame.CloseStatus = closeStatus;
            return frame;
        }

        /// <summary>
        /// The first frame carries the data opcode, the others are continuations, and only the
        /// last one has FIN set.
        /// </summary>
        public static void ValidateFragmentedMessage(Frame[] frames)
        {
            if (frames == null)
                throw new ArgumentNullException(nameof(frames));
            if (frames.Length == 0)
                throw new WebSocketFrameFormatException("A message needs at least one frame");

            for (var i = 0; i < frames.Length; i++)
            {
                var frame = frames[i];
                if (frame == null)
                    throw new ArgumentNullException(nameof(frames), "Frame " + i + " is null");
                if (frame.IsControlFrame)
                    throw new WebSocketFrameFormatException("Control frames can't be part of a fragmented message");
                if ((i == 0) == (frame.OpCode == FrameOpCode.Continuation))
                    throw new WebSocketFrameFormatException("Only frames after the first one must be continuation frames");
                if (frame.Fin != (i == frames.Length - 1))
                    throw new WebSocketFrameFormatException("Only the last frame of a message must have FIN set");
            }
        }
    }
}
