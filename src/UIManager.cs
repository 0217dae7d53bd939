/*
 * Drives the on-screen display from the game state. Instance finds the component on the object
 * tagged UIManager and caches it. Init sizes the three sliders from the cat's maxima and then
 * draws once. UpdateUI either fills the stat sliders and score, shows the paused panel with name
 * and size, or opens the help panel. Each frame, Update leaves help when any key is held and
 * rewrites the elapsed-time text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {


    public Slider happinessSlider, foodSlider, waterSlider;
    public Image helpPanel, pausePanel;
    public Text nameText, sizeText, score, gameTimeText;

    private static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            // Looked up by tag only on first access; later calls reuse the cached reference.
            if(instance == null)
            {
                GameObject go = GameObject.FindGameObjectWithTag("UIManager");
                instance = go.GetComponent<UIManager>();
            }
            return instance;
        }
    }

    public void Init()
    {
        // Maxima are set before UpdateUI assigns values, since a Slider clamps its value to its
        // current range.
        happinessSlider.maxValue = CatController.Instance.GetMaxHappiness();
        foodSlider.maxValue = CatController.Instance.GetMaxFood();
        waterSlider.maxValue = CatController.Instance.GetMaxWater();
        UpdateUI();
    }

    public void OnQuitPressed()
    {
        Application.Quit();
    }

    public void UpdateUI()
    {
        // Only these three states change the panels; any other state leaves the display as it was.
        if(GameController.Instance.State == GameState.Playing )
        {
            ShowHideChildren(pausePanel.gameObject,false);
            happinessSlider.value = CatController.Instance.GetHappiness();
            foodSlider.value = CatController.Instance.GetFood();
            waterSlider.value = CatController.Instance.GetWater();
            score.text = "Comfort Score: "+GameController.Instance.happinessScore;
        }
        else if (GameController.Instance.State == GameState.Paused)
        {
            ShowHideChildren(pausePanel.gameObject, true);
            sizeText.text = "Cat Size: "+CatController.Instance.Size;
            nameText.text = "Name: "+XmlManager.Instance.data.catName;
        }else if(GameController.Instance.State == GameState.ControlsHelp)
        {
            ShowHideChildren(pausePanel.gameObject, false);
            ShowHideChildren(helpPanel.gameObject, true);
        }
    }

    /// <summary>
    /// Sets the active flag on the object and its direct children only; grandchildren keep their
    /// own flags.
    /// </summary>
    private void ShowHideChildren(GameObject objectToHide, bool show)
    {
        objectToHide.SetActive(show);
        for (int i = 0; i < objectToHide.transform.childCount; i++)
        {
            objectToHide.transform.GetChild(i).gameObject.SetActive(show);
        }
    }

    private void Update()
    {
        if (GameController.Instance.State == GameState.ControlsHelp)
        {
            // With no key held the frame returns early, so the clock text is not updated while
            // help is open.
            if (Input.anyKey)
            {
                ShowHideChildren(helpPanel.gameObject, false);
                GameController.Instance.State = GameState.Playing;
            }
            else return;
        }
        gameTimeText.text = "";
        float timeM = 0;
        float timeS = GameController.Instance.GetTime();
        // Splits seconds into minutes, e.g. 125.5 gives 2 and 5.5; exactly 60 gives 1 and 0.
        if (timeS >= 60)
        {
            do
            {
                timeS -= 60;
                timeM++;
            } while (timeS >= 60);
        }
        // A negative time skips the loop and keeps minutes at 0, so it gets a "-" prefix; for
        // example, -3.5 shows "-0:3.50".
        if(timeM<0 || timeS < 0)
        {
            gameTimeText.text = "-";
        }
        timeS = Mathf.Abs(timeS);
        gameTimeText.text += timeM + ":";
        // The "#.00" format drops a zero integer part, so 0.25 would print ".25" without this.
        // Seconds are otherwise not padded, so 125.5 shows "2:5.50".
        if (timeS<1)gameTimeText.text+="0";
        gameTimeText.text += timeS.ToString("#.00");
    }
}
