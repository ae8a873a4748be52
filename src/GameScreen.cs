/// <summary>
/// The screens a transition comes from
/// </summary>
public enum GameScreen
{
	None,
	PlayButton,
	About,
	GameComplete
}
