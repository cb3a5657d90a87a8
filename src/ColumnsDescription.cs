/*
 * Text row keyed by master_id, lang and field. Unlike ColumnsVarchar it carries lang beside the
 * text, plus weight and an optional source_id.
 */
namespace BelbeRo.Models
{
    public class ColumnsDescription : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        public uint master_id { get; set; }
        public string lang { get; set; }
        public string field { get; set; }
        public string text { get; set; }
        public byte weight { get; set; }
        public uint? source_id { get; set; }
    }
}
