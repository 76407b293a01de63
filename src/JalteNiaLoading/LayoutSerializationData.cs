/*
 * Plain data shapes for a layout and the objects on it. A layout keeps its nodes in LayoutObjects,
 * and each node names its parent by the string ParentName rather than by reference.
 */
using System.Collections.Generic;
using UnityEngine;

using static JalteNia.Assistant.JalteNiaTypes.ObjectControl;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class LayoutSerializationData
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string Title { get; set; }
		public Vector3 Position { get; set; }
		public string Background { get; set; }
		/// <summary>
		/// The list starts empty rather than null, so a layout given no objects can be iterated at
		/// once.
		/// </summary>
		public List<LayoutNodeSerializationData> LayoutObjects { get; set; } = new List<LayoutNodeSerializationData>();
	}

	public class LayoutNodeSerializationData
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public ObjectType ObjectType { get; set; }
		public string ParentName { get; set; }
		public Vector3 Position { get; set; }
		public Vector2 Size { get; set; }
		public double Rotation { get; set; }
		public string Color { get; set; }
		public string Image { get; set; }
		public string Text { get; set; }
		public string TextColor { get; set; }
		public int FontSize { get; set; }
		public double Value { get; set; }
		public bool Locked { get; set; }
		public bool Visible { get; set; }
	}
}
