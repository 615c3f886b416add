/*
 * Runs repeating timers keyed by ids that Add hands out in rising order from 1. The private
 * constructor ties Update to FrameRefreshManager's refresh event, so timers advance only when
 * RunUpdate is called. A timer fires when its elapsed time reaches its interval. Stop pauses it,
 * keeping the elapsed time; Start resets the time to 0 and runs it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Welrinex.GameBase.SDK;

namespace Hoty.GameBase.SDK
{
    public class TimerManager
    {
        private class Timer
        {
            public Action callback;
            public float interval;
            public float time;
            public bool isRun;
        }

        private static readonly TimerManager _instance = new TimerManager();

        private readonly Dictionary<int, Timer> _timers = new Dictionary<int, Timer>();

        private int _lastId;

        public static TimerManager Instance
        {
            get
            {
                return TimerManager._instance;
            }
        }

        private TimerManager()
        {
            FrameRefreshManager.Instance.OnRefreshDelegateEvent += Update;
        }

        public int Add(Action callback, float interval, bool isStart = false)
        {
            _lastId++;
            // With isStart left false, the timer waits for Start; time begins at 0 either way.
            _timers[_lastId] = new Timer { callback = callback, interval = interval, isRun = isStart };
            return _lastId;
        }

        public void Start(int id)
        {
            // Start and Stop on an id Add never returned throw KeyNotFoundException.
            _timers[id].time = 0f;
            _timers[id].isRun = true;
        }

        public void Stop(int id)
        {
            _timers[id].isRun = false;
        }

        private void Update()
        {
            // Iterates over a copy, so a callback can add timers without breaking the loop; timers
            // added this way first run on the next refresh.
            foreach (Timer timer in new List<Timer>(_timers.Values))
            {
                if (!timer.isRun)
                {
                    continue;
                }
                timer.time += Time.deltaTime;
                // Fires at most once per refresh and carries the rest over: an interval of 1 with
                // deltas of 0.6 and 0.6 reaches 1.2, fires, and keeps 0.2. An interval of 0 fires
                // on every refresh.
                if (timer.time >= timer.interval)
                {
                    timer.time -= timer.interval;
                    timer.callback();
                }
            }
        }
    }
}
