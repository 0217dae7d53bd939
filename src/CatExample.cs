/*
 * Shows a preview cat on the main menu. Start registers the static instance and draws the saved
 * look. MenuController calls UpdateCat with the picks being edited, and each call sets the body
 * and secondary materials, the scale and the sound pitch. A left-button release whose ray from the
 * main camera hits any collider plays a meow.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatExample : MonoBehaviour
{
    public static CatExample instance;
    public List<Material> catMaterials;
    public List<Renderer> secondaryRenderers;

    // Dummy cat for main menu window
    private Renderer renderer;
    public CatSize catSize = CatSize.Medium;

    // Start is called before the first frame update
    void Start()
    {
        renderer = gameObject.GetComponent<Renderer>();
        instance = this;
        UpdateCat(XmlManager.Instance.data.catColorId, XmlManager.Instance.data.catSecondColorId, XmlManager.Instance.data.catSize);
    }

    public void UpdateCat()
    {
        UpdateCat(XmlManager.Instance.data.catColorId, XmlManager.Instance.data.catSecondColorId, XmlManager.Instance.data.catSize);
    }

    public void UpdateCat(int matId, int secondColorId, CatSize size)
    {
        // Only the upper bound is checked; an id at or past the end of the list leaves the body
        // material as it was.
        if (catMaterials.Count > matId)
            renderer.material = catMaterials[matId];

        // If the second id is out of range, the secondary renderers take the body's material
        // instead.
        var mat = renderer.material;
        if (catMaterials.Count > secondColorId)
            mat = catMaterials[secondColorId];

        foreach (var r in secondaryRenderers)
        {
            r.material = mat;
        }

        catSize = size;
        // Unlike CatController.Size, every case here sets the pitch, and Large and MaineCoon use
        // larger scales than in play.
        switch (size)
        {
            case CatSize.Kitten:
                transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                CatSoundManager.instance.RaisePitch();
                break;
            case CatSize.Medium:
                transform.localScale = new Vector3(1, 1, 2);
                CatSoundManager.instance.ResetPitch();
                break;
            case CatSize.Large:
                transform.localScale = new Vector3(2f, 2f, 4f);
                CatSoundManager.instance.ResetPitch();
                break;
            case CatSize.MaineCoon:
                transform.localScale = new Vector3(3f, 3f, 5f);
                CatSoundManager.instance.LowerPitch();
                break;
            default:
                transform.localScale = new Vector3(1, 1, 2);
                CatSoundManager.instance.ResetPitch();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                CatSoundManager.instance.Meow();
            }
        }
    }
}
