/*
 * Carries the status and message of an API reply; SetCode deserializes into it.
 */
namespace Quarerel.Core
{
    public class StatResponse
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }
}
