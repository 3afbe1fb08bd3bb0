namespace CalroVex.Utils
{
    /// <summary>
    /// Interface for managing dirty state flag
    /// </summary>
    public interface IDirty
    {
        /// <summary>
        /// Is the Dirty flag set?
        /// </summary>
        bool Dirty { get; set; }
    }

}
