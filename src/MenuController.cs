/*
 * Drives the main menu through a title panel and a customize panel, each toggled together with its
 * direct children. Opening the customize panel loads the saved choices into the dropdowns. Each
 * edit handler records its choice in a fresh PlayerData and redraws the CatExample preview. Play
 * carries the high score over, saves that data as the current data and loads the Room scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public GameObject customizePanel;
    public GameObject titlePanel;

    // UI elements
    public Text nameDisplay;
    public Dropdown colorDropdown;
    public Dropdown secondColorDropdown;
    public Dropdown sizeDropdown;

    private PlayerData localData;
    private CatSize selectedSize;
    private int currentColorId;
    private int secondColorId;

    private static MenuController instance;

    /// <summary>
    /// Finds the object tagged MenuController on first use and caches its component.
    /// </summary>
    public static MenuController Instance
    {
        get
        {
            if (instance == null)
            {
                var controller = GameObject.FindGameObjectWithTag("MenuController");
                instance = controller.GetComponent<MenuController>();
            }
            return instance;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        ShowHideChildren(titlePanel, true);
        ShowHideChildren(customizePanel, false);

        // A new PlayerData: the edit handlers fill it, and Play carries the high score over.
        localData = new PlayerData();
    }

    public void OnStartPressed()
    {
        ShowHideChildren(titlePanel, false);
        ShowHideChildren(customizePanel, true);
        // Setting a Dropdown's value fires its onValueChanged only if the value changes, so the
        // edit handlers are called here too, to fill localData.
        colorDropdown.value = XmlManager.Instance.data.catColorId;
        secondColorDropdown.value = XmlManager.Instance.data.catSecondColorId;
        sizeDropdown.value = (int)XmlManager.Instance.data.catSize;
        OnColorEdit(colorDropdown.value);
        OnSecondColorEdit(secondColorDropdown.value);
        OnSizeEdit(sizeDropdown.value);
        // Redraws the preview from the saved data, because the handlers above each redrew it with
        // only partly filled picks.
        CatExample.instance.UpdateCat();
    }

    public void OnQuitPressed()
    {
        Application.Quit();
    }

    public void OnBackPressed()
    {
        ShowHideChildren(titlePanel, true);
        ShowHideChildren(customizePanel, false);
    }

    public void OnPlayPressed()
    {
        // Check if there's no name, set it to default
        if (localData.catName == string.Empty && nameDisplay.text != string.Empty)
            localData.catName = nameDisplay.text;

        // The high score fields must be copied before localData replaces the saved data; otherwise
        // the replacement would lose them.
        localData.highscore = XmlManager.Instance.data.highscore;
        localData.highscoreCat = XmlManager.Instance.data.highscoreCat;
        XmlManager.Instance.data = localData;
        XmlManager.Instance.Save();
        SceneManager.LoadScene("Room");
    }

    public void OnNameEdit(string name)
    {
        localData.catName = name;
    }

    public void OnSizeEdit(int sizeId)
    {
        // Each edit handler stores its pick both in localData and in a field, because the preview
        // needs all three picks and the other two come from the fields.
        localData.catSize = (CatSize)sizeId;
        selectedSize = (CatSize)sizeId;
        if (CatExample.instance != null)
        {
            CatExample.instance.UpdateCat(currentColorId, secondColorId, selectedSize);
        }
    }

    public void OnColorEdit(int colorId)
    {
        localData.catColorId = colorId;
        currentColorId = colorId;
        if (CatExample.instance != null)
        {
            CatExample.instance.UpdateCat(currentColorId, secondColorId, selectedSize);
        }
    }

    public void OnSecondColorEdit(int secondId)
    {
        localData.catSecondColorId = secondId;
        secondColorId = secondId;
        if (CatExample.instance != null)
        {
            CatExample.instance.UpdateCat(currentColorId, secondColorId, selectedSize);
        }
    }

    private void ShowHideChildren(GameObject objectToHide, bool show)
    {
        objectToHide.SetActive(show);
        // Only direct children are toggled; deeper descendants keep their own active flag.
        for (int i = 0; i < objectToHide.transform.childCount; i++)
        {
            var child = objectToHide.transform.GetChild(i);
            child.gameObject.SetActive(show);
        }
    }
}
