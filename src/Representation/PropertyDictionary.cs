using System.Collections.Generic;
using System.Diagnostics.Contracts;
using UnityEngine;

namespace JalteNia.Assistant.Representation {

	/// <summary>
	///   Default implementation of a collection of properties.
	/// </summary>
	public class PropertyDictionary : IPropertyDictionary {
		private IDictionary<string, IProperty> properties = new Dictionary<string, IProperty>();

		public PropertyDictionary() {}


		/// <summary>
		///   Get the property with the given name.
		///   If multiple properties with the given name exist, it is undefined (up to the implementer) which
		///   will be returned.
		///
		///   Throws an exception if no property with the given name exists.
		/// </summary>
		/// <param name="name">Name of the property to get</param>
		/// <returns>The value of the property</returns>
		public IProperty Get(string name) {
			return this.properties[name];
		}



		/// <summary>
		///   Try to get a property (with any type) by the given name.
		/// </summary>
		/// <param name="name">Name of the property to get</param>
		/// <param name="property">Property with the given name (or null if no such property exists)</param>
		/// <returns>Whether a property with the given name exists</returns>
		public bool TryGet(string name, out IProperty property) {
			return this.properties.TryGetValue(name, out property);
		}



		/// <summary>
		///   Set a given property.
		/// </summary>
		/// <param name="val">Property to set</param>
		public void Set(IProperty val) {
			this.properties[val.ID] = val;
		}



		/// <summary>
		///   Remove a property with the given name (if it exists).
		/// </summary>
		/// <param name="name">Name of the property to remove</param>
		/// <returns>Whether a property with the given name was removed</returns>
		public bool Remove(string name) {
			return this.properties.Remove(name);
		}



		/// <summary>
		///   Get the property with the given name and expected type.
		///
		///   Throws an exception if no property with the given name exists.
		/// </summary>
		/// <param name="name">Name of the property to get</param>
		/// <returns>Value of the property with the expected type,
		/// or null if it is not of the expected type</returns>
		public T Get<T>(string name) where T : IProperty {
			IProperty property = this.Get(name);
			if (property is T) {
				return (T)property;
			}
			else {
				return default(T);
			}
		}



		/// <summary>
		///   Try to get a property of the given type.
		/// </summary>
		/// <param name="val">Property of given type (or null if no such type exists)</param>
		/// <returns>Whether a property of the given type exists</returns>
		public bool TryGet<T>(string name, out T val) {
			if (!this.TryGet(name, out IProperty property)) {
				val = default(T);
				return false;
			}
			if (property is T) {
				val = (T) property;
				return true;
			} else {
				val = default(T);
				return false;
			}
		}



		/// <summary>
		///   Convenience method for <c>Set(IProperty val)</c>)
		/// </summary>
		public void Set<T>(T val) where T : IProperty{
			this.Set((IProperty) val);
		}



		/// <summary>
		///   Convenience method for <c>Remove(string name)</c>
		///   (type parameter is ignored).
		/// </summary>
		public bool Remove<T>(string name) where T : IProperty{
			return this.Remove(name);
		}



		/// <summary>
		///   Check whether a given property exists
		/// </summary>
		/// <param name="name">Name of the property</param>
		/// <returns>Whether the property exists in the collection</returns>
		[Pure]
		public bool Contains(string name) {
			return this.properties.ContainsKey(name);
		}



		/// <summary>
		///   Get a list of all properties.
		/// </summary>
		/// <returns>The list of properties</returns>
		public IEnumerable<IProperty> All() {
			return this.properties.Values;
		}



		/// <summary>
		///   Copy all properties from another property dictionary.
		/// </summary>
		/// <param name="other">The other property dictionary</param>
		public void AddAll(IPropertyDictionary other) {
			foreach (IProperty property in other.All()) {
				this.Set(property);
			}
		}
	}
}
