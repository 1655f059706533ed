/*
 * Drives registered timers from one clock. Initialize records the current UTC tick count, and each
 * Update hands every timer the ticks elapsed since the previous Update or Initialize.
 */
using System;
using System.Collections.Generic;

namespace GameSparks.Platforms
{
    public class TimerController
    {
        private long timeOfLastUpdate;
        private List<IControlledTimer> timers = new List<IControlledTimer>();

        public TimerController() {
        }

        public void Initialize()
        {
            timeOfLastUpdate = DateTime.UtcNow.Ticks;        
        }

        public void Update()
        {
			long now = DateTime.UtcNow.Ticks;
			// Ticks are 100-nanosecond units, so half a second gives 5,000,000. Without Initialize
			// the stored time starts at 0, and the first delta is then the whole current tick
			// count.
			long deltaTime = now - timeOfLastUpdate;
			timeOfLastUpdate = now;
            foreach (IControlledTimer timer in timers)
            {
                timer.Update(deltaTime);
            }
        }

        public void AddTimer(IControlledTimer timer) { timers.Add(timer); }
        public void RemoveTimer(IControlledTimer timer) { timers.Remove(timer); }
    }

}
