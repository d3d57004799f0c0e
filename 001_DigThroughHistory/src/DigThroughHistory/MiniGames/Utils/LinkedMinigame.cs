/*
 * Names the minigame that is linked, with None meaning no minigame.
 */
namespace DigThroughHistory.MiniGames.Utils
{
    public enum LinkedMinigame
    {
        None,
        TappableGeode
    }
}
