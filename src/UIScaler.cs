using UnityEngine;

public class UIScaler : MonoBehaviour
{
    public RectTransform instructions;
    public RectTransform restart;
    public RectTransform time;
    public RectTransform credits;
    public RectTransform creditsL;
    public RectTransform creditsT;

    /// <summary>
    ///     Start is called before the first frame update
    ///     This runs first when the game starts
    /// </summary>
    private void Start()
    {
        // Sizes are fractions of the screen's pixel size and are set only once. A later window
        // resize does not change them.
        var width = Screen.width;
        var height = Screen.height;
        instructions.sizeDelta = new Vector2(width * 0.25f, height * 0.2f);
        restart.sizeDelta = new Vector2(width * 0.2f, height * 0.1f);
        time.sizeDelta = new Vector2(width * 0.2f, height * 0.1f);
        credits.sizeDelta = new Vector2(width * 0.2f, height * 0.1f);
        // Square, with its side set to 8% of the shorter screen edge. At 1920x1080 the side is
        // 86.4 pixels.
        creditsL.sizeDelta = new Vector2(Mathf.Min(width * 0.08f, height * 0.08f), Mathf.Min(width * 0.08f, height * 0.08f));
        creditsT.sizeDelta = new Vector2(width * 0.12f, height * 0.1f);
    }

    /// <summary>
    ///     Update is called once per frame
    /// </summary>
    private void Update()
    {
    }
}
