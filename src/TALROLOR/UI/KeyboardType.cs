/*
 * Lists on-screen keyboard layouts a text input can request, with Default first.
 */
namespace TALROLOR.UI
{
	public enum KeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress
	}
}
