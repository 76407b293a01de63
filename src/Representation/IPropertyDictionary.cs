/*
 * A property store keyed by name, with untyped and generic get, try-get, set and remove, a
 * membership test, enumeration and bulk copy from another dictionary.
 */
using System.Collections.Generic;

namespace JalteNia.Assistant.Representation {

	/// <summary>
	///   A collection of properties, keyed by their IDs.
	/// </summary>
	public interface IPropertyDictionary {
		IProperty Get(string name);

		bool TryGet(string name, out IProperty property);

		void Set(IProperty val);

		bool Remove(string name);

		T Get<T>(string name) where T : IProperty;

		bool TryGet<T>(string name, out T val);

		void Set<T>(T val) where T : IProperty;

		bool Remove<T>(string name) where T : IProperty;

		bool Contains(string name);

		IEnumerable<IProperty> All();

		void AddAll(IPropertyDictionary other);
	}



	public interface IProperty {
		string ID { get; }

		/// <summary>
		///   The property's value as text.
		/// </summary>
		string Val { get; }
	}



	/// <summary>
	/// Each kind matches a property class of the same name, for example Choices and
	/// ChoicesProperty, and that class parses the value's text.
	/// </summary>
	public enum PropertyType {
		String,
		Int,
		Double,
		Bool,
		Expression,
		Variable,
		Choices,
		Conditional,
		LayoutObject,
		StringExpression
	}
}
