using System;

namespace CalroVex.Utils.PropertyHandling
{
	/// <summary>
	/// Defines an attribute for categorizing localized properties in a Windows Forms <see cref="System.Windows.Forms.PropertyGrid"/>,
	/// using display strings that are obtained from string resources.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The ordering of the properties within a category is determined by declaration order in the object.
	/// </para>
	/// </remarks>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class LocalizedCategoryAttribute : Attribute
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="LocalizedCategoryAttribute"/> instance, specifying the category string pool name.
		/// </summary>
		/// <param name="categoryStringPoolName">The name of the category string pool.</param>
		public LocalizedCategoryAttribute([System.ComponentModel.Localizable(false)] string categoryStringPoolName)
		{
			// The pool name is kept as given and not resolved here.
			CategoryStringPoolName = categoryStringPoolName;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the category string pool name.
		/// </summary>
		/// <value>The category string pool name.</value>
		public string CategoryStringPoolName
		{
			get;
			private set;
		}
		/// <summary>
		/// Gets or sets the order of the category.
		/// </summary>
		/// <value>The order of the category.</value>
		/// <exception cref="ArgumentOutOfRangeException">The value is less than 0.</exception>
		public int CategoryOrder
		{
			get
			{
				return(_categoryOrder);
			}
			set
			{
				// Zero is a valid order. Only negative values throw, and the stored order is then
				// unchanged.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(@"value", value, utilResources.LocalizedCategoryAttribute_CategoryOrder_The_category_order_must_be_positive_);
				}
				_categoryOrder = value;
			}
		}

		#endregion

		/// <summary>
		/// When CategoryOrder is never set, this stays 0.
		/// </summary>
		private int _categoryOrder;

	}
}
