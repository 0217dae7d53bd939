/*
 * Drives the game through scripted input, one test per player job from the title menu to the
 * game-over screen. Each test calls Start, optionally with a PlayerData or the previous test's
 * Folder, then feeds commands such as "button Start", "wait 2" or "key Space" through Do or Play,
 * and asserts on scene objects, the save file and the sound. Expected values cross-check each
 * other: colour id 2 is Grey in both the preview and the room, and size 3 gives pitch 0.75 in
 * both.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

/// <summary>
/// One test for each job of the game, started where the job starts.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheCustomisePanelFromTheSaveAndBackReturnsToTheTitle()
    {
        // Kitten shows as size dropdown index 0, so the three dropdown values read back as 2, 5,
        // 0.
        Start(new PlayerData { catColorId = 2, catSecondColorId = 5, catSize = CatSize.Kitten });
        var menu = MenuController.Instance;
        Do("button Start");
        Assert.False(menu.titlePanel.activeSelf);
        Assert.True(menu.customizePanel.activeSelf);
        Assert.Equal(new[] { 2, 5, 0 }, new[] { menu.colorDropdown.value, menu.secondColorDropdown.value, menu.sizeDropdown.value });
        Assert.Equal("Grey", CatExample.instance.GetComponent<Renderer>().material.name);
        Do("button Back");
        Assert.True(menu.titlePanel.activeSelf);
        Assert.False(menu.customizePanel.activeSelf);
    }

    [Fact]
    public void CustomisingChangesThePreviewCatAtOnce()
    {
        // With no PlayerData the default cat has scale (3, 3, 5) and a Brown second colour, which
        // the first edit below leaves untouched.
        Start();
        var cat = CatExample.instance;
        // The dropdowns already hold the saved cat, so Start fires none; an edit keeps the rest.
        Do("button Start", "color 1");
        Assert.Equal("Brown", cat.secondaryRenderers[0].material.name);
        Assert.Equal(new Vector3(3, 3, 5), cat.transform.localScale);
        // Colour id 1 is White and second id 2 is Grey; size 0 shrinks the cat to (0.5, 0.5, 1)
        // and raises the pitch to 1.6.
        Do("second 2", "size 0");
        Assert.Equal("White", cat.GetComponent<Renderer>().material.name);
        Assert.Equal("Grey", cat.secondaryRenderers[0].material.name);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1), cat.transform.localScale);
        Assert.Equal(1.6f, Sound().pitch);
        Do("size 3");
        Assert.Equal(new Vector3(3, 3, 5), cat.transform.localScale);
        Assert.Equal(0.75f, Sound().pitch);
    }

    [Fact]
    public void ThePreviewCatMeowsWhenClickedAndNotBesideIt()
    {
        Start();
        // The click at 10, 10 lands beside the cat and must stay silent; the bare click that
        // follows hits the cat.
        Do("click 10 10");
        Assert.False(Sound().isPlaying);
        Do("click");
        Assert.True(Sound().isPlaying);
        Assert.StartsWith("meow", Sound().clip.name);
    }

    [Fact]
    public void PlaySavesTheChoicesAndTheRoomCatWearsThem()
    {
        Start();
        // Size 3 is stored as MaineCoon, but the room cat is scaled to (2.5, 2.5, 5), not the
        // preview's (3, 3, 5).
        Play("name Tom", "color 2", "second 3", "size 3");
        var saved = File.ReadAllText(SavePath);
        Assert.Contains("<catName>Tom</catName>", saved);
        Assert.Contains("<catColorId>2</catColorId>", saved);
        Assert.Contains("<catSize>MaineCoon</catSize>", saved);
        Assert.Equal("Room", SceneManager.sceneName);
        var cat = CatController.Instance;
        Assert.Equal("Grey", cat.GetComponent<Renderer>().material.name);
        Assert.Equal("Orange", cat.secondaryColorRenderers[0].material.name);
        Assert.Equal(new Vector3(2.5f, 2.5f, 5), cat.transform.localScale);
        Assert.Equal(0.75f, Sound().pitch);
        // 11 frames of a 0.9 jump reach 8.8; a 0.5 jump never passes 6.5.
        Do("axis Vertical 1", "wait 0.1", "key Space", "wait 0.2");
        Assert.True(cat.transform.position.y > 8);
    }

    [Fact]
    public void AFirstStartWritesTheDefaultsAndALaterStartLoadsTheSave()
    {
        Start();
        // The first Start has to write a save, because Saved() already returns the default name.
        Assert.Equal(new PlayerData().catName, Saved().catName);
        Play("name Tom", "size 1");
        // Passing the same Folder makes this Start read the save that Play wrote, so size 1 comes
        // back as Medium.
        Start(folder: Folder);
        Assert.Equal("Tom", XmlManager.Instance.data.catName);
        Assert.Equal(CatSize.Medium, XmlManager.Instance.data.catSize);
    }

    [Fact]
    public void TheRoomHasOneKindOfSeatAtEachSpawnAndTwoBowlsApart()
    {
        Start();
        Play();
        var seats = Roots<Sittable>();
        Assert.Equal(new[] { new Vector3(0, 0, 3), new Vector3(3, 0, 0) }, seats.Select(s => s.transform.position));
        Assert.Single(seats.Select(s => s.size).Distinct());
        // Ordering by isFoodBowl puts the water bowl first, so the two bowls are checked as water
        // then food.
        var bowls = Roots<Bowl>().OrderBy(b => b.isFoodBowl).ToList();
        Assert.Equal(new[] { false, true }, bowls.Select(b => b.isFoodBowl));
        Assert.NotEqual(bowls[0].transform.position, bowls[1].transform.position);
        // Each bowl sits on one of three spawn points, and the assertion above keeps the two bowls
        // on different points.
        Assert.All(bowls, b => Assert.Contains(b.transform.position, new[] { new Vector3(-3, 0, 0), new Vector3(0, 0, -3), new Vector3(-3, 0, -3) }));
        Assert.Equal(new[] { "Water", "Food" }, bowls.Select(b => b.inside.GetComponent<Renderer>().material.name));
    }

    [Fact]
    public void HelpOpensTheRoundAndEscapePausesAndResumes()
    {
        Start();
        Do("button Start", "name Tom", "size 2", "button Play");
        var game = GameController.Instance;
        var ui = UIManager.Instance;
        Assert.Equal(GameState.ControlsHelp, game.State);
        Assert.True(ui.helpPanel.gameObject.activeSelf);
        // Space closes the help panel and starts play; Escape after one second then pauses.
        Do("key Space", "wait 1", "key Escape");
        Assert.False(ui.helpPanel.gameObject.activeSelf);
        Assert.Equal(GameState.Paused, game.State);
        Assert.True(ui.pausePanel.gameObject.activeSelf);
        Assert.Equal("Name: Tom", ui.nameText.text);
        Assert.Equal("Cat Size: Large", ui.sizeText.text);
        float time = game.GetTime(), food = CatController.Instance.GetFood();
        // Three seconds of pause must leave both the clock and the food meter where they were.
        Do("wait 3");
        Assert.Equal(time, game.GetTime());
        Assert.Equal(food, CatController.Instance.GetFood());
        Do("key Escape", "wait 1");
        Assert.Equal(GameState.Playing, game.State);
        Assert.False(ui.pausePanel.gameObject.activeSelf);
        Assert.True(game.GetTime() > time);
    }

    [Fact]
    public void MetersFallEachSecondAndHappinessAtZeroCostsScore()
    {
        Start();
        Play("size 0");
        // Do returns the rendered screen text, which is checked at the end for the comfort score
        // line.
        var screen = Do("wait 20.5");
        var cat = CatController.Instance;
        var ui = UIManager.Instance;
        // Meters start at 10 (see AClickOutsideEveryTriggerDoesNothing), so 20 whole seconds
        // taking 2 off means 0.1 per second.
        Assert.Equal(8, cat.GetFood(), 3);
        Assert.Equal(8, cat.GetWater(), 3);
        Assert.Equal(0, cat.GetHappiness());
        Assert.Equal(-0.4, GameController.Instance.happinessScore, 3);
        Assert.Equal(cat.GetFood(), ui.foodSlider.value);
        Assert.Equal(cat.GetWater(), ui.waterSlider.value);
        Assert.Equal(0, ui.happinessSlider.value);
        Assert.Contains("Score (0.00, 0.00, 0.00) \"Comfort Score: -0.4", screen);
    }

    [Fact]
    public void TheCatMovesRelativeToTheCameraAndJumpsEveryTime()
    {
        Start();
        Play("size 1");
        var cat = CatController.Instance.transform;
        // A cat that has not moved yet jumps too.
        Do("wait 0.1", "key Space", "wait 0.1");
        Assert.True(cat.position.y > 2);
        Do("wait 2");
        Assert.Equal(0, cat.position.y);
        // A yaw of 90 degrees turns the camera's forward from +z to +x.
        Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
        Do("axis Vertical 1", "wait 1");
        // Forward is the camera's, turned to +x.
        Assert.True(cat.position.x > 10);
        Assert.Equal(0, cat.position.z, 3);
        // Released, the axis leaves no drift, and the cat jumps again.
        float x = cat.position.x;
        // With the axis released, x must not change during the jump.
        Do("axis Vertical 0", "key Space", "wait 0.1");
        Assert.Equal(x, cat.position.x);
        Assert.True(cat.position.y > 2);
    }

    [Fact]
    public void AClickInASeatSitsAndPurrsAndLeavingStandsUp()
    {
        Start();
        Play("size 0");
        var cat = CatController.Instance;
        // From the origin, 0.2 seconds of forward movement carries the cat into the seat trigger
        // at (0, 0, 3); the click then places it exactly on the seat.
        Do("axis Vertical 1", "wait 0.2", "axis Vertical 0", "wait 0.1", "click");
        Assert.Equal(new Vector3(0, 0, 3), cat.transform.position);
        Assert.Equal("purr", Sound().clip.name);
        Assert.True(Sound().loop && Sound().isPlaying);
        float happiness = cat.GetHappiness();
        Do("wait 2");
        Assert.True(cat.GetHappiness() > happiness);
        Do("axis Vertical 1", "wait 2");
        Assert.False(Sound().isPlaying);
    }

    [Fact]
    public void AClickInABowlGivesOneUnit()
    {
        Start();
        Play("size 0");
        var cat = CatController.Instance;
        Do("wait 3.5");
        // The cat is moved straight onto the food bowl, and the 0.02 second step runs a frame
        // there before the click.
        cat.transform.position = Roots<Bowl>().Single(b => b.isFoodBowl).transform.position;
        Do("wait 0.02");
        float food = cat.GetFood(), water = cat.GetWater();
        Do("click");
        Assert.Equal(food + 1, cat.GetFood(), 3);
        Assert.Equal(water, cat.GetWater());
    }

    [Fact]
    public void TheClockShowsMinutesAndSecondsAndTheRoundEndsAfter300Seconds()
    {
        Start();
        Play();
        // 240 frames of 0.25 seconds make 60 seconds, which the clock shows as "1:0.00".
        for (int i = 0; i < 240; i++)
            SceneManager.RunFrame(0.25f);
        Assert.Equal("1:0.00", UIManager.Instance.gameTimeText.text);
        // 60 + 241 = 301 seconds passes the 300-second limit.
        Do("wait 241");
        Assert.Equal("GameOver", SceneManager.sceneName);
        Assert.Equal(XmlManager.Instance.data.lastScore, Saved().lastScore);
        // The cat never sits in this round, so the unhappiness penalty leaves the saved score
        // below zero.
        Assert.True(Saved().lastScore < 0);
    }

    [Fact]
    public void AHigherScoreShowsTheBannerAndIsSavedAndATieShowsNone()
    {
        // A Maine Coon starts inside the seat at (0, 0, 3) and sits there for the round.
        Start();
        Play();
        // Clicking at once seats the cat, and 301 seconds runs the round to the end.
        Do("click", "wait 301");
        var gameOver = Roots<GameOverUI>().Single();
        var score = XmlManager.Instance.data.lastScore;
        Assert.True(score > 0);
        Assert.Equal("Final Score: " + score + "\nby " + new PlayerData().catName, gameOver.scoreText.text);
        Assert.True(gameOver.highscoreText.enabled);
        Assert.Equal("New High Score!\nPrevious Score: 0 by ", gameOver.highscoreText.text);
        Assert.Equal(score, Saved().highscore);
        // A second round on the same save plays the same way, so its score ties the high score and
        // no banner shows.
        Start(folder: Folder);
        Play();
        Do("click", "wait 301");
        Assert.Equal(score, XmlManager.Instance.data.lastScore);
        Assert.False(Roots<GameOverUI>().Single().highscoreText.enabled);
        Assert.Equal(score, Saved().highscore);
    }

    [Fact]
    public void AStarvingCatYowls()
    {
        Start();
        Play();
        // Left alone for 290 seconds, the Maine Coon yowls at its size pitch of 0.75.
        Do("wait 290");
        Assert.Equal("yowl", Sound().clip.name);
        Assert.Equal(0.75f, Sound().pitch);
    }

    [Fact]
    public void TheMenuAndPauseQuitButtonsEndTheGame()
    {
        Start();
        Do("button Quit");
        Assert.True(Application.quitCalled);
        Start();
        Play();
        // The room shows no Quit button until Escape opens the pause panel, so Do reports it
        // missing.
        Assert.StartsWith("no Quit", Do("button Quit"));
        Do("key Escape", "button Quit");
        Assert.True(Application.quitCalled);
    }
}
