/*
 * Serializable record of one trade in a mission, as held in Mission.Trades: the asset id plus
 * unsigned id, time, payoff, payback percent and status, all set through setters.
 */
using System;

namespace GameModels.Game
{
    [Serializable]
    public class Trade
    {
        public Trade()
        {
        }
        public string AssetId { get; set; }

        public uint Id { get; set; }

        public uint Time { get; set; }

        public uint Payoff { get; set; }

        public uint PayBackPercent { get; set; }

        public uint Status { get; set; }
    }
}
