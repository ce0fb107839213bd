using System.IO;

namespace TeltaTro.Engine
{
	/// <summary>
	/// Gives the text of a resource in one of the engine's string tables.
	/// </summary>
	internal interface IResources
	{
		string GetTableString(string table, string resName);
	}

	/// <summary>
	/// Reads the string tables embedded in this library, one resName=text line per resource.
	/// A missing table or resource gives null.
	/// </summary>
	internal class EngineResources : IResources
	{
		public string GetTableString(string table, string resName)
		{
			using (Stream stream = typeof(EngineResources).Assembly.GetManifestResourceStream(table))
			{
				if (stream == null)
				{
					return null;
				}
				StreamReader reader = new StreamReader(stream);
				string prefix = resName + "=";
				for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
				{
					if (line.StartsWith(prefix, System.StringComparison.Ordinal))
					{
						return line.Substring(prefix.Length);
					}
				}
				return null;
			}
		}
	}
}
