/*
 * Pairs a beacon id from the API with an accuracy value.
 */
namespace Quarerel.Core
{
    public class Neightbors
    {
        public int api_beacon_id { get; set; }
        public double accuracy { get; set; }
    }
}
