/*
 * Immutable pair of a trade's starting value and starting timestamp, both set only by the
 * constructor.
 */
namespace GameModels.Users
{
    public class TradeStartParams
    {
        public TradeStartParams(double value, long timestamp)
        {
            this.StartValue = value;
            this.StartTimestamp = timestamp;
        }

        public double StartValue { get; private set; }
        public long StartTimestamp { get; private set; }

    }
}
