/*
 * Callback that receives a PropertyDescriptionAttributes instance and returns nothing.
 */
namespace CalroVex.Utils.PropertyHandling
{
    public delegate void DynamicAttributesProvider(PropertyDescriptionAttributes propertyAttributes);
}
