using System;

namespace CalroVex.Utils
{
    /// <summary>
    /// Interface for instrument parameters returned from ExtractOutputFromTAFile
    /// </summary>
    public class ParameterInformation : IParameterInformation
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Parameter's unique ID
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// parameter resource Id, multiple languages supported.
        /// </summary>
        public string ResourceId { get; set; }

        /// <summary>
        /// Parameter is marked as a section if true.
        /// </summary>
        public bool IsSection { get; set; }

        /// <summary>
        /// Parameters that are not visible are marked with value false.
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Expose via the debugger
        /// </summary>
        /// <returns>String, showing IParameter interface properties</returns>
        public override string ToString()
        {
            // Debugger display of all fields; null strings show as empty.
            return "Name=" + this.Name +
                ",Value=" + this.Value +
                ",Id=" + this.Id.ToString() +
                ",ResourceId=" + this.ResourceId +
                ",IsSection=" + this.IsSection.ToString() +
                ",IsVisible=" + this.IsVisible.ToString();
        }
    }
}
