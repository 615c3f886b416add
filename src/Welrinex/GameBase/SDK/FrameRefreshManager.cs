/*
 * RunUpdate calls everything subscribed to OnRefreshDelegateEvent, TimerManager among them. When
 * no one is subscribed it does nothing.
 */
using UnityEngine;

namespace Welrinex.GameBase.SDK
{
    public class FrameRefreshManager
    {
        private static readonly FrameRefreshManager _instance = new FrameRefreshManager();

        public MonoBehaviour MainMonoScript;
        public DelegateEvent OnRefreshDelegateEvent;

        public static FrameRefreshManager Instance
        {
            get
            {
                return FrameRefreshManager._instance;
            }
        }

        public void RunUpdate()
        {
            if (OnRefreshDelegateEvent != null)
            {
                OnRefreshDelegateEvent();
            }
        }
    }
}
