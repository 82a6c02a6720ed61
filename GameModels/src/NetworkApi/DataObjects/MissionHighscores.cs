/*
 * Highscores for one mission of a trade center, each settable only inside the class; Scores is not
 * created here, so it starts null.
 */
using System.Collections.Generic;
using GameModels.Game;

namespace NetworkApi.DataObjects
{
    public class MissionHighscores
    {
        public MissionHighscores()
        {
        }

        public string TradeCenterId { get; private set; }
        public int MissionId { get; private set; }
        public long Total { get; private set; }
        public List<Highscore> Scores { get; private set; }
        public int? CurrentUserPosition { get; private set; }
    }
}
