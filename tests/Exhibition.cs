/*
 * Runs every test through Play, which reruns GeneralFunctions' static constructor to reset its
 * tables and flags, captures the engine log in a fresh StringWriter and feeds the script to
 * Program.Play. The command constants build on one another, so a test can start from listed
 * authors, listed exhibitions or a loaded c1. Row and Xyz turn GeneralFunctions.objects into
 * values comparable with expected rows.
 */
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's own scene in-process with player commands, against the replacement service.
static class Exhibition
{
	public static readonly string Service = ExhibitionService.Service.Start().Substring("http://".Length);

	public const string Authors = "frame\npress Collection getTheUsers\nframe\n";
	public const string Exhibitions = Authors + "press user1 loadAuthorExhibitions\nframe\n";
	public const string LoadedC1 = Exhibitions + "press c1 loadExhibitionDescription\npress c1 loadTheFinalExhibition\nframe 3\n";
	// The edit button's On Click: loadTheFinalExhibition, then editMode, in the same click.
	public const string EditingC1 = "frame\npress Collection loadMyExhibitionsForEditiong\nframe\npress c1 loadExhibitionDescription\n"
		+ "press c1 loadTheFinalExhibition\nsend c1 editMode\nframe 3\n";

	public static string Play(string commands, string page = Program.DefaultPage, string domain = null, CultureInfo culture = null)
	{
		CultureInfo.CurrentCulture = culture ?? CultureInfo.InvariantCulture;
		typeof(GeneralFunctions).TypeInitializer.Invoke(null, null);
		StringWriter log = new StringWriter();
		Engine.Log = log;
		Program.Play(domain ?? Service, page, new StringReader(commands.Replace("{service}", Service)));
		return log.ToString();
	}

	public static string ClosedPort()
	{
		// Port 0 lets the system pick a free port; stopping the listener at once leaves an address
		// where connections fail.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return "127.0.0.1:" + port + "/";
	}

	public static string[] Row(int i)
	{
		string[] row = new string[11];
		for (int j = 0; j < 11; j++) row[j] = GeneralFunctions.objects[i, j];
		return row;
	}

	/// <summary>
	/// Stripping the parentheses gives the form rows hold, for example "0, 1.8, 5".
	/// </summary>
	public static string Xyz(Vector3 v) => GeneralFunctions.vectorToString(v).Replace("(", "").Replace(")", "");

	// A device whose numbers take a decimal comma and a dot between thousands.
	public static CultureInfo CommaCulture()
	{
		CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		culture.NumberFormat.NumberDecimalSeparator = ",";
		culture.NumberFormat.NumberGroupSeparator = ".";
		return culture;
	}
}
