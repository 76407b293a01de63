using System;
using System.Collections.Generic;
using System.Linq;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public partial class StreamingAssetsProjectLoader
	{
		/// <summary>
		///   The scene files named in a project's directory index, one a line; like a listed folder,
		///   only the .json files.
		/// </summary>
		private static IEnumerable<string> SplitIntoFileList(string dirIndexString)
		{
			return dirIndexString
				.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(line => line.Trim())
				.Where(line => line.EndsWith(".json", StringComparison.OrdinalIgnoreCase));
		}
	}
}
