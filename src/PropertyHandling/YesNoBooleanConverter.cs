namespace CalroVex.Utils.PropertyHandling
{
    /// <summary>
    /// Boolean converter that displays localized Yes/No values.
    /// </summary>
    public class YesNoBooleanConverter : LocalizedBooleanConverter
    {
        /// <summary>
        /// The display strings come from the YesNo_True and YesNo_False resources, in the resource
        /// culture that is current when the converter is constructed.
        /// </summary>
        public YesNoBooleanConverter()
            : base(utilResources.ResourceManager, utilResources.Culture, @"YesNo_True",
                                                                @"YesNo_False")
        { }
    }}
