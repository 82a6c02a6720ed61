/*
 * Holds the current game state, when it expires, and the state that follows.
 */
namespace GameModels.Game
{
    public class CurrentGameState
    {
        public GameState Current { get; set; }
        public long ExpirationTime { get; set; }
        public GameState NextStatus { get; set; }
    }
}
