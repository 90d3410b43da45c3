/*
 * Loads a level through a temporary LevelLoader object that survives scene loads. It adds
 * "LoadingScene", waits one frame, then adds the requested level and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour
{ 
    public static void Load(string LevelName)
    {
        GameObject levelLoader = new GameObject("LevelLoader");
        LevelLoader tempLoader = levelLoader.AddComponent<LevelLoader>();
        tempLoader.StartCoroutine(tempLoader.InnerLoad(LevelName));
    }

    static bool isRunning = true;

    private IEnumerator InnerLoad(string LevelName)
    {
        DontDestroyOnLoad(gameObject);
        Application.LoadLevelAdditive("LoadingScene");
        // LoadingScene gets one frame before the requested level is added.
        yield return null;
        Application.LoadLevelAdditive(LevelName);
        Destroy(this.gameObject);
        isRunning = false;
    }
}
