/*
 * Shared numbers for building prices, salary and game time, all static and assignable at runtime;
 * House reads the building prices, Player the salary, recipes and SalesOffice scale work by
 * DefaultTimeRatio, and Market divides monthly supply change by SecondsAtMounts.
 */
using System;

namespace BusinessLogic
{
    public static class Constants
    {
        public static decimal FloorPrice = 5m;
        public static decimal GroundPrice = 10m;
        public static decimal MounthSalary = 5m;
        public static decimal RebuildFloorPrice = 15m;
        public static decimal RoomPrice = 3m;
        public static decimal HirePrice = 15m;
        public static float DefaultTimeRatio = 240f * 60;
        public static DateTime DefaultStartDate = new DateTime(1990, 1, 1);
        public static float SecondsAtMounts = 619200f;

    }
}
