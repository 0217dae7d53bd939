/*
 * Runs the round. It owns the game state, counts the 300-second game time while playing, and ticks
 * the cat's meters through CatController.UpdateCatValues once per interval. When time runs out, it
 * stores happinessScore as the last score, saves, and loads the GameOver scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    private GameState state;
    public float happinessScore;

    private static GameController instance;

    // The interval between each decrease of the happiness value
    private float interval = 1f;
    private float decreaseTimer = 0f;

    private float gameTimer = 0f;
    private float gameDuration = 300f;

    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                var controller = GameObject.FindGameObjectWithTag("GameController");
                instance = controller.GetComponent<GameController>();
            }
            return instance;
        }
    }

    void Awake()
    {
        State = GameState.ControlsHelp;
    }

    public GameState State
    {
        get { return state; }
        set {
            // Setting the state changes the cursor only for Playing and Paused and leaves it as it
            // is for other states. Every set refreshes the UI, so UIManager must be reachable even
            // from Awake.
            state = value;
            if (state == GameState.Playing)
            {
                Cursor.lockState = CursorLockMode.Confined;
                Cursor.visible = false;
            }
            else if (state == GameState.Paused)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
            UIManager.Instance.UpdateUI();
        }
    }

    public float GetTime() { return gameTimer; }

    // Update is called once per frame
    void Update()
    {
        // Escape only toggles between Playing and Paused; in any other state it does nothing.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (State == GameState.Playing)
                State = GameState.Paused;
            else if (State == GameState.Paused)
                State = GameState.Playing;
        }

        if (State == GameState.Playing)
        {
            gameTimer += Time.deltaTime;
            if (gameTimer >= gameDuration)
            {
                XmlManager.Instance.data.lastScore = happinessScore;
                XmlManager.Instance.Save();
                SceneManager.LoadScene("GameOver");
            }

            decreaseTimer += Time.deltaTime;
            if (decreaseTimer >= interval)
            {
                CatController.Instance.UpdateCatValues();
                // Resetting to zero drops any overshoot, so if a frame ends at 1.02 seconds, the
                // next tick still needs a full second more.
                decreaseTimer = 0f;
            }
        }
    }
}
