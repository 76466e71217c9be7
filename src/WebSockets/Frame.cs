/*
 * Holds one WebSocket frame as public header fields plus a payload segment, and masks or unmasks
 * that payload in place. ToggleMask XORs the segment with the 32-bit MaskingKey, four bytes at a
 * time and then byte by byte, and flips Masked; because XOR undoes itself, the same step serves
 * both directions.
 */
using System;

namespace WebSockets
{
  public sealed class Frame
  {
    private const int PayloadLengthExtended16 = 126;
    private const int PayloadLengthExtended64 = 127;

    public bool Fin;
    public bool Rsv1;
    public bool Rsv2;
    public bool Rsv3;
    public FrameOpCode OpCode;
    public bool Masked;
    /// <summary>
    /// Raw 7-bit length field: 126 or 127 mean the real length sits in PayloadLengthExtendedShort
    /// or PayloadLengthExtendedLong, as the HasExtended properties below test.
    /// </summary>
    public byte PayloadLength;
    public ushort PayloadLengthExtendedShort;
    public long PayloadLengthExtendedLong;
    public int MaskingKey;
    public ArraySegment<byte> Payload;
    public WebSocketCloseStatus? CloseStatus;


    internal Frame Clone(bool clonePayload)
    {
      // Without clonePayload the clone shares the same payload array, so masking either frame
      // changes both.
      var clone = (Frame) MemberwiseClone();

      if (clonePayload)
      {
        // Copies only the bytes of the segment, so the clone's segment starts at 0 and covers
        // exactly the original count.
        clone.Payload = HasPayload ? new ArraySegment<byte>(CopyPayload()) : default(ArraySegment<byte>);
      }

      return clone;
    }

    private byte[] CopyPayload()
    {
      var copy = new byte[Payload.Count];
      Buffer.BlockCopy(Payload.Array, Payload.Offset, copy, 0, Payload.Count);
      return copy;
    }

    internal bool HasExtendedPayloadLength16 => PayloadLength == PayloadLengthExtended16;

    internal bool HasExtendedPayloadLength64 => PayloadLength == PayloadLengthExtended64;

    internal bool HasExtendedPayloadLength => HasExtendedPayloadLength16 || HasExtendedPayloadLength64;

    /// <summary>
    /// A default segment has a null array; an empty array still counts as a payload.
    /// </summary>
    public bool HasPayload => Payload.Array != null;

    public bool IsDataFrame => !IsControlFrame;

    public bool IsControlFrame => (OpCode & FrameOpCode.ControlFrameStart) != 0;

    public override string ToString()
    {
      return "FIN: " + Fin + ", OpCode: " + OpCode.ToOpCodeName() + ", Masked: " + Masked + ", Payload Length: " + (HasPayload ? Payload.Count.ToString() : "(no payload)");
    }

    public void MaskIfNotMasked()
    {
      if (!Masked)
        ToggleMask();
    }

    public void UnmaskIfMasked()
    {
      if (Masked)
        ToggleMask();
    }

    private unsafe void ToggleMask()
    {
      if (HasPayload && Payload.Count > 0)
      {
        fixed (byte* payload = &Payload.Array[Payload.Offset])
        {
          XorByteArray(payload, Payload.Count, MaskingKey);
        }
      }

      // Flips the flag even when there is nothing to XOR, so the flag stays accurate for empty
      // payloads.
      Masked = !Masked;
    }


    private static unsafe void XorByteArray(byte* payload, int bytesLength, int mask)
    {
      var mask32 = (int*) payload;

      // Example: 6 bytes give one 4-byte round over bytes 0 to 3, then bytes 4 and 5 use mask
      // bytes 0 and 1 as laid out in memory, the same byte order the int XOR applied.
      var nRounds = bytesLength / 4;
      var afterLastMask32Position = nRounds * 4;

      unchecked
      {
        for (var i = 0; i < nRounds; i++)
          *(mask32 + i) = *(mask32 + i) ^ mask;


        // Mask remaining bytes, if any
        var pMask = (byte*) &mask;
        for (var i = afterLastMask32Position; i < bytesLength; i++)
        {
          var j = i % 4;
          payload[i] = (byte) (payload[i] ^ pMask[j]);
        }
      }
    }
  }
}
