/*
 * A MonoBehaviour that holds only a public integer career.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.Scene
{
    public class PlayerFaceState : MonoBehaviour
    {
        public int career;
    }
}
