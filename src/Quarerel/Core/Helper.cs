/*
 * Turns a DateTime into whole seconds since 1970-01-01 as a string, flooring any fraction.
 */
using System;
using Quarerel.Core.Data;

namespace Quarerel.Core
{
    public static class Helper
    {
        public static string DateTimeToTimestamp(DateTime _dateTime)
        {

            return
                Math.Floor(_dateTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds).ToString();
        }

    }
}
