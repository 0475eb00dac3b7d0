using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;


/// <summary>
/// Selects a dynamic object on click, opens its menu, and writes its link, description and
/// transform to GeneralFunctions.objects every frame until the selection is cleared.
/// </summary>
public class UpdateObjectData : MonoBehaviour
{
    GameObject target, target2;

    int ObjId;
    public GameObject paintingMenu, _3DObjectsMenu, wallsMenu;

    public GameObject infoMenu;
    public Text infoMenuText;

    bool paintingClicked, _3DobjectClicked, wallClicked;
    public InputField paintingLink;
    public InputField paintingDesc;

    public InputField _3DLink;
    public InputField _3DDesc;

    int counter;
    int counterTargetCleaner;

    void Start()
    {
        // Runs once a second starting now. Together with the reset after each dynamic click, this
        // clears the selection about 31 seconds after the last one.
        InvokeRepeating("EverySecondLoop", 0f, 1f);
    }

    void Update()
    {
        // A click on a UI control leaves the current target alone. This lets the user type into
        // the menu fields without losing the selection.
        if (Input.GetMouseButtonDown(0))
        {
            // make sure that the target is only defined if it is not on a UI element, if on a UI element, 
            //target = null
            if (EventSystem.current.IsPointerOverGameObject() == false)
            {
                RaycastHit hit;
                target = GetClickedObject(out hit);

                if (target != null)
                {
                    print("target -> tag-= " + target.transform.tag + " | name= " + target.transform.name);

                    // check to make sure the clicked object is a dynamic object that we can edit, ignores other artwork
                    if (target.CompareTag("DynamicWalls") || target.CompareTag("DynamicObj") || target.CompareTag("Dynamic3DObj"))
                    {
                        // get the id of the object so that the object can be updated
                        ObjId = getObjID(target);
                        print("ID= " + ObjId);

                        // determine dynamic object type and send the right data to the right places
                        // also shuts off the other 2 flags and boolians to prevent data saving errors
                        if (target.CompareTag("DynamicWalls"))
                        {
                            wallClicked = true;
                            // Only one flag is set at a time, so the branch in the per-frame write
                            // always matches the open menu.
                            paintingClicked = _3DobjectClicked = false;

                            menuOpen(wallsMenu);
                            print("A1");
                        }

                        if (target.CompareTag("DynamicObj"))
                        {
                            paintingClicked = true;
                            wallClicked = _3DobjectClicked = false;

                            menuOpen(paintingMenu);
                            paintingDataLoad2UI(ObjId);
                            activeInfoMenu(ObjId);
                            print("A2");
                        }

                        if (target.CompareTag("Dynamic3DObj"))
                        {
                            _3DobjectClicked = true;
                            wallClicked = paintingClicked = false;

                            menuOpen(_3DObjectsMenu);
                            _3DDataLoad2UI(ObjId);
                            activeInfoMenu(ObjId);
                            print("A3");
                        }

                        counterTargetCleaner = 0;
                    }
                    else
                    {
                        target = null;
                        wallClicked = paintingClicked = _3DobjectClicked = false;
                    }
                }
            }
            else
            {
                RaycastHit hit2;
                // This is a physics raycast, so it reports the 3D collider behind the UI, not the
                // UI element itself.
                target2 = GetClickedObject(out hit2);
                // if the user clicks somewhere that is not a dynamic object and is not on an input/menu control, just close it
                if (target2 != null && target2.transform.tag != "dynamicInputField" && target != null)
                {
                    target = null;
                    wallClicked = paintingClicked = _3DobjectClicked = false;
                    paintingLink.text = string.Empty;
                    paintingDesc.text = string.Empty;

                    _3DLink.text = string.Empty;
                    _3DDesc.text = string.Empty;
                }
            }
        }

        // if a target is defined, continously update the object array with the new link and desc data from input box. updateData also saves the object rotation and position
        if (target != null)
        {
            // Column 5 holds the painting link, column 2 the 3D link, and column 8 the description
            // for both. Walls write only their transform.
            if (paintingClicked == true)
            {
                GeneralFunctions.objects[ObjId, 5] = paintingLink.text;
                GeneralFunctions.objects[ObjId, 8] = paintingDesc.text;
            }
            else if (_3DobjectClicked == true)
            {
                GeneralFunctions.objects[ObjId, 2] = _3DLink.text;
                GeneralFunctions.objects[ObjId, 8] = _3DDesc.text;
            }

            updateData(ObjId, target);
        }
    }

    void EverySecondLoop()
    {
        // The counter climbs to 31 and the clear happens on the following tick, giving about 31
        // seconds in all.
        if(counterTargetCleaner > 30)
        {
            target = null;
            paintingClicked = _3DobjectClicked = wallClicked = false;
            counterTargetCleaner = 0;

        } else
        {
            counterTargetCleaner++;
        }
    }

    
    int getObjID(GameObject theObject)
    {
        string name = theObject.name;
        // The name must contain an underscore. Without one, parts has a single element and
        // parts[1] throws. "Painting_12_b" gives 12. A non-numeric part gives 0.
        string[] parts = name.Split(new char[] { '_' });
        int theId;
        int.TryParse(parts[1], out theId);

        return theId;
    }

    GameObject GetClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            target = hit.collider.gameObject;
        }
        return target;
    }


    void paintingDataLoad2UI(int id)
    {
        paintingLink.text = GeneralFunctions.objects[id, 5];
        paintingDesc.text = GeneralFunctions.objects[id, 8];
    }

    void _3DDataLoad2UI(int id)
    {
        // When the link column is null, both 3D fields are emptied, so that the previous object's
        // text is not written to this object's row.
        if (GeneralFunctions.objects[id, 2] != null)
        {
            _3DLink.text = GeneralFunctions.objects[id, 2];
            _3DDesc.text = GeneralFunctions.objects[id, 8];
        }
        else
        {
            _3DLink.text = _3DDesc.text = string.Empty;
        }
    }

    void updateData(int theID, GameObject aTarget)
    {
        // vectorToString gives "(x, y, z)". With the brackets removed, the stored value is "x, y, z".
        string newScale = GeneralFunctions.vectorToString(aTarget.transform.localScale);
        newScale = newScale.Replace("(", string.Empty);
        newScale = newScale.Replace(")", string.Empty);

        // Rotation is stored in world space, while position and scale are stored in local space.
        string newRotation = GeneralFunctions.vectorToString(aTarget.transform.eulerAngles);
        newRotation = newRotation.Replace("(", string.Empty);
        newRotation = newRotation.Replace(")", string.Empty);

        string newPosition = GeneralFunctions.vectorToString(aTarget.transform.localPosition);
        newPosition = newPosition.Replace("(", string.Empty);
        newPosition = newPosition.Replace(")", string.Empty);

        GeneralFunctions.objects[theID, 6] = newPosition;  // position
        GeneralFunctions.objects[theID, 7] = newScale;     // scale
        GeneralFunctions.objects[theID, 9] = newRotation;  // rotation
    }

    void activeInfoMenu(int id)
    {
        // Only called for paintings and 3D objects. Wall clicks do not change the info box.
        infoMenu.SetActive(true);
        // show the menu box with description
        infoMenuText.text = GeneralFunctions.objects[id, 8];
    }

    void menuOpen(GameObject menu)
    {
        // Hides all three menus before showing the given one, so only one is ever visible. It must be
        // one of these three.
        paintingMenu.SetActive(false);
        _3DObjectsMenu.SetActive(false);
        wallsMenu.SetActive(false);
        menu.SetActive(true);
        
    }
}
