using System;

namespace JalteNia.Assistant.Representation {
	/// <summary>
	///   Factory for <c>IProperty</c> objects.
	/// </summary>
	public static class PropertyFactory {

		/// <summary>
		///   Create a <c>IProperty</c> object of the given type with the given name.
		/// </summary>
		/// <param name="type">Type of the property to construct</param>
		/// <param name="name">Name of the property to construct</param>
		/// <param name="propertyValue">Value of the property to construct</param>
		/// <returns>IProperty with the given name</returns>
		/// <exception cref="InvalidOperationException">If the given property type is unknown</exception>
		public static IProperty OfType(PropertyType type, string name, string propertyValue) {
			switch (type) {
				case PropertyType.String:
					return new StringProperty(name, propertyValue);
				case PropertyType.Int:
					return new IntProperty(name, propertyValue);
				case PropertyType.Double:
					return new DoubleProperty(name, propertyValue);
				case PropertyType.Bool:
					return new BoolProperty(name, propertyValue);
				case PropertyType.Expression:
					return new ExpressionProperty(name, propertyValue);
				case PropertyType.Variable:
					return new VariableProperty(name, propertyValue);
				case PropertyType.Choices:
					return new ChoicesProperty(name, propertyValue);
				case PropertyType.Conditional:
					return new ConditionalProperty(name, propertyValue);
				case PropertyType.LayoutObject:
					return new LayoutObjectProperty(name, propertyValue);
				case PropertyType.StringExpression:
					return new StringExpressionProperty(name, propertyValue);
				default:
					throw new InvalidOperationException("Error: no factory method set up for property type " + type);
			}
		}
	}
}
