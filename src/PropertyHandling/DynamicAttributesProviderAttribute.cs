using System;
using System.Reflection;
using CalroVex.CommonComponents.General;

namespace CalroVex.Utils.PropertyHandling
{

    /// <summary>
    /// Defines a dynamic attributes provider.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The dynamic attributes provider method should look like a standard property get accessor, returning
    /// an array of <see cref="System.Attribute">attributes</see>.
    /// </para>
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DynamicAttributesProviderAttribute : Attribute
    {

        #region Constructors

        /// <summary>
        /// Creates a new <see cref="DynamicAttributesProviderAttribute"/> instance, specifying the name of
        /// the dynamic attributes provider.
        /// </summary>
        /// <param name="dynamicAttributesProviderName">The name of the dynamic attributes provider.</param>
        public DynamicAttributesProviderAttribute([System.ComponentModel.Localizable(false)] string dynamicAttributesProviderName)
        {
            // The name is not checked here. A null name only fails later, when Type.GetMethod is
            // called with it.
            _dynamicAttributesProviderName = dynamicAttributesProviderName;
        }

        /// <summary>
        /// Gets the dynamic attributes provider for the specified target.
        /// </summary>
        /// <param name="target">The target to get the dynamic attributes provider for.</param>
        /// <returns>The dynamic attributes provider, or null if there is no dynamic attributes provider of the specified name for the target.</returns>
        /// <exception cref="ArgumentNullException">The target is null.</exception>
        public MethodInfo GetDynamicAttributesProvider(object target)
        {
            // The check runs first because GetType below needs an instance.
            CheckParameter.ForNull(target, null);

            // The lookup uses the runtime type of the target, so a provider declared on a derived
            // class is found even through a base-typed reference.
            Type type = target.GetType();
            // Only public methods match this overload. It returns null when there is none and
            // throws AmbiguousMatchException when the name is overloaded.
            return type.GetMethod(_dynamicAttributesProviderName);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the dynamic attributes provider.
        /// </summary>
        /// <value>The name of the dynamic attributes provider.</value>
        public string DynamicAttributesProviderName
        {
            get
            {
                return (_dynamicAttributesProviderName);
            }
        }

        #endregion

        #region Fields

        private readonly string _dynamicAttributesProviderName;

        #endregion

    }
}
