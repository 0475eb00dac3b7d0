/*
 * Connects UI buttons to exhibition loading. It gets a getCollection component from object a,
 * finds the row named after the clicked button in GeneralFunctions.loadExhibition to fill the text
 * fields, and replaces the shown exhibition by destroying the current one before requesting the
 * next.
 */
using UnityEngine;
using UnityEngine.UI;
using Synthesis.GetData;

public class ButtonManager : MonoBehaviour {

	public GameObject a;
    Synthesis.GetData.getCollection collection;
    public Text exhDescContent;
    public InputField exhNametxt;
    public InputField exhDescriptiontxt;

    // Use this for initialization
    void Start()
    {
        // Start must run before the handlers that call collection, since they all use this lookup.
        collection = (Synthesis.GetData.getCollection)a.GetComponent(typeof(Synthesis.GetData.getCollection));
    }


    public void loadAuthorExhibitions(){
        
        collection.getTheExhibition(gameObject.name);
        
    }

    public void loadExhibitionDescription(){
        int cnt = 0;
       
        // Scans rows until column 2 equals this button's name; that row then supplies the name
        // from column 1 and the description from column 3.
        for(; gameObject.name != GeneralFunctions.loadExhibition[cnt, 2]; cnt++);

        exhDescContent.text = GeneralFunctions.loadExhibition[cnt, 3];
        GeneralFunctions.exhibitionId2Load = GeneralFunctions.loadExhibition[cnt, 2];
        exhNametxt.text = GeneralFunctions.loadExhibition[cnt, 1];
        exhDescriptiontxt.text = GeneralFunctions.loadExhibition[cnt, 3];

    }

    public void loadTheFinalExhibition(){
        // Destroys first, while exhibitionLoaded still names the old exhibition, because
        // exhibitionLoaded is overwritten below.
        destroyLoadedExhibition();
        collection.getTheCollection(GeneralFunctions.exhibitionId2Load);
        GeneralFunctions.exhibitionLoaded = GeneralFunctions.exhibitionId2Load;
    }

    public void destroyLoadedExhibition(){

        GameObject theexhibition2delete;
        // Find runs before resetData, so the lookup uses the name as it was on entry.
        theexhibition2delete = GameObject.Find(GeneralFunctions.exhibitionLoaded);
        GeneralFunctions.resetData();
        Destroy(theexhibition2delete);

        collection.clearFloorStatus();

    }

    public void editMode(){
        GeneralFunctions.editMode = true;
    }

}
