/*
 * Converts frames to wire header bytes and names opcodes for logging. FirstByte and SecondByte
 * pack the first two header bytes from the frame's fields; extended lengths, masking key and
 * payload are left to the callers.
 */
using System;
using System.Collections.Generic;

namespace WebSockets
{
  internal static class FrameExtensions
  {
    private const int FinMask = 128;
    private const int Rsv1Mask = 64;
    private const int Rsv2Mask = 32;
    private const int Rsv3Mask = 16;
    private const int OpCodeMask = 15;
    private const int PayloadLengthMaxLength = 127;
    private const int MaskedMask = 128;

    private static readonly Dictionary<FrameOpCode, string> OpCodeNames = new Dictionary<FrameOpCode, string>
    {
      {FrameOpCode.Binary, nameof(FrameOpCode.Binary)},
      {FrameOpCode.Close, nameof(FrameOpCode.Close)},
      {FrameOpCode.Continuation, nameof(FrameOpCode.Continuation)},
      {FrameOpCode.Ping, nameof(FrameOpCode.Ping)},
      {FrameOpCode.Pong, nameof(FrameOpCode.Pong)},
      {FrameOpCode.Text, nameof(FrameOpCode.Text)},
    };

    public static bool IsControlOpCode(this FrameOpCode frameOpCode)
    {
      return (frameOpCode & FrameOpCode.ControlFrameStart) == FrameOpCode.ControlFrameStart;
    }

    public static string ToOpCodeName(this FrameOpCode opCode)
    {
      return OpCodeNames.TryGetValue(opCode, out var friendlyName) ? friendlyName : "Unknown";
    }

    public static byte FirstByte(this Frame frame)
    {
      // FIN, RSV1, RSV2 and RSV3 take bits 7 down to 4 and the opcode the low four; e.g. Fin set,
      // reserved bits clear and opcode value 2 give 128 | 2 = 130.
      return (byte) ((byte) (0 |
                             (frame.Fin ? FinMask : 0) |
                             (frame.Rsv1 ? Rsv1Mask : 0) |
                             (frame.Rsv2 ? Rsv2Mask : 0) |
                             (frame.Rsv3 ? Rsv3Mask : 0)) |
                     (byte) frame.OpCode & OpCodeMask);
    }

    public static byte SecondByte(this Frame frame)
    {
      // The low seven bits hold PayloadLength and bit 7 the mask flag; a masked frame with length
      // field 126 gives 126 | 128 = 254.
      return (byte) ((byte) (0 |
                             (byte) (frame.PayloadLength & PayloadLengthMaxLength)) |
                     (frame.Masked ? MaskedMask : 0));
    }

    public static long GetRealPayloadLength(this Frame frame)
    {
      // Counts the actual segment, not the header length fields, and gives 0 when there is no
      // array.
      return frame.HasPayload ? frame.Payload.Count : 0;
    }

    public static byte[] ToCloseStatusBytes(this WebSocketCloseStatus? closeStatus)
    {
      // Value throws if the status is null. Example: 1000 becomes bytes 0x03, 0xE8 after reversal
      // on a little-endian machine.
      var closeStatusBytes = BitConverter.GetBytes((short) closeStatus.Value);
      // Network byte order is big endian
      if (BitConverter.IsLittleEndian)
        Array.Reverse(closeStatusBytes);
      return closeStatusBytes;
    }
  }
}
