/*
 * Cell row under a master_id: value_1 to value_4 are optional doubles, and lib_1/id_1 and
 * lib_2/id_2 are optional pairs typed like this row's own lib and id.
 */
namespace BelbeRo.Models
{
    public class ColumnsValue : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        public uint master_id { get; set; }
        /// <summary>
        /// Being a ushort and a byte, row and column address at most 65,536 rows by 256 columns.
        /// </summary>
        public ushort row { get; set; }
        public byte column { get; set; }
        public string field { get; set; }
        public string type { get; set; }
        public double? value_1 { get; set; }
        public double? value_2 { get; set; }
        public double? value_3 { get; set; }
        public double? value_4 { get; set; }
        public ushort? lib_1 { get; set; }
        public uint? id_1 { get; set; }
        public ushort? lib_2 { get; set; }
        public uint? id_2 { get; set; }
    }
}
