/*
 * Reads one level's number, the minimum XP it needs and its daily bonus from a JSON node whose
 * lowercase keys match the property names.
 */
namespace GameModels.Game
{
    public class LevelInfo
    {
        public LevelInfo(JSONNode jSONNode)
        {
            level = jSONNode["level"].AsInt;
            minimumXp = jSONNode["minimumXp"].AsLong;
            dailyBonus = jSONNode["dailyBonus"].AsInt;
        }

        public int level { get; set; }
        public long minimumXp { get; set; }
        public int dailyBonus { get; set; }
    }
}
