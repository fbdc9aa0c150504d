using System.Collections;
using System.IO;

namespace ZENTARELSupport
{
	/// <summary>
	/// The visual tool's settings file (visual.cfg): a "key=value" line each.
	/// </summary>
	public class VisualConfigFile
	{
		private Hashtable values = new Hashtable();

		/// <summary>Reads the file; a missing file leaves no values.</summary>
		public void Load(string path)
		{
			// Emptied first, so a reload keeps no key from an earlier file.
			values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int equal = line.IndexOf('=');
				// Lines without '=' or starting with it are skipped. The value is everything after
				// the first '=', so it may contain '='. A repeated key keeps its last value.
				if (equal > 0)
					values[line.Substring(0, equal).Trim()] = line.Substring(equal+1).Trim();
			}
		}

		/// <summary>The value of key, "" when the file has none.</summary>
		public string GetValue(string key)
		{
			// A missing key and an empty value both give "".
			return values.Contains(key) ? (string)values[key] : "";
		}
	}
}
