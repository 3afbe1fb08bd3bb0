using System;

namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Thrown by a property setter when the value lies outside the property's range. The property
    /// grid shows MessageOnly in a box titled Title.
    /// </summary>
    public class PropertyValueOutOfRangeException : Exception
    {
        public PropertyValueOutOfRangeException(string title, string message)
            : base(title + ": " + message)
        {
            Title = title;
            MessageOnly = message;
        }

        public string Title { get; private set; }

        /// <summary>
        /// The message without the title that Message begins with.
        /// </summary>
        public string MessageOnly { get; private set; }
    }
}
