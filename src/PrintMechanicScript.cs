/*
 * Runs a tile stage as a game state. It owns a tile container and adds up the percentage values
 * the container passes up through OnTileDestroyed. Once the container has scrolled out of view,
 * IsFinished awards a share of maxScorePossible to the score controller.
 */
using UnityEngine;

public class PrintMechanicScript : MonoBehaviour, GameStateControllerScript.IGameStateScript {

	public Sprite revealedImage;
	public Sprite tileImage;

	public float percentComplete = 0f;
	public int maxScorePossible;

	public bool IsFinished {
		get {
			var tileContainer = TileContainer.GetComponent<TileContainerScript>();
			bool isFinished = tileContainer.AllTilesAreInvisible();

			if (isFinished)
			{
				var scoreController = FindObjectOfType<ScoreControllerScript>();
				// The award rounds up: with maxScorePossible 500 and percentComplete 33.3, 500 ×
				// 0.333 = 166.5 becomes 167. Each read that finds the tiles gone calls
				// ChangeScore.
				scoreController.ChangeScore(Mathf.CeilToInt(maxScorePossible * (percentComplete / 100f)));
			}

			return isFinished;
		}
	}

	private GameObject TileContainer { get; set; }

	public void SetupContainer()
	{
		percentComplete = 0f;
		TileContainer = (GameObject) Instantiate(Resources.Load("Spawners/PrintMechanicAdditionalResources/TileContainer"));
		TileContainer.GetComponent<TileContainerScript>().OneTimeSetup(tileImage, revealedImage, this.gameObject);
	}

	public void SetTileImage(Sprite image)
	{
		TileContainer.GetComponent<TileContainerScript>().SetTileImage(image);
	}

	public string ScriptName {
		get { return "PrintMechanic"; }
	}

	public void Init()
	{
		// The container is built on the first Init and reused by later Inits.
		if (TileContainer == null)
		{
			SetupContainer();
		}
		TileContainer.GetComponent<TileContainerScript>().Init();
	}

	public void Invoke ()
	{
		TileContainer.GetComponent<TileContainerScript>().Invoke();
	}

	public void Reset ()
	{
		percentComplete = 0f;
		TileContainer.GetComponent<TileContainerScript>().Reset();
	}

	public void OnTileDestroyed(float value) {
		percentComplete += value;
	}	
}
