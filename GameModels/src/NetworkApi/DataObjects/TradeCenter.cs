/*
 * Network trade center record holding display data, star requirements and totals, mission counts,
 * money, type and missions. Most counters are nullable, ExternalId can't be set from outside, and
 * the constructor sets nothing.
 */
using System.Collections.Generic;

namespace NetworkApi.DataObjects
{
    public class TradeCenter
    {
        public TradeCenter()
        {
        }

        public string ExternalId { get; private set; }
        public int IconId { get; set; }
        public string Name { get; set; }
        public string Specialize { get; set; }
        public uint? MinimumStars { get; set; }
        public uint? TotalStars { get; set; }
        public uint? MissionDone { get; set; }
        public uint MissionCount { get; set; }
        public bool LongTerm { get; set; }
        public ulong? Money { get; set; }
        public uint? RelevantGameState { get; set; }
        public uint? TcType { get; set; }
        public List<Mission> Missions { get; set; }
    }
}
