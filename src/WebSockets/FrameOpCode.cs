namespace WebSockets
{
    /// <summary>
    /// The 4-bit opcodes of RFC 6455; every control opcode has the bit of ControlFrameStart set.
    /// </summary>
    public enum FrameOpCode : byte
    {
        Continuation = 0x0,
        Text = 0x1,
        Binary = 0x2,
        ControlFrameStart = 0x8,
        Close = 0x8,
        Ping = 0x9,
        Pong = 0xA
    }
}
