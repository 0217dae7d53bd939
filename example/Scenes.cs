/*
 * Builds the objects of each of the three scenes in code. Register files one builder per scene
 * name in SceneManager.scenes, and LoadScene runs it after destroying the old scene's objects that
 * are not kept. Each builder makes GameObjects through Make, adds components and fills their
 * fields. It ties each Control and Dropdown to a handler of the scene's controller or UI manager.
 * Object names matter, because Program finds controls and dropdowns by them. The level's seat and
 * bowl prefabs stay inactive, so they take no part in frames themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A button or field on screen, and what the scene wires it to.
/// </summary>
public class Control : MonoBehaviour
{
    /// <summary>
    /// Program.Use calls this with the typed text for the Name field and with an empty string for
    /// buttons; every Control made here gets it set in Button.
    /// </summary>
    public Action<string> onUse;
}

/// <summary>
/// The three scenes, built as the editor's scene files would hold them. Art is blank: materials and
/// clips only have a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The keys are the names LoadScene takes; Program.Start loads Menu first.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Room"] = Room;
        SceneManager.scenes["GameOver"] = GameOver;
    }

    private static void Menu()
    {
        // Tags set through Make let GameObject.FindGameObjectWithTag find these objects, as long
        // as they are active.
        Make("XmlManager", "XmlManager").AddComponent<XmlManager>();
        Camera(0, 0, -5);
        Sound();
        var cat = Make("Cat");
        var preview = cat.AddComponent<CatExample>();
        cat.AddComponent<Renderer>();
        cat.AddComponent<Collider>();
        preview.catMaterials = Materials();
        // Stripes is a child of Cat with its own Renderer, listed apart from the Cat's renderer as
        // the secondary one.
        preview.secondaryRenderers = new List<Renderer> { Make("Stripes", parent: cat).AddComponent<Renderer>() };

        var menu = Make("MenuController", "MenuController").AddComponent<MenuController>();
        menu.titlePanel = Make("Title");
        TextOn(Make("Text", parent: menu.titlePanel), "Keep the cat comfy");
        Button("Start", menu.titlePanel, _ => menu.OnStartPressed());
        Button("Quit", menu.titlePanel, _ => menu.OnQuitPressed());
        menu.customizePanel = Make("Customise");
        // The Name control doubles as its label: its Text, nameDisplay, starts as Kitty and is
        // what Screen prints for it.
        var nameField = Button("Name", menu.customizePanel, menu.OnNameEdit);
        menu.nameDisplay = TextOn(nameField, "Kitty");
        // The dropdowns start at the values a new PlayerData holds.
        var start = new PlayerData();
        menu.colorDropdown = Dropdown("Color", menu.customizePanel, menu.OnColorEdit, start.catColorId);
        menu.secondColorDropdown = Dropdown("SecondColor", menu.customizePanel, menu.OnSecondColorEdit, start.catSecondColorId);
        menu.sizeDropdown = Dropdown("Size", menu.customizePanel, menu.OnSizeEdit, (int)start.catSize);
        Button("Play", menu.customizePanel, _ => menu.OnPlayPressed());
        Button("Back", menu.customizePanel, _ => menu.OnBackPressed());
    }

    private static void Room()
    {
        Make("GameController", "GameController").AddComponent<GameController>();
        var canvas = Make("UI", "UIManager");
        var ui = canvas.AddComponent<UIManager>();
        // Sliders keep their default maximum of 1, so the screen shows them as value/1.00.
        ui.happinessSlider = Make("Happiness", parent: canvas).AddComponent<Slider>();
        ui.foodSlider = Make("Food", parent: canvas).AddComponent<Slider>();
        ui.waterSlider = Make("Water", parent: canvas).AddComponent<Slider>();
        ui.score = TextOn(Make("Score", parent: canvas), "");
        ui.gameTimeText = TextOn(Make("Clock", parent: canvas), "");
        ui.helpPanel = Make("Help", parent: canvas).AddComponent<Image>();
        TextOn(Make("Text", parent: ui.helpPanel.gameObject),
            "Move: axes. Jump: Space. Sit on a seat or eat and drink at a bowl: click. Pause: Escape. Any key starts.");
        var pause = Make("Pause", parent: canvas);
        ui.pausePanel = pause.AddComponent<Image>();
        ui.nameText = TextOn(Make("Name", parent: pause), "");
        ui.sizeText = TextOn(Make("Size", parent: pause), "");
        Button("Quit", pause, _ => ui.OnQuitPressed());

        var cat = Make("Cat", "Player");
        var controller = cat.AddComponent<CatController>();
        controller.catMaterials = Materials();
        cat.AddComponent<CatMotor>();
        cat.AddComponent<CharacterController>().size = new Vector3(0.5f, 0.5f, 1);
        cat.AddComponent<Renderer>();
        controller.secondaryColorRenderers = new List<Renderer> { Make("Stripes", parent: cat).AddComponent<Renderer>() };
        Sound();
        Camera(0, 2, -4);

        var level = Make("Level");
        var randomizer = level.AddComponent<LevelRandomizer>();
        randomizer.spawnPoints = new List<Transform> { Point("Seat spawn", level, 0, 3), Point("Seat spawn", level, 3, 0) };
        randomizer.bowlPoints = new List<Transform> { Point("Bowl point", level, -3, 0), Point("Bowl point", level, 0, -3), Point("Bowl point", level, -3, -3) };
        // Seats are inactive prefabs that differ in name, material and the cat size set on
        // Sittable: Cushion for Kitten, Armchair for Large.
        randomizer.sittablePrefabs = new List<GameObject> { Seat("Cushion", level, CatSize.Kitten), Seat("Armchair", level, CatSize.Large) };
        randomizer.bowlPrefab = Prefab("Bowl", level);
        var bowl = randomizer.bowlPrefab.AddComponent<Bowl>();
        bowl.foodMat = new Material { name = "Food" };
        bowl.waterMat = new Material { name = "Water" };
        // Inside is made after Prefab deactivated the bowl, so it lives under an inactive parent
        // and is copied along with it by Instantiate.
        bowl.inside = Make("Inside", parent: randomizer.bowlPrefab);
        bowl.inside.AddComponent<Renderer>();
    }

    private static void GameOver()
    {
        var screen = Make("GameOverUI");
        var ui = screen.AddComponent<GameOverUI>();
        ui.scoreText = TextOn(Make("Score", parent: screen), "");
        ui.highscoreText = TextOn(Make("Highscore", parent: screen), "");
    }

    private static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            // A child starts at its parent's world position; Point moves it afterwards, and
            // children follow later moves of the parent.
            made.transform.position = parent.transform.position;
            made.transform.parent = parent.transform;
        }
        return made;
    }

    private static Text TextOn(GameObject on, string text)
    {
        var made = on.AddComponent<Text>();
        made.text = text;
        return made;
    }

    /// <summary>
    /// Returns the GameObject rather than the Control so that a label can be added to it, as the
    /// Name field does.
    /// </summary>
    private static GameObject Button(string name, GameObject panel, Action<string> onUse)
    {
        var button = Make(name, parent: panel);
        button.AddComponent<Control>().onUse = onUse;
        return button;
    }

    private static Dropdown Dropdown(string name, GameObject panel, Action<int> onValueChanged, int value)
    {
        var dropdown = Make(name, parent: panel).AddComponent<Dropdown>();
        // The value is set before the listener is attached, so building the scene fires no edit
        // handler; an equal value would fire nothing anyway.
        dropdown.value = value;
        dropdown.onValueChanged = onValueChanged;
        return dropdown;
    }

    private static void Camera(float x, float y, float z)
    {
        var camera = Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(x, y, z);
        camera.AddComponent<Camera>();
    }

    private static void Sound()
    {
        var sound = Make("Sound");
        sound.AddComponent<AudioSource>();
        var manager = sound.AddComponent<CatSoundManager>();
        // The clips list holds three clips, and the yowl is kept apart in yowlClip.
        manager.clips = new List<AudioClip> { new AudioClip { name = "purr" }, new AudioClip { name = "meow1" }, new AudioClip { name = "meow2" } };
        manager.yowlClip = new AudioClip { name = "yowl" };
    }

    private static List<Material> Materials()
    {
        var materials = new List<Material>();
        // Six names in this order; Program's color and second commands accept entries 0 to 5 to
        // match.
        foreach (var name in new[] { "Black", "White", "Grey", "Orange", "Brown", "Cream" })
            materials.Add(new Material { name = name });
        return materials;
    }

    private static Transform Point(string name, GameObject level, float x, float z)
    {
        var point = Make(name, parent: level);
        point.transform.position = new Vector3(x, 0, z);
        return point.transform;
    }

    // A prefab is kept inactive in the scene; Instantiate makes live copies of it.
    private static GameObject Prefab(string name, GameObject level)
    {
        var prefab = Make(name, parent: level);
        // Being inactive keeps the prefab out of frames, trigger checks and the screen, and out of
        // Program's searches.
        prefab.SetActive(false);
        var trigger = prefab.AddComponent<Collider>();
        // As a trigger, it makes SceneManager send OnTriggerEnter and OnTriggerExit to both sides
        // when a live copy's overlap with another collider changes.
        trigger.isTrigger = true;
        trigger.size = new Vector3(1.5f, 1, 1.5f);
        return prefab;
    }

    private static GameObject Seat(string name, GameObject level, CatSize size)
    {
        var seat = Prefab(name, level);
        seat.AddComponent<Sittable>().size = size;
        seat.AddComponent<Renderer>().material = new Material { name = name };
        return seat;
    }
}
