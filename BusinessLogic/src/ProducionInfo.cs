/*
 * Turns elapsed time into whole produced units and carries the leftover fraction between calls in
 * CurrentProgress.
 */
using System;

namespace BusinessLogic
{
    public class ProducionInfo
    {
        public ProducionInfo(float itemsPerSecond)
        {
            ItemsPerSecond = itemsPerSecond;
        }
        public float CurrentProgress { get; set; }
        public float ItemsPerSecond { get; set; }
        public int Update(float deltaTime, float laboriousness = 1)        
        {
            // Example: rate 1/14400 and deltaTime 21600 give 1 unit, leave 7200 seconds and add
            // 0.5 progress; a second equal call yields 2 units and resets progress to 0, since at
            // most one unit per call comes from the carried progress.
            var rate = ItemsPerSecond / laboriousness;
            var itemCount = (int)Math.Floor(deltaTime * rate);
            deltaTime -= itemCount > 0 ? itemCount / rate : 0;
            CurrentProgress += deltaTime * rate;
            if (CurrentProgress >= 1)
            {
                itemCount++;
                CurrentProgress -= 1;                
            }
            return itemCount;
        }        
    }
}
