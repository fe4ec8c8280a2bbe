/*
 * Advances a game calendar that counts only working hours. Update scales real elapsed seconds by
 * the time ratio into DeltaTime and moves CurrentDateTime forward, skipping nights, the midday
 * hour and weekends. It raises NewMounth when midnight of a month's first day is passed. Three
 * flags control stopping: Stop and Continue pause and resume, while ManualStop and ForceStop each
 * block resuming until their own resume method clears them.
 */
using System;

namespace BusinessLogic
{
    public class TimeManager
    {
        private const float SECONDS_IN_HOUR = 60 * 60;
        private readonly float _timeRatio;
        private bool _stopped;
        private bool _manualStopped;
        private bool _forceStopped;
        public EventHandler NewMounth;

        public TimeManager(DateTime startDate, float timeRatio)
        {
            CurrentDateTime = startDate;
            _timeRatio = timeRatio;
        }

        public DateTime CurrentDateTime { get; private set; }
        public float DeltaTime { get; private set; }
        public bool Running { get { return !_stopped; } }

        /// <summary>
        /// It does not resume while a manual or force stop is in force.
        /// </summary>
        public void Continue()
        {
            if (_manualStopped || _forceStopped)
            {
                return;
            }
            _stopped = false;
        }
                
        public string GetCurrentTimeString()
        {
            return CurrentDateTime.ToString("dddd dd MMMM yyyy HH:00");
        }

        public void Stop()
        {
            _stopped = true;
            // DeltaTime is zeroed here because Update returns early while stopped and would
            // otherwise leave the last value for Player and Market to reuse.
            DeltaTime = 0;
        }

        public void ManualStop()
        {
            _manualStopped = true;
            Stop();
        }

        public void ManualContinue()
        {
            _manualStopped = false;
            if (_forceStopped)
            {
                return;
            }
            Continue();
        }

        public void ManualShift()
        {
            // Toggles the state; resuming goes through ManualContinue, so a force stop still
            // holds.
            if (_stopped)
            {
                ManualContinue();            
            }
            else
            {
                ManualStop();
            }
            
        }

        public void Update(float deltaTime)
        {
            if (_stopped)
            {
                return;
            }

            // DeltaTime is in game seconds; for example, 1 real second times 14400 gives 14400.
            DeltaTime = deltaTime * _timeRatio;
            // Time is rebuilt from the start of the current hour plus the seconds already past it,
            // so partial hours carry across calls.
            var baseDate = new DateTime(CurrentDateTime.Year, CurrentDateTime.Month, CurrentDateTime.Day, CurrentDateTime.Hour, 0, 0);
            var addSeconds = CurrentDateTime - baseDate;
            var seconds = deltaTime * _timeRatio + addSeconds.TotalSeconds;
            var hours = (int)Math.Floor(seconds / SECONDS_IN_HOUR);
            var secondsToAdd = seconds - hours * SECONDS_IN_HOUR;
            
            while (hours > 0)
            {
                baseDate = baseDate.AddHours(1);

                if (baseDate.Day == 1 && baseDate.Hour == 0)
                {
                    // This is checked before the weekend skip, so a month that starts on a weekend
                    // still raises the event.
                    NewMounth?.Invoke(this, null);
                }

                if (baseDate.DayOfWeek == DayOfWeek.Saturday || baseDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    continue;
                }

                // Only the hour marks 9-12 and 14-17 on weekdays use up hours, 8 per working day.
                // Example: Monday 9:30 with 14400 seconds gives base 9:00, seconds 16200, hours 4
                // and remainder 1800. Marks 10, 11 and 12 count, 13 is skipped and 14 counts,
                // ending at 14:30.
                if ((baseDate.Hour > 8 && baseDate.Hour <= 12) || (baseDate.Hour > 13 && baseDate.Hour <= 17))
                {
                    hours--;
                }

            }
            CurrentDateTime = baseDate.AddSeconds(secondsToAdd);
        }

        public void ForceStop()
        {
            _forceStopped = true;
            Stop();
        }
        public void ResumeForceStop()
        {
            _forceStopped = false;
            Continue();
        }
    }
}
