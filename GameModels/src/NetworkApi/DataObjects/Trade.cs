/*
 * Network trade record. Every field except Status is nullable, so missing values stay null; Id has
 * a private setter, and the constructor sets nothing.
 */
namespace NetworkApi.DataObjects
{
    public class Trade
    {
        public Trade()
        {
        }

        public string Id { get; private set; }
        public uint? Time { get; set; }
        public string AssetId { get; set; }
        public uint? Payoff { get; set; }
        public uint? InvestmentValue { get; set; }
        public long? EndTime { get; set; }
        public int? PlayDirection { get; set; }
        public double? TradeStartValue { get; set; }
        public long? TradeStartTimestamp { get; set; }
        public bool? IsDouble { get; set; }
        public EntryStatus Status { get; set; }
    }
}
