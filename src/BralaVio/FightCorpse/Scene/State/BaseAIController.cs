/*
 * Holds the static isStop flag that NGameSence sets to pause or resume AI.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.Scene.State
{
    public class BaseAIController : MonoBehaviour
    {
        public static bool isStop;
    }
}
