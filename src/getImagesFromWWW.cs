/*
 * Searches for images through one of four service endpoints and lists the results as a vertical
 * strip of picture items. Flags set by the three search selectors decide where callImagesFromWWW
 * sends its query, and uploaded collections use a request of their own. Each reply goes to
 * addImages, which clears the strip and starts one download per line through the proxy. Downloads
 * place images and fill GeneralFunctions.searchedItemsData in the order they finish, each row
 * keyed by the index carried in the object's name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Synthesis.GetData;


public class getImagesFromWWW : MonoBehaviour {
    public InputField searchWord;
    public Slider loadSlider;
    public RectTransform imagesRecTransform;
    public Transform parent;
    public GameObject imagePrefab;
    public Toggle googleToggle;
    public Toggle europeanaToggle;

    public InputField uploadedCollectionName;
    string europeanaUrl;
    string googleUrl;
    string synthesisUrl;
    string uploadedUrl;
    int countLoadedImages;
    bool google;
    bool synthesis;

    void Awake()
    {
        europeanaUrl = "http://" + GeneralFunctions.domainName + "services/imageCallEuropeana.php";
        googleUrl = "http://" + GeneralFunctions.domainName + "services/imageCallGoogle.php";
        synthesisUrl = "http://" + GeneralFunctions.domainName + "services/imageCallSynthesis.php";
        uploadedUrl = "http://" + GeneralFunctions.domainName + "services/imageCallUploaded.php";
    }

    /// <summary>
    /// With both flags false, which europeanaSearch sets, the search goes to Europeana.
    /// </summary>
    public void googleSearch()
    {
        google = true;
        synthesis = false;
    }

    public void europeanaSearch()
    {
        google = false;
        synthesis = false;
    }

    public void synthesisSearch()
    {
        synthesis = true;
        google = false;
    }

    public void callUploadedImages(GameObject collection)
    {
        // The request word is the user's name and the collection object's name joined by a slash,
        // for example "ann/summer".
        string st = GeneralFunctions.username + "/" + collection.name;
        print("the path is= " + st);
        StartCoroutine(getImagesFromUploadedData(st));
    }
    //----------------------------------------------start

    public void callImagesFromWWW()
    {
        print("Search for -->" + searchWord.text);
        if (google) { StartCoroutine(getImagesFromGoogle(searchWord.text)); print("googleSearch"); }
        else if (synthesis) { StartCoroutine(getImagesFromSynthesis(searchWord.text)); print("synthesisSearch"); }
        else { StartCoroutine(getImagesFromEuropeana(searchWord.text)); print("europeanaSearch"); }
    }

    IEnumerator getImagesFromSynthesis(string searchWord)
    {
        WWWForm form = new WWWForm();
        form.AddField("word", searchWord);

        WWW www = new WWW(synthesisUrl, form);
        yield return www;

        if (www.text == string.Empty) { /*error*/ }
        else
        {
            addImages(www.text);
        }
    }

    IEnumerator getImagesFromGoogle(string searchWord)
    {
        WWWForm form = new WWWForm();
        form.AddField("word", searchWord);

        WWW www = new WWW(googleUrl, form);
        yield return www;
        print("Data-> " + www.text + ", Error|-> " + www.error + ", Link-->" + googleUrl);

        if (www.text == string.Empty) { /*error*/ }
        else
        {
            addImages(www.text);
        }
    }

    IEnumerator getImagesFromEuropeana(string searchWord)
    {

        print("--> " + searchWord);
        WWWForm form = new WWWForm();
        print("a1");
        form.AddField("word", searchWord);
        print("a2");
        WWW www = new WWW(europeanaUrl, form);

        yield return www;
        print("a3");

        print("Data-> " + www.text + " |-> " + www.error);
        if (www.text == string.Empty) { /*error*/ }
        else
        {
            addImages(www.text);
        }

    }
    //---------------------------------------------------end
    IEnumerator getImagesFromUploadedData(string searchWord)
    {
        print("--> " + searchWord);

        WWWForm form = new WWWForm();
        form.AddField("word", searchWord);
        // Only the uploaded-images request sends list set to "false".
        form.AddField("list", "false");
        WWW www = new WWW(uploadedUrl, form);

        yield return www;

        if (www.text == string.Empty) { /*error*/ }
        else
        {
            addImages(www.text);
        }
    }

    void addImages(string data)
    {
        loadSlider.value = 0;
        // The reply is split on '\n' and the piece after the last one is skipped. Each line needs
        // three tab fields: 1 is the description and 2 is the image URL.
        string[] lines = data.Split('\n');
        
        loadSlider.maxValue = lines.Length;
        int childcount = parent.childCount;
        // The counter is reset before any download starts; each successful download uses it and
        // then advances it.
        countLoadedImages = 0;

        for (int i = 0; childcount > i; ++i)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
        for (int i = 0; i < lines.Length - 1; i++)
        {
            string[] theData = lines[i].Split('\t');
            print(theData.Length);
            StartCoroutine(loadTexture(theData[2], theData[1]));
        }
    }

    IEnumerator loadTexture(string url, string itemDesc)
    {

        float y = 0;
        // The proxy form of the URL, not the source URL, is what gets stored for the item.
        url = "http://" + GeneralFunctions.domainName + "services/proxy.php?url=" + System.Uri.EscapeDataString(url);
        WWW www = new WWW(url);

        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            GameObject c = Instantiate(imagePrefab);
            RawImage image = (RawImage)c.GetComponent(typeof(RawImage));
            image.texture = www.texture;


            // Rows are 130 apart, and the content height covers every row placed so far: the third
            // image (count 2) sets the height to 390.
            y = (countLoadedImages) * -130;
            c.transform.parent = parent.transform; //the parent is the scroll rectangle panel
            c.transform.localPosition = new Vector3(0, y, 0); //set the position to element

            // getThisImage parses the index in this name to find the row. Failed downloads take no
            // index, so rows stay contiguous but follow completion order, not line order.
            c.name = "painting_" + countLoadedImages;
            c.SetActive(true);

            imagesRecTransform.sizeDelta = new Vector2(imagesRecTransform.rect.width, (countLoadedImages + 1) * (130));

            //save searched item
            GeneralFunctions.searchedItemsData[countLoadedImages, 0] = itemDesc;
            GeneralFunctions.searchedItemsData[countLoadedImages, 1] = url;
            //done save

            countLoadedImages++;
            loadSlider.value++;
        }
        else { print("eror: " + www.error); print("error: " + url); }
    }
}
