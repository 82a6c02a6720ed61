/*
 * Wraps a list of Highscore entries with a total count and the current user's position, which is
 * null when absent; the list reference is stored as passed.
 */
using System.Collections.Generic;

namespace GameModels.Game
{
    public class HighscoreTable
    {
        public List<Highscore> Scores { get; private set; }
        public long Total { get; private set; }
        public int? CurrentUserPosition  { get; private set; }


        public HighscoreTable(List<Highscore> scores, long total, int? currentUserPosition)
        {
            Scores = scores;
            Total = total;
            CurrentUserPosition = currentUserPosition;
        }
    }
}
