using System.Globalization;

namespace TALROLOR.UI
{
	/// <summary>
	/// A number shown with its thousands separated.
	/// </summary>
	public class LocalizedInteger
	{
		readonly int value;

		public LocalizedInteger(int value)
		{
			this.value = value;
		}

		public override string ToString()
		{
			return value.ToString("N0", CultureInfo.InvariantCulture);
		}
	}
}
