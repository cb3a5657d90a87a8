/*
 * Pairs an SMLite Alert with one row; new() requires T to have a parameterless constructor.
 */
using SMLite.Models;

namespace BelbeRo.Models.Responses
{
    public class Response<T> where T : AColumns, new()
    {
        public Alert Alert { get; set; }
        public T Result { get; set; }
    }
}
