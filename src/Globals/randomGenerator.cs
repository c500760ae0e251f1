/*
 * Keeps one Random, seeded from the current millisecond, to draw integers from the minimum
 * inclusive up to the maximum exclusive.
 */
using System;

namespace Globals
{
    public static class randomGenerator
    {
        private static Random randomClass = new Random(DateTime.Now.Millisecond);

        public static int randomInteger(int aMinValue, int aMaxValue)
        {
            return randomClass.Next(aMinValue, aMaxValue);
        }

        public static uint randomInteger(uint aMinValue, uint aMaxValue)
        {
            // Convert.ToInt32 throws OverflowException for bounds above int.MaxValue.
            return Convert.ToUInt32(randomClass.Next(Convert.ToInt32(aMinValue), Convert.ToInt32(aMaxValue)));
        }
    }
}
