using System.Collections.Generic;
using Quarerel.Core.Data;

namespace Belvavia.Droid
{
    /// <summary>
    /// App-wide screen state: the booths the lists show, whether the user has touched a list, and
    /// whether the quest guide may still open by itself.
    /// </summary>
    public static class Data
    {
        public static List<Booth> Booths;

        public static bool Touched;

        public static bool status = true;
    }
}
