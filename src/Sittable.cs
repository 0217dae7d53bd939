/*
 * Makes an object a seat. When the player is inside its trigger, a left-button release sits the
 * cat at the seat's position, and leaving the trigger stands it up. The comfort score, added to
 * happiness each tick while sitting, defaults by seat size when left at zero and drops to 0.3 when
 * a cat with a larger size value enters.
 */
using UnityEngine;

public class Sittable : MonoBehaviour
{
    public CatSize size;
    public Vector3 seatLocation;
    public float comfortScore;

    private bool isTriggered = false;
    private bool isSitting = false;

    // Start is called before the first frame update
    void Start()
    {
        seatLocation = transform.position;
        if (comfortScore == 0)
        {
            switch(size)
            {
                case CatSize.Kitten:
                    comfortScore = 1.4f;
                    break;
                case CatSize.Medium:
                    comfortScore = 1;
                    break;
                case CatSize.Large:
                    comfortScore = 0.8f;
                    break;
                case CatSize.MaineCoon:
                    comfortScore = 0.5f;
                    break;
                default:
                    comfortScore = 0.5f;
                    break;
            }
        }
    }

    public Vector3 GetSeatPosition() { return seatLocation; }
    public float GetComfortScore() { return comfortScore; }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Compares the enum values. Once the score is lowered, nothing in this class raises it
            // again, even for a smaller cat later.
            if(CatController.Instance.Size > size)
            {
                comfortScore = 0.3f;
            }
            isTriggered = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggered = false;
            // Only the seat the cat sits on stands it up.
            if (isSitting)
                CatController.Instance.StopSitting();
            isSitting = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The isSitting check stops further clicks from sitting the cat again while it is already
        // on this seat.
        if (isTriggered && !isSitting)
        {
            if (Input.GetMouseButtonUp(0))
            {
                CatController.Instance.Sit(this);
                isSitting = true;
            }
        }
    }
}
