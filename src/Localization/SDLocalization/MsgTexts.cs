using System;
using System.Globalization;
using System.Resources;

namespace Localization.SDLocalization
{
	/// <summary>
	/// The texts of a window in the user's language: the resources named messageFileName
	/// (English, with satellite assemblies for other languages).
	/// </summary>
	public class MsgTexts
	{
		/// <summary>
		/// Appended to "Localization.SDLocalization." to form the resource base name, so it must be
		/// set before getMessage.
		/// </summary>
		public string messageFileName = "";
		private CultureInfo culture = CultureInfo.InvariantCulture;

		/// <summary>Chooses the language by its culture name ("fr", "de-DE"); an unknown one leaves English.</summary>
		public void language(string name)
		{
			try
			{
				// Unknown culture names raise an ArgumentException subclass, and so does null.
				culture = new CultureInfo(name);
			}
			catch (ArgumentException)
			{
				culture = CultureInfo.InvariantCulture;
			}
		}

		/// <summary>
		/// Returns null for a key found in no culture on the fallback chain.
		/// </summary>
		public string getMessage(string key)
		{
			ResourceManager resources = new ResourceManager("Localization.SDLocalization." + messageFileName, typeof(MsgTexts).Assembly);
			return resources.GetString(key, culture);
		}
	}
}
