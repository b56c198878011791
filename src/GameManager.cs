/*
 * Runs a round: each frame until the shared static gameOver flag is set, it shows the elapsed time
 * and, every spikeTimer seconds, spawns a spike on a random ring at a random angle. Spikes are
 * placed with the same radius formula SnakeMove uses, so they sit on the snake's tracks.
 * SpikeController sets gameOver on contact with the player, which freezes this loop. Restart
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static bool gameOver;
    public Text timeText;
    public Transform spikeHolder;
    public GameObject spikePrefab;
    public float spikeTimer;
    private float timer;
    private float gameTimer;

    public void Restart() {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void setText() {
        timeText.text = "<b>Time:</b> " + gameTimer.ToString("0.00");
    }
    
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
        gameTimer = 0;
        // The flag is static, so it must be cleared here or a reloaded scene would stay frozen.
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameOver)
        {
            return;
        }

        setText();
        timer += Time.deltaTime;
        gameTimer += Time.deltaTime;
        if (timer >= spikeTimer)
        {
            timer = 0;
            int angle;
            // Rerolls while the angle is within 10 degrees of the snake, whatever its ring.
            do
            {
                angle = Random.Range(0, 360);
            } while (GameObject.FindGameObjectWithTag("Player").GetComponent<SnakeMove>().checkAngle(angle));

            // The integer upper bound is exclusive, so rings 2 to 6, matching the snake's limits.
            int ring = Random.Range(2, 7);
            
            Instantiate(spikePrefab,new Vector2(Mathf.Cos(Mathf.Deg2Rad * angle) * (ring * 0.5f - 0.25f), Mathf.Sin(Mathf.Deg2Rad * angle) * (ring * 0.5f - 0.25f)), Quaternion.identity, spikeHolder);
        }
    }
}
