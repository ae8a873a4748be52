/// <summary>
/// The four peeks of the main menu's mouse character
/// </summary>
public enum MouseCharAnimation
{
	PeekFromRight,
	PeekFromLeft,
	PeekFromTop,
	PeekFromBottom
}
