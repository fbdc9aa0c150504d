using System;

namespace ZENTARELSupport
{
	public class General
	{
		/// <summary>The number that s holds, 0 when it holds none.</summary>
		public static int ToInt32(string s)
		{
			// Malformed or out-of-range text also gives 0, the same as "0".
			try
			{
				return Convert.ToInt32(s);
			}
			catch (Exception)
			{
				return 0;
			}
		}
	}
}
