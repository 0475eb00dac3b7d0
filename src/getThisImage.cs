/*
 * Handles a click on a listed picture: it resets the sibling highlights, marks this image blue,
 * and copies the matching search row into the link and description fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class getThisImage : MonoBehaviour
{
    public RawImage theimage;

    public InputField theLink;
    public InputField theDecr;
    int itemID;
    Color originalColor;
    public Transform thisTransform;
    private OBJ_Man1 objMan1;

    void Start()
    {
        originalColor = theimage.color;
        

    }

    public void getThisImge()
    {
        clearColorFromImages();
        theimage.color = Color.blue;

        // The row index follows '_', as in painting_3; a failed parse leaves itemID at 0.
        string[] parts = gameObject.name.Split('_');
        int.TryParse(parts[1], out itemID);

        theLink.text = GeneralFunctions.searchedItemsData[itemID, 1];
        theDecr.text = GeneralFunctions.searchedItemsData[itemID, 0];
    }

    public void setDefaultImageColor()
    {
        theimage.color = originalColor;
    }

    public void clearColorFromImages()
    {
       
        // Every child of thisTransform must carry this component; each one returns to the colour
        // it saved in Start.
        foreach (Transform child in thisTransform)
        {
            getThisImage g1 = (getThisImage)child.gameObject.GetComponent(typeof(getThisImage));
            g1.setDefaultImageColor();
        }
    }
}
