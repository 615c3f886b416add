/*
 * A MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.Scene
{
    public class PlayerDrag : MonoBehaviour
    {
    }
}
