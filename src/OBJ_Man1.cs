/*
 * Lets the user drag and resize flat objects tagged DynamicObj, and keeps a shared table of object
 * records. Each frame, a left click that is not over UI casts a ray from the main camera. Hitting
 * a DynamicObj while GeneralFunctions.startDynamicSystems is set starts a drag, which lasts until
 * the button is released. During the drag, the mode flag last chosen through a public setter
 * decides the edit: move, scale both axes, scale one axis, or delete. storeObj2Table writes rows
 * into GeneralFunctions.objects, and setDeletedObject marks those rows by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OBJ_Man1 : MonoBehaviour
{

    bool _mouseState;
    GameObject target;
    public Vector3 screenSpace;
    public Vector3 offset;
    public Camera camx, cam2;
    public InputField texturePath;
    public InputField desc;
    public Text linkText, descText;
    public bool theNewObject = false;

    /// <summary>
    /// Each mode setter below turns its own flag on and the others off, so at most one edit runs
    /// during a drag.
    /// </summary>
    bool move, scale, scaleX, scaleY, delete, leftControl;

    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {

        // IsPointerOverGameObject keeps clicks on UI controls from selecting scene objects.
        if ((Input.GetMouseButtonDown(0) == true) && (!EventSystem.current.IsPointerOverGameObject()))
        {
            RaycastHit hit;
            target = GetClickedObject(out hit);

            if ((target != null) && (target.tag == "DynamicObj") && (GeneralFunctions.startDynamicSystems))
            {

                _mouseState = true;
                // These record the object's screen depth and the click's offset from it; the edit
                // code below works from mouse deltas instead.
                screenSpace = Camera.main.WorldToScreenPoint(target.transform.position);
                offset = target.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
            }
        }

        // Releasing the button anywhere ends the drag, even over UI.
        if (Input.GetMouseButtonUp(0) == true)
        {
            _mouseState = false;
        }

        if (_mouseState)
        {
            if (move)
            {

                // Deltas are divided by 10 and applied along the object's own axes; a rightward
                // delta of 2 moves it 0.2 units opposite its right axis.
                float mouseX = Input.GetAxis("Mouse X") / 10;
                float mouseY = Input.GetAxis("Mouse Y") / 10;

                target.transform.localPosition -= target.transform.right * mouseX;
                target.transform.localPosition += target.transform.up * mouseY;
            }

            if (scale)
            { 
                // Each frame the button is held adds or removes 0.01 on x and y, so 60 frames
                // change each by 0.6.
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    target.transform.localScale -= new Vector3(0.01f, 0f, 0f);
                    target.transform.localScale -= new Vector3(0f, 0.01f, 0f);
                }
                else
                {
                    target.transform.localScale += new Vector3(0.01f, 0f, 0f);
                    target.transform.localScale += new Vector3(0f, 0.01f, 0f);
                }
            }

            if (scaleX)
            {
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    target.transform.localScale -= new Vector3(0.01f, 0f, 0f);
                }
                else
                {
                    target.transform.localScale += new Vector3(0.01f, 0f, 0f);
                }
            }
            if (scaleY)
            {
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    target.transform.localScale -= new Vector3(0f, 0.01f, 0f);
                }
                else
                {
                    target.transform.localScale += new Vector3(0f, 0.01f, 0f);
                }
            }





            // The row is marked before Destroy, and _mouseState is cleared so the destroyed target
            // is not edited on the next frame.
            if (delete)
            {
                setDeletedObject(target.name);
                Destroy(target);
                _mouseState = false;
            }

        }

    }

    /// <summary>
    /// Checks all MAXOBJECTS rows and marks every row whose name matches, so duplicate names are
    /// all marked.
    /// </summary>
    void setDeletedObject(string objname)
    {
        for (int i = 0; i < GeneralFunctions.MAXOBJECTS; i++)
        {

            if (GeneralFunctions.objects[i, 0] == objname)
            {
                GeneralFunctions.objects[i, 10] = "deleted";
            }
        }
    }

    /// <summary>
    /// Overwrites row i with columns 0 to 9 of a, so a needs at least ten entries; column 10 is
    /// always set to "ok", whatever a holds there.
    /// </summary>
    public void storeObj2Table(int i, string[] a)
    {

        GeneralFunctions.objects[i, 0] = a[0];
        GeneralFunctions.objects[i, 1] = a[1];
        GeneralFunctions.objects[i, 2] = a[2];
        GeneralFunctions.objects[i, 3] = a[3];
        GeneralFunctions.objects[i, 4] = a[4];
        GeneralFunctions.objects[i, 5] = a[5];
        GeneralFunctions.objects[i, 6] = a[6];
        GeneralFunctions.objects[i, 7] = a[7];
        GeneralFunctions.objects[i, 8] = a[8];
        GeneralFunctions.objects[i, 9] = a[9];
        GeneralFunctions.objects[i, 10] = "ok";

        printPaintingsData();

    }

    /// <summary>
    /// Stops at the first row with a null name, so rows after a gap are not printed.
    /// </summary>
    public void printPaintingsData()
    {
        for (int i = 0; i < GeneralFunctions.MAXOBJECTS && GeneralFunctions.objects[i, 0] != null; i++)
        {
            print(i + ") -" + GeneralFunctions.objects[i, 0] + "-  -" + GeneralFunctions.objects[i, 1] + "-,  -" + GeneralFunctions.objects[i, 2] + "-,  -" + GeneralFunctions.objects[i, 3] + "-,  -" + GeneralFunctions.objects[i, 4] + "-,  -" + GeneralFunctions.objects[i, 5] + "-,  -" + GeneralFunctions.objects[i, 6] + "-,  -" + GeneralFunctions.objects[i, 7] + "-,  -" + GeneralFunctions.objects[i, 8] + "-,  -" + GeneralFunctions.objects[i, 9] + "-,  -" + GeneralFunctions.objects[i, 10] + "-\n");
        }
    }

    /// <summary>
    /// This Raycast overload has no distance limit, so scaling the direction by 10 does not change
    /// what is hit; target stays null on a miss.
    /// </summary>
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

    public void MoveObjects()
    {
        move = true;
        scale = false;
        scaleX = false;
        scaleY = false;
        delete = false;
    }

    public void ScaleObjects()
    {
        scale = true;
        move = false;
        scaleX = false;
        scaleY = false;
        delete = false;
    }

    public void ResetSelections()
    {
        move = false;
        scale = false;
        scaleX = false;
        scaleY = false;
        delete = false;
    }

    public void ScaleXObject()
    {
        scaleX = true;
        scaleY = false;
        scale = false;
        move = false;
        delete = false;
    }

    public void ScaleYObject()
    {
        scaleY = true;
        scaleX = false;
        scale = false;
        move = false;
        delete = false;
    }

    public void DeleteObject()
    {
        delete = true;
        scaleY = false;
        scaleX = false;
        scale = false;
        move = false;
    }

    /// <summary>
    /// Besides raising makeNewPainting, this clears every edit mode.
    /// </summary>
    public void NewPainting()
    {
        GeneralFunctions.makeNewPainting = true;
        delete = false;
        scaleY = false;
        scaleX = false;
        scale = false;
        move = false;
    }

    public void SetObject()
    {

    }

}
