/*
 * Singleton keeping the latest challenge counters and an isBack flag.
 */
using BrateLix.Net.Command;

namespace BrateLix.Scene.Challenge
{
    public class ChallengeManager
    {
        private static readonly ChallengeManager _instance = new ChallengeManager();

        public static ChallengeManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool isBack;

        public SCMD59001 playerChallengeInfoVO = new SCMD59001();

        public void UpdateChallengeInfo(SCMD59001 info)
        {
            // Stores the given object itself rather than a copy, so later changes to it show here.
            playerChallengeInfoVO = info;
        }
    }
}
