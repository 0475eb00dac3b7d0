/*
 * Places OBJ models on walls and lets the user move, scale, rotate or delete them. While
 * create3DObjectNow(true) is in effect, a Control+left click on a DynamicWalls surface starts
 * createNewObject at the hit point. That method spawns the prefab, passes the URL in
 * objUrlInputField to its OBJ component, parents the model under the loaded exhibition, and
 * records it through OBJ_Man1.storeObj2Table. A separate left click on a Dynamic3DObj starts a
 * drag. The mode chosen through the public setters, together with the x, c and z keys, decides how
 * mouse movement changes the model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class loadExternalObj : MonoBehaviour
{

    public GameObject _3DObjectPrefab;
    GameObject target;
    /// <summary>
    /// Counts models made by this component and forms part of each name. With liveObjects 0 and
    /// paintingCounter 5, the name is "3D0Obj_5".
    /// </summary>
    int liveObjects = 0;
    public InputField objUrlInputField;
    public InputField objDescInputField;
    OBJ_Man1 objMan1;
    public GameObject manager;
    bool _mouseState;
    public Vector3 screenSpace;
    public Vector3 offset;
    bool move, scale, rotate, delete;

    bool create3DObjectActive = false;

    // Use this for initialization
    void Start()
    {
        // manager must carry an OBJ_Man1, because save3DObject stores rows through it.
        objMan1 = (OBJ_Man1)manager.GetComponent(typeof(OBJ_Man1));
        objUrlInputField.text = "http://models.example/3d/c1.obj";
    }

    // Update is called once per frame
    void Update()
    {

        // Creation needs LeftControl to be held at the moment the button is pressed, as well as
        // create3DObjectActive.
        if ((Input.GetMouseButtonDown(0) == true) && Input.GetKey(KeyCode.LeftControl) && (create3DObjectActive))
        {
            print("2) edwwwww --->");
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                RaycastHit hit;
                target = GetClickedObject(out hit);

                if ((target != null) && (target.tag == "DynamicWalls"))
                {
                    print("3) edwwwww --->");
                    StartCoroutine(createNewObject(hit.point));
                }
            }

        }

        // This block also runs on a Control click and replaces target with its own hit, so a wall
        // click does not start a drag.
        if ((Input.GetMouseButtonDown(0) == true) && !EventSystem.current.IsPointerOverGameObject())
        {
            RaycastHit hit;
            target = GetClickedObject(out hit);

            if ((target != null) && (target.tag == "Dynamic3DObj"))
            {

                _mouseState = true;
                print("a");
            }
        }

        if (Input.GetMouseButtonUp(0) == true)
        {
            _mouseState = false;
        }

        if (_mouseState)
        {
            print("b");
            if (move)
            {
                print("c");
                float mouseX = Input.GetAxis("Mouse X") / 10;
                float mouseY = Input.GetAxis("Mouse Y") / 10;

                // Unlike OBJ_Man1, moves use world axes. With z held, horizontal mouse movement
                // moves along z; with c held, vertical movement moves along y. Otherwise a mouse X
                // of 3 moves x by -0.3, and mouse Y moves y.
                if (Input.GetKey("z"))
                {
                    target.transform.position += new Vector3(0f, 0f, mouseX);

                }
                else if (Input.GetKey("c"))
                {
                    target.transform.position += new Vector3(0f, mouseY, 0f);

                }
                else
                {
                    target.transform.position += new Vector3(-mouseX, 0f, 0f);
                    target.transform.position += new Vector3(0f, mouseY, 0f);

                }
            }

            if (scale)
            {
                // Scaling is relative: each frame changes an axis by 1% of its current value, so 2
                // becomes 2.02 growing or 1.98 with Shift. Repeated shrinking never reaches zero.
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    if (Input.GetKey("x"))
                    {
                        target.transform.localScale -= new Vector3(target.transform.localScale.x * 0.01f, 0f, 0f);

                    }
                    else if (Input.GetKey("c"))
                    {
                        target.transform.localScale -= new Vector3(0f, target.transform.localScale.y * 0.01f, 0f);

                    }
                    else if (Input.GetKey("z"))
                    {
                        target.transform.localScale -= new Vector3(0f, 0f, target.transform.localScale.z * 0.01f);

                    }
                    else
                    {

                        // Each line reads its own axis, so all three shrink by exactly 1% even
                        // though they run one after another.
                        target.transform.localScale -= new Vector3(target.transform.localScale.x * 0.01f, 0f, 0f);
                        target.transform.localScale -= new Vector3(0f, target.transform.localScale.y * 0.01f, 0f);
                        target.transform.localScale -= new Vector3(0f, 0f, target.transform.localScale.z * 0.01f);
                    }

                }
                else
                {
                    if (Input.GetKey("x"))
                    {
                        target.transform.localScale += new Vector3(target.transform.localScale.x * 0.01f, 0f, 0f);

                    }
                    else if (Input.GetKey("c"))
                    {
                        target.transform.localScale += new Vector3(0f, target.transform.localScale.y * 0.01f, 0f);

                    }
                    else if (Input.GetKey("z"))
                    {
                        target.transform.localScale += new Vector3(0f, 0f, target.transform.localScale.z * 0.01f);

                    }
                    else
                    {

                        target.transform.localScale += new Vector3(target.transform.localScale.x * 0.01f, 0f, 0f);
                        target.transform.localScale += new Vector3(0f, target.transform.localScale.y * 0.01f, 0f);
                        target.transform.localScale += new Vector3(0f, 0f, target.transform.localScale.z * 0.01f);

                    }
                }
            }

            if (rotate)
            {
                // Mouse deltas times 10 become degrees, so a delta of 0.5 turns 5 degrees.
                // Rotating about the object's own position spins it in place. x limits the turn to
                // its up axis and c to its right axis.
                float mouseX = Input.GetAxis("Mouse X") * 10;
                float mouseY = Input.GetAxis("Mouse Y") * 10;

                if (Input.GetKey("x"))
                {
                    target.transform.RotateAround(target.transform.position, target.transform.up, mouseX);

                }
                else if (Input.GetKey("c"))
                {
 
                    target.transform.RotateAround(target.transform.position, target.transform.right, mouseY);

                }
                else
                {

                    target.transform.RotateAround(target.transform.position, target.transform.up, mouseX);
                    target.transform.RotateAround(target.transform.position, target.transform.right, mouseY);

                }

            }

            if (delete)
            {
                // The row is marked before Destroy, and the drag is ended so the destroyed target
                // is not edited next frame.
                setDeletedObject(target.name);
                GameObject.Destroy(target);
                _mouseState = false;
            }

        }

    }

    /// <summary>
    /// Same scan as in OBJ_Man1: every row in GeneralFunctions.objects whose name matches is marked
    /// deleted.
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
    /// Spawns the model turned 10 degrees about y. Yielding gm makes Unity resume the coroutine on
    /// the next frame, so parenting and saving happen one frame after creation.
    /// </summary>
    IEnumerator createNewObject(Vector3 destination)
    {

        GameObject gm = Instantiate(_3DObjectPrefab, destination, Quaternion.Euler(new Vector3(0, 10, 0)));
        OBJ obj = gm.GetComponent<OBJ>();
        obj.loadOBJfromOtherClass(objUrlInputField.text);
        gm.tag = "Dynamic3DObj";
        // The name must be set before save3DObject, which finds the model again by this name.
        gm.name = "3D" + liveObjects + "Obj_" + GeneralFunctions.paintingCounter;
        liveObjects++;
        yield return gm;

        GameObject exhibitionParent = GameObject.Find(GeneralFunctions.exhibitionLoaded);
        // Assigning parent keeps the world position. The localPosition saved next is therefore
        // relative to the exhibition, which is why saving comes after parenting.
        gm.transform.parent = exhibitionParent.transform;

        save3DObject(gm.name, objUrlInputField.text, objDescInputField.text);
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

    void save3DObject(string name, string link, string desc)
    {
        GameObject target = GameObject.Find(name); // the new model, not the wall that was clicked

        // Removes any parentheses from the text vectorToString returns, leaving only the
        // components.
        string thescale = GeneralFunctions.vectorToString(target.transform.localScale);
        thescale = thescale.Replace("(", string.Empty);
        thescale = thescale.Replace(")", string.Empty);

        string therotation = GeneralFunctions.vectorToString(target.transform.eulerAngles);
        therotation = therotation.Replace("(", string.Empty);
        therotation = therotation.Replace(")", string.Empty);

        string thePosition = GeneralFunctions.vectorToString(target.transform.localPosition);
        thePosition = thePosition.Replace("(", string.Empty);
        thePosition = thePosition.Replace(")", string.Empty);

        // Fills the row layout that storeObj2Table copies: name, exhibition id, link, type, text,
        // colour, position, scale, description and rotation.
        GeneralFunctions.theObject[0] = name;
        GeneralFunctions.theObject[1] = GeneralFunctions.exhibitionId;
        GeneralFunctions.theObject[2] = link;
        GeneralFunctions.theObject[3] = "3DObject";
        GeneralFunctions.theObject[4] = "null"; //display text
        GeneralFunctions.theObject[5] = "null"; //Colour
        GeneralFunctions.theObject[6] = thePosition; //PositionXYZ
        GeneralFunctions.theObject[7] = thescale;//3DTransformXYZ
        GeneralFunctions.theObject[8] = desc;
        GeneralFunctions.theObject[9] = therotation; //Rotation
        GeneralFunctions.theObject[10] = "ok";

        // The row index is paintingCounter, and it is incremented afterwards so the next model
        // gets the next row.
        objMan1.storeObj2Table(GeneralFunctions.paintingCounter, GeneralFunctions.theObject);
        GeneralFunctions.paintingCounter++;
    }

    public void Move3DObjects()
    {
        move = true;
        scale = false;
        rotate = false;
        delete = false;
    }

    public void Scale3DcObjects()
    {
        scale = true;
        move = false;
        rotate = false;
        delete = false;
    }

    public void Reset3DSelections()
    {
        move = false;
        scale = false;
        rotate = false;
        delete = false;
    }

    public void Delete3DObject()
    {
        delete = true;
        rotate = false;
        scale = false;
        move = false;
    }

    public void Rotate3DObject()
    {
        delete = false;
        rotate = true;
        scale = false;
        move = false;
    }

    /// <summary>
    /// This switch only gates the Control-click creation path; editing existing models works
    /// whatever its value.
    /// </summary>
    public void create3DObjectNow(bool active)
    {
        create3DObjectActive = active;
    }

}
