/*
 * Three game modes with implicit values Wheel 0, Swipe 1, Normal 2.
 */
namespace lanbevo.GameLogic
{
    public enum GameMode
    {
        Wheel,
        Swipe,
        Normal,
    }
}
