/*
 * Lets the player take food or water from a bowl: trigger events track whether the object tagged
 * Player is inside, and each left-button release while it is there gives the cat one unit through
 * CatController.GiveResource.
 */
using UnityEngine;

public class Bowl : MonoBehaviour
{
    public Material foodMat;
    public Material waterMat;
    public GameObject inside;
    private Renderer renderer;

    public bool isFoodBowl = false;
    private bool isTriggered = false;

    // Start is called before the first frame update
    void Start()
    {
        // This runs in Start, so an isFoodBowl value set right after instantiation is already in
        // place when the material is chosen.
        renderer = inside.GetComponent<Renderer>();
        if (isFoodBowl)
            renderer.material = foodMat;
        else
            renderer.material = waterMat;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggered = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            isTriggered = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isTriggered)
        {
            if (Input.GetMouseButtonUp(0))
            {
                CatController.Instance.GiveResource(isFoodBowl, 1f);
            }
        }
    }
}
