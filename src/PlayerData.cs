/*
 * Holds the player's cat name, size, two color ids, last score, highscore and highscore cat name
 * as public fields, filled with starting values by the constructor.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PlayerData {

    public string catName;
    public CatSize catSize;
    public int catColorId;
    public int catSecondColorId;
    public float lastScore;
    public float highscore;
    public string highscoreCat;

    public PlayerData()
    {
        // A new instance starts with zero scores and an empty highscore cat name.
        catName = "Thanks4Playing!";
        catSize = CatSize.MaineCoon;
        catColorId = 4;
        catSecondColorId = 4;
        lastScore = 0;
        highscore = 0;
        highscoreCat = "";
    }
}
