/*
 * Sorts a live thing as player, friend, monster or trap.
 */
namespace BrateLix.Scene.VO
{
    public enum LiveThingType
    {
        Player,
        Friend,
        Monster,
        Trap
    }
}
