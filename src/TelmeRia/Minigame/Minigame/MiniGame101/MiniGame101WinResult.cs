/*
 * Maps a raw pick value to an immutable result. The result's Id serves as a step slot and value
 * index, its Name as the symbol name, and its Type as the message type the round is shown with.
 * Instances come only from Parse.
 */
using System;
using MinigameEngine.Infrastructure.Messaging;

namespace TelmeRia.Minigame.Minigame.MiniGame101
{
     internal class MiniGame101WinResult : IMiniGameWinResult
    {
        public int Id { get; }
        public string Name { get; }
        public MessageResult Type { get; }
        
        private MiniGame101WinResult(int id, string name, MessageResult type)
        {
            Id = id;
            Name = name;
            Type = type;
        }

        public static MiniGame101WinResult Parse(long value)
        {
            // Values 1 to 4 are the four symbols, with ids 0 to 3. 0 is a wild with id 5 that adds
            // to every slot, and -1 is a bamp with id 4.
            switch (value)
            {
                case 1:
                    return new MiniGame101WinResult(0, "wheel", MessageResult.Mult);
                case 2:
                    return new MiniGame101WinResult(1, "anchor", MessageResult.Mult);
                case 3:
                    return new MiniGame101WinResult(2, "whaler", MessageResult.Mult);
                case 4:
                    return new MiniGame101WinResult(3, "whale", MessageResult.Mult);
                case 0:
                    return new MiniGame101WinResult(5, "wild", MessageResult.Add);
                case -1:
                    return new MiniGame101WinResult(4, "bamp", MessageResult.Pick);
            }
            
            // Any other value throws ArgumentException.
            throw new ArgumentException();
        }
    }
}
