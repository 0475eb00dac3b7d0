/*
 * Holds scene-wide state as public static fields that other components read and write directly:
 * painting rows in objects, the row being built in theObject, and the exhibition identity and mode
 * flags. vectorToString formats transforms for those rows, and resetData clears the per-session
 * parts.
 */
using UnityEngine;

using UnityEngine.UI;

public static class GeneralFunctions {
	/// <summary>
	/// Static initializers run in text order, so this must stay above objects, whose row count it
	/// sets; setDeletedObject scans rows up to this bound.
	/// </summary>
	public static int MAXOBJECTS=100;

	public static string[,] objects = new string[MAXOBJECTS, 12];
	public static string[] theObject = new string[12];

	public static string[,] loadExhibition = new string[10000, 4];
	public static string[,] searchedItemsData = new string[10000, 2];

	public static string exhibitionId2Load=string.Empty;
	public static string exhibitionLoaded=string.Empty;


	public static bool startDynamicSystems = false;
	public static bool makeNewPainting =false;
	public static bool areYouManager=false;
	public static bool editMode=false;
	public static int editExhId=0;
	public static bool newExhibition=false;
	public static string username =string.Empty;
	public static string exhibitionName =string.Empty;
	public static string exhibitionDesc =string.Empty;
	public static string exhibitionId =string.Empty;
	public static string exhibitionOldId ="empty";
	public static int paintingCounter = 0;


	public static int clickedPainting = -1;

	public static float loadingValues=0f;


	public static string domainName="exhibitions.example/";


	// "(x, y, z)" as Vector3.ToString gives it, but with every digit of the floats and a dot for the decimals
	// in every culture, as the exhibition rows are read back
	public static string vectorToString(Vector3 v){
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2})", v.x, v.y, v.z);
	}

	/// <summary>
	/// Reallocates objects and searchedItemsData and clears mode flags and counters; exhibition ids
	/// and names, username, loadExhibition and startDynamicSystems keep their values.
	/// </summary>
	public static void resetData(){
		objects = new string[MAXOBJECTS, 12];
		searchedItemsData = new string[10000, 2];
		makeNewPainting = false;
		areYouManager = false;
		editMode = false;
		newExhibition = false;
		paintingCounter = 0;
		clickedPainting = -1;
	}


}
