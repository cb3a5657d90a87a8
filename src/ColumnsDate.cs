/*
 * Field row like ColumnsBoolean, but its value is a DateTime, which cannot be null and reads as
 * DateTime.MinValue when never set.
 */
using System;

namespace BelbeRo.Models
{
    public class ColumnsDate : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        public uint master_id { get; set; }
        public string field { get; set; }
        public DateTime value { get; set; }
        public byte weight { get; set; }
        public uint? source_id { get; set; }
    }
}
