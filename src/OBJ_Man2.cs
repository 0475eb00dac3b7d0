using UnityEngine.EventSystems;
using UnityEngine;


public class OBJ_Man2 : MonoBehaviour
{
    GameObject target;
    bool clickedObject;

    // highlighting shenanigans
    Color originalColor;
    float blueMultiply = 3.5f;
    float redGreenMultiply = .5f;

    // Start is called before the first frame update
    void Start()
    {
        // Gives target a starting object before any click. GameObject.Find returns null when no
        // object has this name.
        target = GameObject.Find("Cube4Code"); // to prevent NullRef

    }

    // Update is called once per frame
    void Update()
    {
        // get initial target object and the current color before highlighting
        if (Input.GetMouseButtonDown(0) && EventSystem.current.IsPointerOverGameObject() == false)
        {
            RaycastHit initHit;
            target = GetClickedObject(out initHit);
            // An object with a collider but no renderer (a trigger, the terrain) has no colour to highlight.
            if (target != null && target.GetComponent<Renderer>() == null) target = null;
            if (target != null)
            {
                // Stores the colour before any highlight so RemoveHighlight can put it back.
                originalColor = target.GetComponent<Renderer>().material.color;
            }

            if (GeneralFunctions.startDynamicSystems)
            {
                clickedObject = true;
                if (target != null) AddHighlight();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (clickedObject && target != null) RemoveHighlight();
            clickedObject = false;
        }
    }

    GameObject GetClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // This overload has no maximum distance, so the length of the direction vector does not
        // limit how far the ray reaches.
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            target = hit.collider.gameObject;
        }
        return target;
    }

    void AddHighlight()
    {
        // The highlight halves red and green and boosts blue. For example, (0.4, 0.4, 0.2) becomes
        // (0.2, 0.2, 0.7).
        target.GetComponent<Renderer>().material.color = new Color(originalColor.r * redGreenMultiply, originalColor.g * redGreenMultiply, originalColor.b * blueMultiply);
    }

    void RemoveHighlight()
    {
        target.GetComponent<Renderer>().material.color = originalColor;
    }
}
