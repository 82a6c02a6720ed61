/*
 * Copies one trade record from a parsed JSON node into typed properties; AssetId is URL-escaped
 * the same way as Asset.Id so the two can be matched.
 */
namespace GameModels.Game
{
    public class ArenaTrade
    {
        public ArenaTrade(JSONNode json)
        {
            Id = json["Id"];
            AssetId = UnityEngine.WWW.EscapeURL(json["AssetId"]);
            Investment = json["Investment"].AsULong;
            Seconds = json["Seconds"].AsFloat;
            MilisecondsRemaining = json["MilisecondsRemaining"].AsLong;
            // Any value other than 1 becomes Down, including a missing key.
            Bet = (json["Direction"].AsInt == 1) ? Bet.Up : Bet.Down;
            StartValue = json["StartValue"].AsFloat;
            EndValue = json["EndValue"].AsFloat;
            // The integer is cast without a range check, so a number with no named EntryStatus
            // member still becomes a value of that type.
            Status = (EntryStatus)json["Status"].AsInt;
        }

        public string Id { get; set; }
        public string AssetId { get; set; }
        public ulong Investment { get; set; }
        public float Seconds { get; set; }
        public long MilisecondsRemaining { get; set; }
        public Bet Bet { get; set; }
        public float StartValue { get; set; }
        public float EndValue { get; set; }
        public EntryStatus Status { get; set; }
    }
}
