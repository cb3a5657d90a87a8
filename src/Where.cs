/*
 * Holds one field name with a list of string values.
 */
using System.Collections.Generic;

namespace BelbeRo.Models 
{
    public class Where
    {
        public string field { set; get;}
        /// <summary>
        /// Null until assigned, since no list is created by default.
        /// </summary>
        public List<string> values { set; get;}
    }
}
