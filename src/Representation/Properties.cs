using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalteNia.Assistant.JalteNiaTypes;

namespace JalteNia.Assistant.Representation {

	public abstract class Property : IProperty {
		protected Property(string id, string val) {
			ID = id;
			Val = val;
		}

		public string ID { get; private set; }

		public string Val { get; private set; }
	}



	public class StringProperty : Property {
		public StringProperty(string id, string val) : base(id, val) {}
	}



	public class VariableProperty : Property {
		public VariableProperty(string id, string val) : base(id, val) {}
	}



	public class StringExpressionProperty : Property {
		public StringExpressionProperty(string id, string val) : base(id, val) {}
	}



	public class LayoutObjectProperty : Property {
		public LayoutObjectProperty(string id, string val) : base(id, val) {}
	}



	public class IntProperty : Property {
		public IntProperty(string id, int val) : base(id, val.ToString(CultureInfo.InvariantCulture)) {
			IntValue = val;
		}

		public IntProperty(string id, string val) : this(id, int.Parse(val, CultureInfo.InvariantCulture)) {}

		public int IntValue { get; private set; }
	}



	public class DoubleProperty : Property {
		public DoubleProperty(string id, double val) : base(id, val.ToString(CultureInfo.InvariantCulture)) {
			DoubleValue = val;
		}

		public DoubleProperty(string id, string val) : this(id, double.Parse(val, CultureInfo.InvariantCulture)) {}

		public double DoubleValue { get; private set; }
	}



	public class BoolProperty : Property {
		public BoolProperty(string id, bool val) : base(id, val ? "true" : "false") {
			BoolValue = val;
		}

		/// <summary>
		///   Reads "true" or "false" in any case.
		/// </summary>
		public BoolProperty(string id, string val) : this(id, bool.Parse(val)) {}

		public bool BoolValue { get; private set; }
	}



	public class ExpressionProperty : Property {
		/// <summary>
		///   Parses the text into Root: an expression, or else a string expression.
		/// </summary>
		public ExpressionProperty(string id, string val) : base(id, val) {
			this.FromString(val);
		}

		public IOperand Root { get; set; }
	}



	/// <summary>
	///   One entry of a choice or an if node. Its last field is the key of the script node it
	///   leads to, negative where it leads nowhere.
	/// </summary>
	public class IndexedEntry {
		public IndexedEntry(string[] fields) {
			Index = new IntProperty("index", fields[fields.Length - 1]);
		}

		public IntProperty Index { get; private set; }

		public static List<IndexedEntry> Split(string val, string entrySeparator, string fieldSeparator) {
			return val.Split(new[] { entrySeparator }, StringSplitOptions.RemoveEmptyEntries)
				.Select(entry => new IndexedEntry(entry.Split(new[] { fieldSeparator }, StringSplitOptions.None)))
				.ToList();
		}
	}



	public class ChoicesProperty : Property {
		/// <summary>
		///   Entries are separated by ChoiceStateNode's large gap, their fields by its small gap.
		/// </summary>
		public ChoicesProperty(string id, string val) : base(id, val) {
			var separators = new ChoiceStateNode();
			Choices = IndexedEntry.Split(val, separators.largeGapString, separators.smallGapString);
		}

		public IEnumerable<IndexedEntry> Choices { get; private set; }
	}



	public class ConditionalProperty : Property {
		/// <summary>
		///   Entries are separated by IfStateNode's large gap, their fields by its small gap.
		/// </summary>
		public ConditionalProperty(string id, string val) : base(id, val) {
			var separators = new IfStateNode();
			Branches = IndexedEntry.Split(val, separators.largeGapString, separators.smallGapString);
		}

		public IEnumerable<IndexedEntry> Branches { get; private set; }
	}
}
