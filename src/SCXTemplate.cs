using System.IO;

namespace MireTix
{
	/// <summary>
	/// The empty SCX show file that an export fills: its EVENTS table (PAN, TILT, HH, MM, SS, FF, PFT, POS, QTY,
	/// CAL, DUR, VISUALREFERENCE). A real SCX file is a Jet (Access) database; this one is in the store that
	/// the Jet stand-in reads (SQLite), kept in SCXTemplate.scx.
	/// </summary>
	public class SCXTemplate
	{
		/// <summary>
		/// Read once, when the class is first used; every export shares this one array.
		/// </summary>
		public static byte[] content = Read();

		private static byte[] Read()
		{
			// The resource name is the default namespace plus the file name, so renaming or moving
			// SCXTemplate.scx changes it.
			using (Stream stream = typeof(SCXTemplate).Assembly.GetManifestResourceStream("MireTix.SCXTemplate.scx"))
			{
				byte[] bytes = new byte[stream.Length];
				stream.Read(bytes, 0, bytes.Length);
				return bytes;
			}
		}
	}
}
