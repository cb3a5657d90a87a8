using System.Diagnostics;

namespace BelbeRo.Models
{
    public class ColumnsValue : AColumns
    {
        public ushort lib { get; set; }
        public uint id { get; set; }
        public uint master_id { get; set; }
        public ushort row { get; set; }
        public byte column { get; set; }
        public string field { get; set; }
        public string type { get; set; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? _value1 = null;
        public double? value_1 { get => _value1; set => _value1 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? _value2 = null;
        public double? value_2 { get => _value2; set => _value2 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? _value3 = null;
        public double? value_3 { get => _value3; set => _value3 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double? _value4 = null;
        public double? value_4 { get => _value4; set => _value4 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort? _lib1 = null;
        public ushort? lib_1 { get => _lib1; set => _lib1 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint? _id1 = null;
        public uint? id_1 { get => _id1; set => _id1 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort? _lib2 = null;
        public ushort? lib_2 { get => _lib2; set => _lib2 = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint? _id2 = null;
        public uint? id_2 { get => _id2; set => _id2 = value; }
    }
}
