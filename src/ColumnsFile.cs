/*
 * Field row with two strings, fs and value, plus master_id, field, a byte weight and an optional
 * source_id.
 */
namespace BelbeRo.Models
{
    public class ColumnsFile : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        public uint master_id { get; set; }
        public string field { get; set; }
        public string fs { get; set; }
        public string value { get; set; }
        public byte weight { get; set; }
        public uint? source_id { get; set; }
    }
}
