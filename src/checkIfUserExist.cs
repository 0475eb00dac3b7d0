/*
 * Asks a server whether the user named in a URL's query string is registered, then sets up the UI
 * to match. Start checks a fixed query string and then asks the hosting page for its URL. When the
 * page answers through SetFullUrl, that first check is stopped and run again with the parsed name.
 * Unregistered users get guest mode, with menus and controls disabled.
 */
using System.Collections;
using System;

using UnityEngine;
using UnityEngine.UI;


public class checkIfUserExist: MonoBehaviour 
{
	private string GetNameUrl; 
	public Text UsernameText;
	public Text theLink;

	public Text messsageBoxText;
	public GameObject smsBox;
	public GameObject instructor;
	public GameObject actionMenu;
	public GameObject fakeActionMenu;
	public GameObject optionMenu;
	public GameObject usernameMenu;
	public GameObject manager;

	private OBJ_Man1 obj1;
	private OBJ_Man2 obj2;
	private string urlusername;


	/// <summary>
	/// Keeps the last non-empty reply, so a failed request leaves the earlier answer in place.
	/// </summary>
	private string playerexist = string.Empty;
	private string fmt = "full url: {0}";

	void Awake()
	{
		obj1		 = (OBJ_Man1)manager.GetComponent(typeof(OBJ_Man1));
		obj2		 = (OBJ_Man2)manager.GetComponent(typeof(OBJ_Man2));

		GetNameUrl 	 = "http://" + GeneralFunctions.domainName + "services/check4user.php" ; 
	}

	// Use this for initialization
	void Start () {

		StartCoroutine(check4NameInServer(getUsernameFromUrl("index.php?id=1&username=user1")));
		// The page is expected to answer by calling SetFullUrl on the object with this name.
		Application.ExternalCall("GetFullUrl", gameObject.name);
	}

	public void getTheUsernameFromMobile (Text t){
		StartCoroutine(check4NameInServer(getUsernameFromUrl("index.php?id=1&username=" + t.text)));
	}

	IEnumerator check4NameInServer(string checkName)
	{
		WWWForm form = new WWWForm();
		form.AddField("username", checkName);
		WWW www = new WWW(GetNameUrl, form);
		
		yield return www;
		
		// On an empty reply, playerexist is not changed, so the branches below act on any earlier
		// answer.
		if(www.text == string.Empty)
		{
			updateMessageBox("You Are Not Connected. \nError:" + www.error);
		}
		else
		{
			playerexist = www.text;
		}
		
		print ("---->8" + playerexist);
		
		// Replies are compared with a leading byte-order mark, and any other text changes nothing.
		if(playerexist.Equals("\uFEFFyes")){
			UsernameText.text = checkName;
		}
		else if(playerexist.Equals("\uFEFFno")){
			obj1.enabled = obj2.enabled = false;
			actionMenu.SetActive(false);
			fakeActionMenu.SetActive(true);
			optionMenu.GetComponent<Button>().enabled = false;

			UsernameText.text = "Guest";
			smsBox.SetActive(true);
			updateMessageBox("You Are Not Registered. \nYou Can Only Move Around Inside The Virtual World With the ASDW Keys.");
		}
		
		Time.timeScale = 1;
	}	

	//mesage box things
	private void updateMessageBox(string s)
	{
		messsageBoxText.text = s;
	}

	private string getUsernameFromUrl(string url)
	{
		// Returned when there is no username parameter, such as an '&' without a '?'. In that case
		// GeneralFunctions.username is left untouched.
		string username = "theuser";
		
		if(url.Contains("?") || url.Contains("&"))
		{
			string[] fullstr		= url.Split('?');
			if(fullstr.Length > 1)
			{
				string[] vars			= fullstr[1].Split('&');
				int i = 0;
				while(i < vars.Length && !vars[i].StartsWith("username=")) 
				{
					i++;
				}
				if(i < vars.Length)
				{
					string[] temp			= vars[i].Split('=');
					// Takes the text after the first '=': "username=user1" gives "user1", and
					// "username=" gives an empty string.
					username				= temp[1];
					GeneralFunctions.username	= username;	
				}
			}
		}

		print ("d-> "+ username);
		
		
		return username;
	}

	public void SetFullUrl(string fullUrl) {
		// The prefix comes before the '?', so parsing this message finds the same name as parsing
		// the bare URL.
		string msg = String.Format(fmt, fullUrl);
		theLink.text = msg;
		
		// the page's user replaces the one that Start checks, whose answer may still be on its way
		StopAllCoroutines();
		StartCoroutine(check4NameInServer(getUsernameFromUrl(msg)));
	}

	public void setSMS2user(){
		smsBox.SetActive(true);
		updateMessageBox("You Are Not Registered. \nYou Can Only Move Around Inside The Virtual World With the ASDW Keys.");
	}

}
