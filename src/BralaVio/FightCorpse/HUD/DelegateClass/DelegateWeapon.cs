/*
 * Shared hook for a find-target event: a listener sets OnFindTarget, and RunFindTarget calls it
 * when it is set.
 */
namespace BralaVio.FightCorpse.HUD.DelegateClass
{
    public class DelegateWeapon
    {
        public delegate void FindTargetDelegate();

        private static readonly DelegateWeapon _instance = new DelegateWeapon();

        public static DelegateWeapon Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Assigning replaces any earlier listener, whereas += keeps both.
        /// </summary>
        public FindTargetDelegate OnFindTarget;

        public void RunFindTarget()
        {
            if (OnFindTarget != null)
            {
                OnFindTarget();
            }
        }
    }
}
