namespace TALROLOR {
	/// <summary>
	/// The currency an analytics item is paid with.
	/// </summary>
	public enum CurrencyType {
		NONE
	}
}
