using System;

namespace CalroVex.Utils
{
    /// <summary>
    /// Interface for scalars returned from ExtractOutputFromTAFile
    /// </summary>
    public class ScalarExtracted
    {
        /// <summary>
        /// TAScalar Id
        /// </summary>
        public Guid ScalarId { get; set; }

        /// <summary>
        /// Text of the TAScalar
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Expose via the debugger
        /// </summary>
        /// <returns>String, showing IScalar interface properties.</returns>
        public override string ToString()
        {
            // For debugger display only; a null Text shows as empty.
            return "ScalarId=" + this.ScalarId.ToString() + ", Text=" + this.Text;
        }
    }
}
