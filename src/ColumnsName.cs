/*
 * Text row like ColumnsDescription but without source_id. It has a uint popularity instead, which
 * defaults to 0.
 */
namespace BelbeRo.Models
{
    public class ColumnsName : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        public uint master_id { get; set; }
        public string lang { get; set; }
        public string field { get; set; }
        public string text { get; set; }
        public byte weight { get; set; }
        public uint popularity { get; set; }
    }
}
