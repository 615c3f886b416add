/*
 * Six values naming a character's current locomotion, from idle to falling.
 */
namespace BrateLix.Scene.Common
{
    public enum MovementState
    {
        Idle,
        Walking,
        Running,
        Swimming,
        Jumping,
        Falling

    }
}
