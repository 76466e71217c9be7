/*
 * One wheel entry: its id and a list of prize ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame196
{
    public class MiniGame196WheelMessage
    {
        public int id { get; set; }

        public List<int> wheelPrizesIds { get; set; }
    }
}
