/*
 * Shows the coin balance as "x<count>" in a GUIText sized and offset by screen height. The static
 * Coins property stores the value and writes the text through the static instance, so Coins can
 * only be set after Start has assigned instance. Start and ForceUpdate read the "coins" item from
 * IAP. On failure, Start logs and shows 0, while ForceUpdate logs and keeps the old value.
 */
using UnityEngine;
using SELDANOR.Compatibility.Platform;

public class CoinCountScript : MonoBehaviour
{
    private static int _coins;

    // This will allow other objects to send messages to this object easily.
    public static CoinCountScript instance;
    public Vector2 ratio = Vector2.zero;
    public Vector2 targetOffset = Vector2.zero;

    public static int Coins
    {
        get { return _coins; }
        set
        {
            _coins = value;
            instance.guiText.text = "x" + Coins.ToString();
        }
    }

    // Use this for initialization
    private void Start()
    {
        instance = this;
        // The font is 42 at a screen height of 1080 and scales with it: at 720 it is 28.
        guiText.fontSize = Mathf.FloorToInt(Screen.height / 1080f * 42);
        var amount = 0;
        var success = IAP.GetItem("coins", out amount);
        if (success != IAP.Result.SUCCESS)
        {
            Debug.LogError("Could not get coins from IAP, return value -> " + success);
        }
        Coins = amount;

        // Offset in pixels on a 1080-high reference screen, which OnGUI rescales on every call. At
        // a height of 720 it becomes (120, about -23.3).
        targetOffset.x = 180;
        targetOffset.y = -35;
    }

    private void OnGUI()
    {
        ratio.x = Screen.height / 1080f;
        ratio.y = Screen.height / 1080f;

        guiText.pixelOffset = new Vector2(ratio.x * targetOffset.x, ratio.y * targetOffset.y);
    }

    public void ForceUpdate()
    {
        var amount = 0;
        var success = IAP.GetItem("coins", out amount);
        if (success != IAP.Result.SUCCESS)
        {
            Debug.LogError("Could not get coins from IAP, return value -> " + success);
            return;
        }
        Coins = amount;
    }
}
