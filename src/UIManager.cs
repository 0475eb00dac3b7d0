using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour
{
    public InputField link;
    public InputField desc;
    public InputField exhName;
    public InputField exhDescription;
    public GameObject theSmsBox;
    public Transform thePlayer;
    public Sprite[] refreshSprites;
    public Image refreshImage;
    public GameObject manager;
    public Text txtIs;
    public Image[] manageButtons;
    public Color[] buttonCollors;
    bool moveSms = true;

    // Use this for initialization
    void Awake()
    {
#if UNITY_WEBPLAYER && !UNITY_EDITOR
    if (GeneralFunctions.manager == "1")
    {
        manager.SetActive(true);
    }
#endif
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void RestartGame()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void setExhibitionData()
    {
        GeneralFunctions.exhibitionName = exhName.text;
        GeneralFunctions.exhibitionDesc = exhDescription.text;

        string oldExName = GeneralFunctions.exhibitionId;
        GeneralFunctions.exhibitionId = userCollectionId(GeneralFunctions.username);



        GeneralFunctions.exhibitionLoaded = GeneralFunctions.exhibitionId;
        GameObject creatCollection = new GameObject();
        creatCollection.name = GeneralFunctions.exhibitionLoaded;
        if (oldExName != string.Empty)
        {
            print("not Empty");
            transferPaintingsToNewExhibition(oldExName, GeneralFunctions.exhibitionId);
        }
        makeNewExhibitionNow();
    }

    public string userCollectionId(string username)
    {
        System.DateTime myDateTime = System.DateTime.UtcNow;
        string userId_mydate = myDateTime.ToString();
        userId_mydate = userId_mydate.Replace("/", string.Empty);
        userId_mydate = userId_mydate.Replace(":", string.Empty);
        userId_mydate = userId_mydate.Replace(" ", string.Empty);
        string collectionId = username;
        collectionId += userId_mydate;
        return collectionId;
    }

    public void makeNewExhibitionNow()
    {
        GeneralFunctions.newExhibition = !GeneralFunctions.newExhibition;
    }

    public void sms4moveAction()
    {
        if (moveSms)
        {
            theSmsBox.SetActive(true);
            txtIs.text = "When you -Move- a painting, you should be directly opposite of him. Face to Face";
            moveSms = false;
        }
    }

    void transferPaintingsToNewExhibition(string oldExN, string newExN)
    {
        GameObject oldExObj = GameObject.Find(oldExN);
        GameObject newExObj = GameObject.Find(newExN);

        Transform[] objsList = oldExObj.GetComponentsInChildren<Transform>();
        foreach (Transform child in objsList)
        {
            if (child.parent == oldExObj.transform)
                child.parent = newExObj.transform;
        }
        Destroy(oldExObj);
    }

    public void callImageLoader()
    {
        Application.ExternalCall("OpenUploader", GeneralFunctions.username);
        StartCoroutine("changeColorInRefreshBtn");
    }
    public void stopBlinkingRefreshBtn()
    {
        StopCoroutine("changeColorInRefreshBtn");
    }
    IEnumerator changeColorInRefreshBtn()
    {
        int i = 0;
        while (true)
        {
            yield return new WaitForSeconds(1f);
            refreshImage.sprite = refreshSprites[i];
            if (i == 0)
                i += 1;
            else
                i -= 1;
        }
    }

    public void managerStatusOff()
    {
        GeneralFunctions.areYouManager = false;
    }

    public void clearLinkData()
    {
        link.text = string.Empty;
    }
    public void pasteLinkData()
    {
        link.text = @"http://" 
            + GeneralFunctions.domainName 
            + "services/proxy.php?url=" 
            + System.Uri.EscapeDataString(GUIUtility.systemCopyBuffer);
    }

    public void clearDescData()
    {
        desc.text = string.Empty;
    }
    public void pasteDescData()
    {
        desc.text = GUIUtility.systemCopyBuffer;
    }

    public void buttonCollorsManager(GameObject btnName)
    {
        switch (btnName.name)
        {
            case "DeleteBtn":
                manageButtons[0].color = buttonCollors[0];
                manageButtons[1].color = manageButtons[2].color = buttonCollors[1];
                break;
            case "MoveBtn":
                manageButtons[1].color = buttonCollors[0];
                manageButtons[0].color = manageButtons[2].color = buttonCollors[1];
                break;
            case "ScaleBtn":
                manageButtons[2].color = buttonCollors[0];
                manageButtons[0].color = manageButtons[1].color = buttonCollors[1];
                break;
            case "SubmitExhBtn":
                manageButtons[0].color = manageButtons[1].color = manageButtons[2].color = manageButtons[3].color = buttonCollors[1];
                break;
            default:
                manageButtons[3].color = manageButtons[2].color = manageButtons[1].color = manageButtons[0].color = buttonCollors[1];
                break;
        }
    }
}
