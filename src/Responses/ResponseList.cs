/*
 * Pairs an SMLite Alert with a list of rows; unlike Response, T needs no new() constraint.
 */
using SMLite.Models;
using System.Collections.Generic;

namespace BelbeRo.Models.Responses
{
    public class ResponseList<T> where T : AColumns
    {
        public Alert Alert { get; set; }
        public List<T> Result { get; set; }
    }
}
