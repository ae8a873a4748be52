/// <summary>
/// Sound effects, on or off
/// </summary>
public static class Sound
{
	public static bool Enabled = true;
	
	public static void Toggle()
	{
		Enabled = !Enabled;
	}
}
