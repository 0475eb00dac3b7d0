/*
 * Fetches users, their exhibitions and one exhibition's objects from a single web service, telling
 * the requests apart by a cmd field of 1, 2 or 3. Replies hold records split by '#' with
 * tab-separated fields. Users and exhibitions become stacked buttons, and objects become scene
 * objects built from prefabs or resources. Loaded rows are copied into the shared GeneralFunctions
 * tables. In edit mode each object is also handed to OBJ_Man1 under an index taken from
 * CreatePainting. Start must run before any public call, because it resolves both components and
 * builds the request URL.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace Synthesis.GetData
{
    public class getCollection : MonoBehaviour
    {
        string GetCollectionUrl;

        string theUserData;
        string theExhibitionData;
        string theCollectionData;

        int count;

        float y;
        public GameObject paintingObjectPrefab;
        public GameObject authorButtontPrefab;
        public Text authorButtontText;
        public GameObject authorsPanel;
        public RectTransform authorsRecTransforml;
        public Transform parent;

        float yy;
        public GameObject exhibitionButtontPrefab;
        public Text exhibitionButtontText;
        public GameObject exhibitionPanel;
        public RectTransform exhibitionRecTransforml;
        public Transform parent2;

        public GameObject manager4LoadEdit;
        public GameObject DynamicObjsEdit;
        OBJ_Man1 man1;
        CreatePainting createPaintingFromLoaded;
        public Slider dataLodingSlider;
        public Text dataLodingSliderText;

        public InputField exhNametxt;
        public InputField exhDescriptiontxt;

        public GameObject _3DObjectPrefab;

        public GameObject[] floorNumber;

        void Start()
        {
            man1 = (OBJ_Man1)manager4LoadEdit.GetComponent(typeof(OBJ_Man1));
            createPaintingFromLoaded = (CreatePainting)DynamicObjsEdit.GetComponent(typeof(CreatePainting));
            GetCollectionUrl = "http://"+GeneralFunctions.domainName+ "services/getExhibition.php";
        }

        public void getTheUsers()
        {
            StartCoroutine(GetUsers());
        }

        IEnumerator GetUsers()
        {
            theUserData = null;

            WWWForm form = new WWWForm();
            form.AddField("cmd", "1");

            WWW www = new WWW(GetCollectionUrl, form);

            yield return www;
            if (www.text == string.Empty)
            {
                print("There was an error getting the users: " + www.error + " ->" + www.text);
            }
            else
            {
                theUserData = www.text;
                getAuthorsList(theUserData);
            }
        }

        void getAuthorsList(string data)
        {
            // The loop skips the piece after the last '#', but the panel height still counts it,
            // leaving one spare 35-unit row.
            string[] lines = data.Split('#');
            float y1 = 0;
            authorsRecTransforml.sizeDelta = new Vector2(authorsRecTransforml.rect.width, (lines.Length * 35));

            // Destroy takes effect at the end of the frame, so indexing children by i stays valid
            // while old buttons are removed.
            for (int childCount = parent.childCount, i = 0; childCount > i; i++)
            {
                Destroy(parent.GetChild(i).gameObject);
            }

            for (int i = 0; i < lines.Length - 1; i++)
            {
                // Each record needs at least four fields: 1 and 2 form the label, and 3 names the
                // button.
                string[] theData = lines[i].Split('\t');

                print("ic=" + i + "-" + lines.Length + "  - " + theData.Length + "   0->" + theData[0] + " 1->" + theData[1] + " 2->" + theData[2] + " 3->" + theData[3]);
                authorButtontText.text = (theData[1] + " " + theData[2]);
                GameObject c = Instantiate(authorButtontPrefab);
                c.name = theData[3];
                c.transform.parent = authorsPanel.transform; //the parent is the scroll rectangle panel

                // Buttons stack downward 35 apart, starting at -35: record 0 sits at -35 and
                // record 2 at -105.
                y1 = (i + 1) * -35;
                c.transform.localPosition = new Vector3(0, y1, 0); //set the position to element
            }
        }

        public void getTheExhibition(string username)
        {
            StartCoroutine(GetExhibition(username));
        }

        IEnumerator GetExhibition(string username)
        {
            theExhibitionData = string.Empty;

            WWWForm form = new WWWForm();
            form.AddField("cmd", "2");
            form.AddField("username", username);

            WWW www = new WWW(GetCollectionUrl, form);

            yield return www;
            if (www.text == string.Empty)
            {
                print("There was an error getting the exhibitions: " + www.error);
            }
            else
            {
                
                theExhibitionData = www.text;
                getExhibitionList(theExhibitionData);
                print(theExhibitionData);
            }
        }

        void getExhibitionList(string data)
        {
            string[] lines = data.Split('#');
            
            exhibitionRecTransforml.sizeDelta = new Vector2(exhibitionRecTransforml.rect.width, (lines.Length * 35));
            for (int childCount = parent2.childCount, i = 0; childCount > i; i++)
            {
                Destroy(parent2.GetChild(i).gameObject);
            }

            for (int i = 0; i < lines.Length-1; i++)
            {
                string[] theData = lines[i].Split('\t');

                // Each record needs four fields: 1 is the label and 2 names the button. All four
                // go into row i of GeneralFunctions.loadExhibition, so rows beyond this reply keep
                // whatever they held before.
                print(theData[0] + " - " + theData[1] + " - " + theData[2] + " - " + theData[3]);
                exhibitionButtontText.text = theData[1];
                GameObject c = Instantiate(exhibitionButtontPrefab);
                c.transform.parent = exhibitionPanel.transform; //the parent is the scroll rectangle panel

                yy = (i + 1) * -35;
                c.transform.localPosition = new Vector3(0, yy, 0); //set the position to element

                c.name = theData[2];

                GeneralFunctions.loadExhibition[i, 0] = theData[0];
                GeneralFunctions.loadExhibition[i, 1] = theData[1];
                GeneralFunctions.loadExhibition[i, 2] = theData[2];
                GeneralFunctions.loadExhibition[i, 3] = theData[3];
            }
        }

        public void getTheCollection(string exhID)
        {
            // The slider is shown at zero before the request; createExhibition raises it and
            // DestroySentDataSlider hides it.
            dataLodingSliderText.text = "Loading..";
            dataLodingSlider.value = 0;
            dataLodingSlider.gameObject.SetActive(true);

            StartCoroutine(GetCollId(exhID));
        }

        IEnumerator GetCollId(string ExhId)
        {
            theCollectionData = string.Empty;
            // The container is created and named with the id before the request, so it exists even
            // when the reply is empty and nothing is put in it.
            GameObject loadedExh = new GameObject();
            loadedExh.name = ExhId;

            WWWForm form = new WWWForm();
            form.AddField("cmd", "3");
            form.AddField("collectionid", ExhId);

            WWW www = new WWW(GetCollectionUrl, form);

            yield return www;
            if (www.text == string.Empty) {
                print(www.text + "\nThere was an error loading the exhibition: " + www.error); }
            else {
                theCollectionData = www.text;
                createExhibition(theCollectionData, loadedExh);
                print("doneCollectionGet");
            }
            // In edit mode the id is kept as the old exhibition id whether or not the load
            // succeeded.
            if (GeneralFunctions.editMode == true)
            {
               
                GeneralFunctions.exhibitionOldId = ExhId;
            }
        }

        void createExhibition(string data, GameObject loadedExh)
        {


            // The container's name, which is the requested id, becomes the current exhibition id.
            GeneralFunctions.exhibitionId = loadedExh.name;
            // maxValue is the record count, one less than the pieces, because the piece after the
            // final '#' is skipped. The value grows by one per record, so the bar ends full.
            dataLodingSlider.maxValue = data.Split('#').Length - 1;
            string[] lines = data.Split('#');

            for (int i = 0; i < lines.Length-1; i++)
            {
               
                
                // Field layout: 1 name, 2 model source for 3D objects, 3 type, 5 texture URL for
                // paintings, and 6 position, 7 scale and 9 rotation as "x,y,z". Fields 0, 4 and 8
                // are only stored.
                string[] theLine = lines[i].Split('\t');


                print("ww->" + theLine[3]);

                GameObject theObject = null;

                // The type must be one of the six listed, since the code below uses theObject in
                // every case. The four wall-like types load a resource of the same name and are
                // tagged DynamicWalls.
                if (theLine[3] == "WallA")
                { theObject = Instantiate(Resources.Load("WallA")) as GameObject; theObject.tag = "DynamicWalls"; }
                else if (theLine[3] == "WallB"){ theObject = Instantiate(Resources.Load("WallB")) as GameObject; theObject.tag = "DynamicWalls"; }
                else if (theLine[3] == "WallC"){ theObject = Instantiate(Resources.Load("WallC")) as GameObject; theObject.tag = "DynamicWalls"; }
                else if (theLine[3] == "kionas") { theObject = Instantiate(Resources.Load("kionas")) as GameObject; theObject.tag = "DynamicWalls"; }
                else if (theLine[3] == "3DObject") { theObject = Instantiate(_3DObjectPrefab); theObject.tag = "Dynamic3DObj";
                    OBJ theOBJ = theObject.GetComponent<OBJ>();
                    theOBJ.loadOBJfromOtherClass(theLine[2]);
                }
                else if (theLine[3] == "painting") {
                    theObject = Instantiate(paintingObjectPrefab); theObject.tag = "DynamicObj";
                    // The texture arrives later through a coroutine, so the painting first shows
                    // the prefab's own material.
                    loadTexture(theObject, theLine[5]);
                }
                
                // Children named "position" are hidden on every loaded object.
                foreach (Transform child in theObject.transform)
                {
                    if (child.transform.name == "position") { child.gameObject.SetActive(false); }
                }

                theObject.name = theLine[1];
                // Position is set while the object has no parent, so local equals world. Assigning
                // the parent later keeps that world position, and rotation is applied as world
                // Euler angles.
                string[] positionParts = theLine[6].Split(',');
               
                // The numbers have a dot for the decimals on every device, so they are read in the
                // invariant culture.
                theObject.transform.localPosition = new Vector3(
                    float.Parse(positionParts[0], CultureInfo.InvariantCulture),
                    float.Parse(positionParts[1], CultureInfo.InvariantCulture),
                    float.Parse(positionParts[2], CultureInfo.InvariantCulture)
                 );

                string[] scaleParts = theLine[7].Split(',');
                theObject.transform.localScale = new Vector3(
                    float.Parse(scaleParts[0], CultureInfo.InvariantCulture),
                    float.Parse(scaleParts[1], CultureInfo.InvariantCulture),
                    float.Parse(scaleParts[2], CultureInfo.InvariantCulture)
                    );

                string[] rotationParts = theLine[9].Split(',');
                theObject.transform.eulerAngles = new Vector3(
                    float.Parse(rotationParts[0], CultureInfo.InvariantCulture),
                    float.Parse(rotationParts[1], CultureInfo.InvariantCulture),
                    float.Parse(rotationParts[2], CultureInfo.InvariantCulture)
                    );

                theObject.transform.parent = loadedExh.transform;
                // The object's world height switches on its floor sign; signs already on stay on.
                enableFloorSign(theObject.transform.position.y);

                //save the loaded objects to the internal array
                GeneralFunctions.objects[i, 0] = theLine[0];
                GeneralFunctions.objects[i, 1] = theLine[1];
                GeneralFunctions.objects[i, 2] = theLine[2];
                GeneralFunctions.objects[i, 3] = theLine[3];
                GeneralFunctions.objects[i, 4] = theLine[4];
                GeneralFunctions.objects[i, 5] = theLine[5];
                GeneralFunctions.objects[i, 6] = theLine[6];
                GeneralFunctions.objects[i, 7] = theLine[7];
                GeneralFunctions.objects[i, 8] = theLine[8];
                GeneralFunctions.objects[i, 9] = theLine[9];
                // Column 10 is set to "ok" for every loaded row.
                GeneralFunctions.objects[i, 10] ="ok";

                //****SEND the loaded objects to the man1
                if (GeneralFunctions.editMode == true)
                {
                    // Field 0 is replaced by the name before the handoff. The index comes from
                    // CreatePainting's count, which is advanced after each store.
                    theLine[0] = theLine[1];
                    man1.storeObj2Table(createPaintingFromLoaded.count, theLine);
                    createPaintingFromLoaded.count++;
                }

                dataLodingSlider.value++;
            }
            count++;

            // The slider's object is deactivated three seconds after the last record.
            StartCoroutine(DestroySentDataSlider());
        }

        IEnumerator DestroySentDataSlider()
        {
            yield return new WaitForSeconds(3.0f);
            dataLodingSlider.gameObject.SetActive(false);
        }
        
        void loadTexture(GameObject theObject,string texture)
        {
            StartCoroutine(SetTheTexture(theObject, texture));
        }

        IEnumerator SetTheTexture(GameObject objt,string url)
        {
            // Images go through the service proxy. The source URL is escaped, so that its own query
            // string stays in the proxy's url parameter.
            url = "http://" + GeneralFunctions.domainName + "services/proxy.php?url=" + System.Uri.EscapeDataString(url);

            WWW www = new WWW(url);
            yield return www;
           
            // The texture is applied only when there is no error. Assigning through material gives
            // this renderer its own copy, so other paintings keep theirs.
            if (string.IsNullOrEmpty(www.error))
                objt.GetComponent<Renderer>().material.mainTexture = www.texture;
            else
                print("error: " + www.error + " " + url);
        }

        public void loadMyExhibitionsForEditiong()
        {
            // Shared data is reset before the current user's exhibitions are requested.
            GeneralFunctions.resetData();
            getTheExhibition(GeneralFunctions.username);
        }

        /// <summary>
        /// Turns on the sign of each floor whose open range strictly contains height. For example 6.2
        /// turns on index 1, while 4.7 falls in a gap and turns on nothing. Signs are never turned
        /// off here.
        /// </summary>
        void enableFloorSign(float height)
        {
            float[] floorStart = {1.3f,5.0f,10.0f,14.3f,18.8f};
            float[] floorEnd = {4.5f, 9.5f, 13.7f, 18.2f, 23.0f };

            for (int i = 0; i < floorStart.Length; i++)
            {
                if(floorStart[i] < height && height < floorEnd[i])
                {
                    floorNumber[i].SetActive(true);
                }
            }
        }

        public void clearFloorStatus()
        {
            // Turns off every floor sign, undoing what enableFloorSign switched on.
            for (int i = 0; i < floorNumber.Length; i++)
            {
                floorNumber[i].SetActive(false);
            }
        }
    }
}
