// Stand-in for SMLite.Models.Alert of the outside SMLite library, which no package registry
// serves: only the two factories that BelbeRo calls, and what a caller reads of their outcome.
namespace SMLite.Models
{
    public class Alert
    {
        /// <summary> HTTP-style status: 200 for OK, 500 for InternalServerError </summary>
        public int Status { get; private set; }

        /// <summary> The message handed to InternalServerError, null for OK </summary>
        public string Message { get; private set; }

        public static Alert OK()
        {
            return new Alert { Status = 200 };
        }

        public static Alert InternalServerError(string message)
        {
            return new Alert { Status = 500, Message = message };
        }
    }
}
