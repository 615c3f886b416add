/*
 * Analytics facade whose methods all have empty bodies, so calls from game code are no-ops; one
 * shared object is exposed through Instance.
 */
namespace SDK.UMeng
{
    public class AnalysisManager
    {
        public void Consume()
        {
        }

        public void Event(string eventId)
        {
        }

        public void Event(string eventId, string label)
        {
        }

        public void FailLevel(string name)
        {
        }

        public void FinishLevel(string name)
        {
        }

        /// <summary>
        /// Init does nothing, so calling it or skipping it changes no behavior.
        /// </summary>
        public void Init()
        {
        }

        public void OnExit()
        {
        }

        public void OnPause()
        {
        }

        public void OnResume()
        {
        }

        public void Pay(float price)
        {
        }

        public void StartLevel(string name)
        {
        }

        /// <summary>
        /// Created once by the static initializer; every caller gets this same object.
        /// </summary>
        private static readonly AnalysisManager _instance = new AnalysisManager();
        public static AnalysisManager Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
