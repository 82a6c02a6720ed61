/*
 * Counts three kinds of power-up. Total adds them as a uint, e.g. 2 + 1 + 3 gives 6, and a sum
 * past uint.MaxValue wraps.
 */
using System;

namespace GameModels.Game
{
    public class PowerUps
    {
        public PowerUps()
        {
        }

        public uint Double { get; set; }

        public uint Exit { get; set; }

        public uint Forfeit { get; set; }

        public uint Total()
        {
            return this.Double + this.Exit + this.Forfeit;
        }
    }
}
