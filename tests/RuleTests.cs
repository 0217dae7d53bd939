/*
 * Checks the comfort, colour, name and click rules that the player jobs depend on, using the same
 * Game helpers: Start, Play, Do, then assertions on the room objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ATooSmallSeatGivesLittleComfortAndFullHappinessAddsScore()
    {
        // A Maine Coon starts inside the seat at (0, 0, 3), a Cushion or an Armchair.
        Start();
        Play();
        var seat = Roots<Sittable>().Single(s => s.transform.position == new Vector3(0, 0, 3));
        // A Maine Coon seat gives a comfort of 0.3.
        Assert.Equal(0.3f, seat.GetComfortScore());
        // 17 ticks of 0.3 fill happiness past 10; the next 3 ticks add 0.2 score each.
        Do("click", "wait 20.5");
        Assert.Equal(10.1, CatController.Instance.GetHappiness(), 3);
        Assert.Equal(0.6, GameController.Instance.happinessScore, 3);
    }

    [Fact]
    public void AnOutOfRangeColourLeavesTheMaterial()
    {
        // Colour id 9 is out of range, so the main renderer keeps no material while the valid
        // second id 2 still applies Grey.
        Start(new PlayerData { catColorId = 9, catSecondColorId = 2, catSize = CatSize.Medium });
        Assert.Null(CatExample.instance.GetComponent<Renderer>().material);
        Assert.Equal("Grey", CatExample.instance.secondaryRenderers[0].material.name);
        Play();
        Assert.Null(CatController.Instance.GetComponent<Renderer>().material);
        Assert.Equal("Grey", CatController.Instance.secondaryColorRenderers[0].material.name);
    }

    [Fact]
    public void AnEmptyNameTakesThePlaceholderOnPlay()
    {
        Start();
        // The name field is cleared before Play, and Play stores the placeholder in its place.
        Do("button Start", "name ", "button Play");
        Assert.Equal("Kitty", XmlManager.Instance.data.catName);
    }

    [Fact]
    public void AClickOutsideEveryTriggerDoesNothing()
    {
        Start();
        Play("size 0");
        // At the origin the cat is in no seat or bowl trigger, so its position, both meters at 10
        // and the silent sound stay unchanged.
        Do("click");
        Assert.Equal(Vector3.zero, CatController.Instance.transform.position);
        Assert.Equal(10, CatController.Instance.GetFood());
        Assert.Equal(10, CatController.Instance.GetWater());
        Assert.False(Sound().isPlaying);
    }
}
