namespace BelbeRo.Models
{
    /// <summary> Abstract Columns </summary>
    public abstract class AColumns
    {
        /// <summary> Constructor </summary>
        protected AColumns()
        {
        }
    }
}
