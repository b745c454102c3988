/*
 * Process-wide static state that the scripts read and write: the sound switch, the current scene
 * and game state, the score, and the project name used in the feedback mail subject.
 */
using UnityEngine;

public class GameModel : MonoBehaviour {

    public static int _mScore;

    //boolean.
    public static bool mFrameAdShow ;


	public static string PROJECT_NAME = "Talking Cat Madam";
	public static bool _isSoundEnabled=true;


	public enum GameScene
	{
		Menu = 1, 
		About = 2, 
		Score = 3, 
		GamePlay = 4,
		Scene = 5
	};
	/// <summary>
	/// ClassChooser sets Scene when a load is requested and Menu when Escape is pressed.
	/// </summary>
	public static GameScene _GameScene=GameScene.Menu;

    public enum GameState
    {
        GameStateStanding = 0,
        GameStatePlaying = 1,
        GameStatePaused = 2,
        GameStateCompleted = 3,
        GameStateGameOver = 4,
        GameStateLevelFailed = 5
    }
    public static GameState _GameState;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
