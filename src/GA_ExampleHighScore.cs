using UnityEngine;




public class GA_ExampleHighScore : MonoBehaviour
{
	//--------------------------------------
	// PRIVATE VARIABLES
	//--------------------------------------
	
	private static int _score;
	
	private static int _highScore;
	
	private static bool _gameOver;
	
	
	
	//--------------------------------------
	// PUBLIC METHODS
	//--------------------------------------
	
	// Adds to the round's score; nothing counts once the round has ended.
	public static void AddScore( int score, string targetName, Vector3 position )
	{
		if ( !_gameOver )
		{
			_score += score;
		}
	}
	
	// Ends the round and keeps the high score.
	public static void GameOver( Vector3 position )
	{
		_gameOver = true;
		if ( _score > _highScore )
		{
			_highScore = _score;
		}
	}
	
	
	
	//-----------------------------------------------------
	//
	// UNITY
	//
	//-----------------------------------------------------
	
	// A new round starts with the level.
	void Awake()
	{
		_score = 0;
		_gameOver = false;
	}
	
	void OnGUI()
	{
		GUI.Label( new Rect( 10, 10, 200, 30 ), "Score: " + _score );
		GUI.Label( new Rect( 10, 40, 200, 30 ), "High Score: " + _highScore );
	}
}
