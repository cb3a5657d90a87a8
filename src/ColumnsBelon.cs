/*
 * Property bag derived from AColumns with no behavior of its own. It carries three lib/id pairs
 * (lib/id, lib_a/id_a, lib_b/id_b) and four optional doubles, so it can serve as T in the response
 * wrappers.
 */
namespace BelbeRo.Models
{
    public class ColumnsBelon : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        /// <summary>
        /// parent_id and depth are nullable, so an unset value stays null rather than reading as
        /// zero.
        /// </summary>
        public uint? parent_id { get; set; }
        public byte? depth { get; set; }
        public uint sort { get; set; }
        public uint level { get; set; }
        public ushort nature { get; set; }
        public string code { get; set; }
        public ushort? lib_a { get; set; }
        public uint? id_a { get; set; }
        public ushort? lib_b { get; set; }
        public uint? id_b { get; set; }
        public byte? sex { get; set; }
        public double? value_a { get; set; }
        public double? value_b { get; set; }
        public double? value_c { get; set; }
        public double? value_d { get; set; }
        /// <summary>
        /// ratio is a required byte from 0 to 255, while flag is a byte that may be null.
        /// </summary>
        public byte ratio { get; set; }
        public uint confirmed { get; set; }
        public uint count { get; set; }
        public byte? flag { get; set; }
    }
}
