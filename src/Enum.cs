/// <summary>
/// Names the two trivia canvases that TriviaUIHandler.ShowCanvas switches between.
/// </summary>
public class Enum
{
    public enum TriviaScreenUI { MainGameUI, GameOverUI }
}
