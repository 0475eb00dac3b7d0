/*
 * Plays short scripts, some with a page address or a service domain other than the defaults. It
 * then checks the log, the printed UI tree and GeneralFunctions.username for quit and restart, UI
 * helper buttons, sign-in from the page, guest mode, failed requests and floor signs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Exhibition;

// Job 18, and the rules that the jobs rest on: sign-in from the page, guest mode, an empty answer, floor ranges.
public class RuleTests
{
	[Fact]
	public void QuitEndsAndRestartRebuildsTheScene()
	{
		string output = Play("frame\npress UIManager Quit\ntree Sunny\n");
		Assert.Contains("Application.Quit", output);
		Assert.DoesNotContain("Sunny pos", output);
		// RestartGame reloads level 0, so the typed abc is gone, and GetFullUrl is called twice,
		// once for each scene load.
		output = Play("frame\ntype ExhNameField abc\npress UIManager RestartGame\nframe 2\ntree ExhNameField\n");
		Assert.Contains("Application.LoadLevel 0", output);
		Assert.Contains("ExhNameField pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) scale (1.0, 1.0, 1.0)\n  - InputField \"\"", output.Replace("\r", ""));
		Assert.Equal(2, output.Split("ExternalCall GetFullUrl").Length - 1);
	}

	[Fact]
	public void InterfaceHelpers()
	{
		// The refresh sprite prints refresh, then refreshLit; pasted text goes to LinkField
		// through the proxy with the URL escaped and to DescField unchanged; buttonCollorsManager
		// colours MoveBtn orange and leaves DeleteBtn white.
		string output = Play("frame\npress UIManager callImageLoader\nwait 1\ntree RefreshButton\nwait 1\npress UIManager stopBlinkingRefreshBtn\nwait 1\ntree RefreshButton\n"
			+ "clipboard http://img.example/show.php?id=5&size=large\npress UIManager pasteLinkData\npress UIManager pasteDescData\ntree LinkField\ntree DescField\n"
			+ "press UIManager buttonCollorsManager MoveBtn\ntree ObjectManagerPanel\n"
			+ "press UIManager sms4moveAction\ntree SmsText\npress UserCheck setSMS2user\npress UIManager sms4moveAction\ntree SmsText\n");
		Assert.Contains("ExternalCall OpenUploader(user1)", output);
		Assert.Equal(new[] { "refresh", "refreshLit" }, output.Split('\n').Where(l => l.Contains(" sprite ")).Select(l => l.Trim().Split(' ').Last()));
		Assert.Contains($"InputField \"http://{Service}services/proxy.php?url=http%3A%2F%2Fimg.example%2Fshow.php%3Fid%3D5%26size%3Dlarge\"", output);
		Assert.Contains("InputField \"http://img.example/show.php?id=5&size=large\"", output);
		Assert.Contains("MoveBtn pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) scale (1.0, 1.0, 1.0)\n    - Image color RGBA(1.000, 0.600, 0.000, 1.000)", output.Replace("\r", ""));
		Assert.Contains("DeleteBtn pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) scale (1.0, 1.0, 1.0)\n    - Image color RGBA(1.000, 1.000, 1.000, 1.000)", output.Replace("\r", ""));
		Assert.Contains("Text \"When you -Move- a painting", output);
		Assert.EndsWith("You Can Only Move Around Inside The Virtual World With the ASDW Keys.\"", output.Trim());

		// Clearing beats the clipboard: both fields end up empty.
		output = Play("frame\nclipboard copied\ntype LinkField a\ntype DescField b\npress UIManager clearLinkData\npress UIManager clearDescData\ntree LinkField\ntree DescField\n");
		Assert.Equal(2, output.Split("InputField \"\"").Length - 1);
	}

	[Fact]
	public void UsernameIsTakenFromThePageUrl()
	{
		// The username parameter of the page address sets UsernameText and
		// GeneralFunctions.username.
		string output = Play("frame 3\ntree UsernameText\n", "http://localhost/index.php?id=2&username=user2");
		Assert.Contains("Text \"user2\"", output);
		// Only the page's user is answered: the check that Start made for its own user is dropped.
		Assert.Single(output.Split('\n'), l => l.StartsWith("---->8"));
		Assert.Equal("user2", GeneralFunctions.username);
		// No username in the page: the name "theuser" is asked for and the one from Start stays.
		output = Play("frame\ntree UsernameText\n", "http://localhost/index.php?id=2");
		Assert.Contains("d-> theuser", output);
		Assert.Equal("user1", GeneralFunctions.username);
		Assert.Contains("Text \"Guest\"", output);
	}

	[Fact]
	public void UnknownUserGetsGuestMode()
	{
		// An unregistered username turns on guest mode: both object managers and the option button
		// are disabled, and FakeActionMenu replaces ActionMenu.
		string output = Play("frame\ntree ObjectManager\ntree ActionMenu\ntree FakeActionMenu\ntree OptionButton\ntree UsernameText\ntree SmsText\n",
			"http://localhost/index.php?username=nobody");
		Assert.Contains("OBJ_Man1 (disabled)", output);
		Assert.Contains("OBJ_Man2 (disabled)", output);
		Assert.Contains("ActionMenu [inactive]", output);
		Assert.Contains("FakeActionMenu pos", output);
		Assert.Contains("Button (disabled)", output);
		Assert.Contains("Text \"Guest\"", output);
		Assert.Contains("You Are Not Registered.", output);
	}

	[Fact]
	public void EmptyAnswersFromTheServiceAreErrors()
	{
		// With ClosedPort as domain, requests fail: the SMS box shows the connection error, the
		// username text is empty and no author buttons appear.
		string output = Play(Authors + "tree SmsBox\ntree UsernameText\ntree AuthorsPanel\n", Program.DefaultPage, ClosedPort());
		Assert.Contains("Text \"You Are Not Connected. \nError:", output.Replace("\r", ""));
		Assert.Contains("Text \"\"", output);
		Assert.Contains("There was an error getting the users", output);
		Assert.DoesNotContain("user1 pos", output);

		output = Play("frame\npress Collection getTheExhibition nobody\nframe\n");
		Assert.Contains("There was an error getting the exhibitions", output);
	}

	[Fact]
	public void FloorSignsFollowTheFloorRanges()
	{
		// c3's floor ranges leave only Floor1Sign active and the other four signs inactive.
		string output = Play("frame\npress Collection getTheUsers\nframe\npress user2 loadAuthorExhibitions\nframe\npress c3 loadExhibitionDescription\n"
			+ "press c3 loadTheFinalExhibition\nframe 2\ntree FloorSigns\n");
		Assert.NotNull(GameObject.Find("wallB_2"));
		Assert.Contains("Floor1Sign pos", output);
		Assert.Equal(4, output.Split("Sign [inactive]").Length - 1);
	}
}
