using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Resolves the clicked dynamic object and its id and logs them. It opens no menu and writes
/// nothing to the table.
/// </summary>
public class UpdateObjectDataNew : MonoBehaviour
{
    GameObject target;

    int ObjId;
    public GameObject _3DManu;
    public GameObject paintingMenu;
    public GameObject wallMenu;

    void Update()
    {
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

						// determine dynamic object type
						if (target.CompareTag("DynamicWalls"))
						{
							print("A1-> wall");
						}

						if (target.CompareTag("DynamicObj"))
						{
							print("A2-> painting");
						}

						if (target.CompareTag("Dynamic3DObj"))
						{
							print("A3-> 3dObjects");
						}
					}
					else
					{
						target = null;
					}
				}
            }
        }
    }

    int getObjID(GameObject theObject)
    {
        string name = theObject.name;
        // Same naming rule as elsewhere: an underscore is required, and a non-numeric part after
        // it gives id 0.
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
}
