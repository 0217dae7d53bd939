/*
 * Holds the cat's happiness, food and water meters, along with its look, size and current seat.
 * Start fills the meters, readies CatMotor and the UI, then applies the saved size and colors.
 * While playing, GameController calls UpdateCatValues once per interval; it moves each meter, may
 * play a yowl, feeds the shared happinessScore and refreshes the UI. Bowls add to the meters
 * through GiveResource, and seats call Sit and StopSitting, which also pause motion and start or
 * stop the purr.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatController : MonoBehaviour
{
    public List<Material> catMaterials;
    public List<Renderer> secondaryColorRenderers;

    private Renderer renderer;
    private CatSize size;
    private Sittable currentSeat;
    private CatMotor motor;

    private static CatController instance;
    private float happiness = 0;
    private float food = 0;
    private float water = 0;
    private bool isSitting = false;

    // The maximum amounts of the meters
    private float maxFood = 10;
    private float maxWater = 10;
    private float maxHappiness = 10;

    // Rates of change for meters
    private float discomfortRate = 0.3f;
    private float hungerRate = 0.1f;
    private float thirstRate = 0.1f;

    // Yowl vars
    private bool shouldDelayYowl = false;
    private float yowlDelay = 20;
    private float yowlTimer = 0;

    /// <summary>
    /// Looks up the object tagged Player on first use and caches its CatController, so later reads
    /// skip the search.
    /// </summary>
    public static CatController Instance
    {
        get
        {
            if (instance == null)
            {
                var player = GameObject.FindGameObjectWithTag("Player");
                instance = player.GetComponent<CatController>();
            }
            return instance;
        }
    }

    private void Start()
    {
        renderer = gameObject.GetComponent<Renderer>();
        happiness = 5;
        food = maxFood;
        water = maxWater;
        motor = gameObject.GetComponent<CatMotor>();
        motor.Init();
        UIManager.Instance.Init();
        Size = XmlManager.Instance.data.catSize;
        // Checks the field the Size setter just assigned; a Maine Coon jumps with 0.9 instead of
        // the motor's 0.5.
        if (size == CatSize.MaineCoon)
            motor.SetJumpSpeed(0.9f);
        SetColor(XmlManager.Instance.data.catColorId);
        SetSecondColor(XmlManager.Instance.data.catSecondColorId);
    }

    public CatSize Size
    {
        get
        {
            return size;
        }

        set
        {
            size = value;
            // The z scale grows at twice the x and y rate. Only Kitten and MaineCoon change the
            // voice pitch; Medium and Large leave whatever pitch the sound manager already has.
            switch (size)
            {
                case CatSize.Kitten:
                    transform.localScale = new Vector3(0.5f, 0.5f, 1);
                    CatSoundManager.instance.RaisePitch();
                    break;
                case CatSize.Medium:
                    transform.localScale = new Vector3(1, 1, 2);
                    break;
                case CatSize.Large:
                    transform.localScale = new Vector3(1.5f, 1.5f, 3f);
                    break;
                case CatSize.MaineCoon:
                    transform.localScale = new Vector3(2.5f, 2.5f, 5f);
                    CatSoundManager.instance.LowerPitch();
                    break;
                default:
                    transform.localScale = new Vector3(1, 1, 2);
                    break;
            }
        }
    }

    public float GetHappiness() { return happiness; }
    public float GetFood() { return food; }
    public float GetWater() { return water; }
    public float GetMaxHappiness() { return maxHappiness; }
    public float GetMaxFood() { return maxFood; }
    public float GetMaxWater() { return maxWater; }

    public void SetColor(int colorId)
    {
        // Ids outside the material list are ignored and the current material stays.
        if (catMaterials.Count > colorId && colorId >= 0)
            renderer.material = catMaterials[colorId];
    }

    public void SetSecondColor(int secondColorId)
    {
        if (catMaterials.Count > secondColorId && secondColorId >= 0)
        {
            var mat = catMaterials[secondColorId];
            foreach (var r in secondaryColorRenderers)
            {
                r.material = mat;
            }
        }
    }

    public void Sit(Sittable seat)
    {
        currentSeat = seat;
        transform.position = currentSeat.GetSeatPosition();
        isSitting = true;
        // Makes CatMotor skip movement until its sit delay has passed, so the cat stays on the
        // seat position.
        motor.shouldDelay = true;
        CatSoundManager.instance.Purr();
    }

    public void GiveResource(bool isFood, float amount)
    {
        if (isFood)
            food += amount;
        else
            water += amount;
    }

    public void StopSitting()
    {
        currentSeat = null;
        isSitting = false;
        CatSoundManager.instance.StopPurr();
    }

    /// <summary>
    /// One tick of the meters. Example, not sitting, with happiness 0.2, food 0 and water 5:
    /// happiness drops to 0 because 0.2 is below the 0.3 discomfort rate, and the empty food takes
    /// another 0.1 to reach -0.1. Water falls to 4.9. The final check then sets happiness back to 0
    /// and takes 0.1 from happinessScore.
    /// </summary>
    public void UpdateCatValues()
    {
        // Check if the cat is sitting, increase happiness if so
        // Else, decrease happiness due to discomfort
        if (isSitting)
        {
            // While under the maximum, happiness grows by the seat's comfort score and can pass
            // the maximum in one step; for example, 9.5 with comfort 1 gives 10.5. Once at or
            // above the maximum, each tick adds 0.2 to the score instead.
            if (happiness < maxHappiness)
                happiness += currentSeat.GetComfortScore();
            else
                GameController.Instance.happinessScore += 0.2f;
        }
        else
        {
            if (happiness >= discomfortRate)
                happiness -= discomfortRate;
            else if (happiness > 0)
                happiness = 0;
        }
        // Update food, water values
        if (food >= hungerRate)
            food -= hungerRate;
        else if (food > 0)
            food = 0;
        else if (food == 0)
            happiness -= hungerRate;

        if (water >= thirstRate)
            water -= thirstRate;
        else if (water > 0)
            water = 0;
        else if (water == 0)
            happiness -= thirstRate;

        // Yowl testing
        if (shouldDelayYowl)
        {
            // count up
            yowlTimer += Time.deltaTime;
            // check if delay time has finished
            if (yowlTimer >= yowlDelay)
            {
                shouldDelayYowl = false;
                yowlTimer = 0;
            }
        }
        // Else cat can yowl randomly
        else if ((food == 0 && water == 0) || happiness < -7)
        {
            // Random.Range with int bounds excludes the upper one, so a yowl plays on one call in
            // 25 on average.
            int rng = Random.Range(0, 25);
            if (rng == 0)
                CatSoundManager.instance.Yowl();
        }

        // Check if happiness is negative
        if (happiness <= 0)
        {
            happiness = 0;
            GameController.Instance.happinessScore -= 0.1f;
        }
        UIManager.Instance.UpdateUI();
    }
}
