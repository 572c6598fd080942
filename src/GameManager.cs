/// <summary>
/// Keeps the game's state and plays the sound of each state change.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	public enum SoundState
	{
		NONE,
		NEIGHSOUND,
		BEAGLESOUND,
		THREE,
		TWO,
		ONE,
		GOSOUND,
		DOOROPENING,
		BUTTONCLICKSOUND
	}

	public enum GameState
	{
		GAMEPLAY,
		PAUSEMENU
	}

	public GameState currentGameState;

	public void ChangeState(SoundState sound)
	{
		if (sound != SoundState.NONE)
		{
			SingeltonBase<SoundManager>.Instance.PlaySound(sound);
		}
	}

	public void ChangeState(SoundState sound, GameState state)
	{
		ChangeState(sound);
		currentGameState = state;
		// The pause menu is silent until resume unmutes sound and music.
		if (state == GameState.PAUSEMENU)
		{
			SingeltonBase<SoundManager>.Instance.MuteSoundAndMusic();
		}
	}
}
