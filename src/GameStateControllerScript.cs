/*
 * Runs a list of game-state scripts one at a time. Each frame, Update invokes the current script.
 * When that script reports it is finished, the controller moves to the next index, and past the
 * end it wraps to loopBackToElementIndex. Every switch first sets each BackgroundScript found at
 * Start to a sprite set chosen from the new script's name. Scripts whose names contain
 * "RombieRave" also start and stop the player's unlimited ammo.
 */
using UnityEngine;

public class GameStateControllerScript : MonoBehaviour {
	[System.Serializable]
	public class GameStateScriptContainer : IUnifiedContainer<IGameStateScript> {}; 

	public interface IGameStateScript{
		string ScriptName {get;}

		bool IsFinished {get;}

		void Init();

		void Invoke();

		void Reset();
	}

	/// <summary>
	/// Matches on substrings of the target script's name. "RombieRave" is checked before "Intro"
	/// and "Boss", and those two clear the sprite. Any other name gets backgroundSprites. Null
	/// background entries are skipped.
	/// </summary>
	void SetBackgroundSprites(int newIndex){
		for (int i = 0; i < BackgroundScriptObjects.Length; i++) {
			if(BackgroundScriptObjects[i] != null){
				if (gameStateScripts[newIndex].Result.ScriptName.Contains("RombieRave")){
					BackgroundScriptObjects[i].SetSprite(BackgroundScriptObjects[i].rombieRaveSprites);
				} else if (gameStateScripts[newIndex].Result.ScriptName.Contains("Intro") ||
						   gameStateScripts[newIndex].Result.ScriptName.Contains("Boss") ){
					BackgroundScriptObjects[i].SetSprite(null);
				} else {
					BackgroundScriptObjects[i].SetSprite(BackgroundScriptObjects[i].backgroundSprites);
				}
			}
		}
	}

	void GoToScript(int newIndex, bool reset = true){

		// With 4 scripts and loopBackToElementIndex 1, finishing index 3 requests 4. The call
		// recurses to index 1, and that recursive call resets the outgoing script.
		if (newIndex >= gameStateScripts.Length) {
			SetBackgroundSprites(loopBackToElementIndex);
			GoToScript(loopBackToElementIndex);
			return;
		}
        SetBackgroundSprites(newIndex);
		
		timeAccumulator = 0;
		
		if (reset) {
			// Resets the script being left, not the new one, because currentScriptIndex still
			// holds the old index here. Start passes false because nothing has run before index 0.
			gameStateScripts[currentScriptIndex].Result.Reset();
		}
				
		currentScriptIndex = newIndex;
	}
	
	void GotoNextScript(){
		GoToScript(currentScriptIndex+1);
	}
	
	public GameStateScriptContainer[] gameStateScripts;
    public int loopBackToElementIndex;

	int currentScriptIndex;
	float timeAccumulator;
	
	void Awake () {

	}
	
	void Start () {
		BackgroundScriptObjects = FindObjectsOfType(typeof(BackgroundScript)) as BackgroundScript[];

		// Start calls Init on every script and enters index 0 only when no level is loading.
		if (!Application.isLoadingLevel) {
			foreach (var scriptContainer in gameStateScripts)
				scriptContainer.Result.Init();
				
			GoToScript(0, false);
		}
	}

    private BackgroundScript[] BackgroundScriptObjects;
    private Sprite[] oldSprites;
	
	void Update () {

		timeAccumulator += Time.deltaTime;

        if (playerScript == null)
        {
            playerScript = FindObjectOfType<PlayerScript>();
        }
		
		// The finish check runs before Invoke, so the next script is invoked in the same frame it
		// becomes current.
		if (gameStateScripts[currentScriptIndex].Result.IsFinished){
			if (gameStateScripts[currentScriptIndex].Result.ScriptName.Contains("RombieRave"))
                playerScript.StopUnlimitedAmmo();
			
			GotoNextScript();
		}
		gameStateScripts[currentScriptIndex].Result.Invoke();

        // This runs on every frame where a RombieRave script is current and the player's
        // unlimitedAmmoActive flag is false. It resets background positions and starts unlimited
        // ammo.
        if (gameStateScripts[currentScriptIndex].Result.ScriptName.Contains("RombieRave") && !playerScript.unlimitedAmmoActive)
        {
            var backgroundController = FindObjectOfType<BackgroundControllerScript>();
            if (backgroundController != null)
            {
                backgroundController.ResetBackgroundPositions(0.1f);
            }
            playerScript.StartUnlimitedAmmo(true);
        }

		
	}

    private PlayerScript playerScript;
}
