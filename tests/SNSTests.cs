/*
 * Drives the share menu and the pause menu's web views, checking the lines the native layer writes
 * to Output. Share opens the menu with a given button, waits out its grow animation, taps each
 * service and matches the exact Native.post line, then closes it. Tests change the static Native
 * flags before acting, and Dispose puts them back to a connected phone with LINE and Google+ that
 * is not yet signed in to Google+.
 */
using UnityEngine;
using Xunit;

/// <summary>Sharing from the result screen and the title, and the pause menu's web views.</summary>
public class SNSTests : GameTest
{
	const string Url = "http://play.example/jp.example.sukimaduel";

	public override void Dispose()
	{
		// Later tests rely on these defaults, because the flags are static and outlive each test
		// instance.
		Native.Connected = Native.LineInstalled = Native.GooglePlusEnabled = Native.GooglePlusSignInSucceeds = true;
		Native.GooglePlusSignedIn = false;
		base.Dispose();
	}

	/// <summary>Opens the menu with the button, posts on each SNS (signing in to Google+ first), and closes.</summary>
	void Share(string open, string twitter, string line, string facebook, string googlePlus)
	{
		Tap(open);
		Transform scale = App.UI.SNSMenu.transform.FindChild("Scale");
		// The menu opens small and grows: within half a second of game time it reaches full scale.
		Assert.InRange(scale.localScale.x, 0.1f, 0.5f);
		Run(0.5f);
		Assert.Equal(1f, scale.localScale.x);
		Tap("Button Twitter");
		Assert.Contains("Native.postTwitter " + twitter + "\n", Output);
		Tap("Button LINE");
		Assert.Contains("Native.postLine " + line + "\n", Output);
		Tap("Button Facebook");
		// The Facebook line carries the link, the title and the message in separate fields, so the
		// message has no link of its own.
		Assert.Contains("Native.postFacebook " + Url + " | Laser Time Attack | " + facebook + " | \n", Output);
		Tap("Button GooglePlus");
		Assert.Contains("Native.signInGooglePlus signed in", Output);
		// The general mode opens the Google+ screen, the result mode shares at once.
		if (Commands.Find("Panel GooglePlus") != null) Tap("Panel GooglePlus/Button Share");
		Assert.Contains("Native.postGooglePlus " + googlePlus + "\n", Output);
		// The Google+ screen must be gone after posting in either mode.
		Assert.Null(Commands.Find("Panel GooglePlus"));
		Tap("Panel SNS/Scale/Button Close");
		// Closing shrinks the menu first; it is still active at 0.1 s and is switched off by 0.4
		// s.
		Run(0.1f);
		Assert.True(scale.localScale.x < 1f && App.UI.SNSMenu.gameObject.activeSelf);
		Run(0.3f);
		Assert.False(App.UI.SNSMenu.gameObject.activeSelf);
	}

	[Fact]
	public void PhoneWithoutLineOrGooglePlusHidesThemAndARefusedSignInPostsNothing()
	{
		Native.LineInstalled = Native.GooglePlusEnabled = Native.GooglePlusSignInSucceeds = false;
		Tap("Button Share");
		Assert.Null(Commands.Find("Button LINE"));
		Assert.Null(Commands.Find("Button GooglePlus"));
		Assert.NotNull(Commands.Find("Button Facebook"));
		App.UI.SNSMenu.SendMessage("OnPushGooglePlus");	// as the button would, were it shown
		Assert.Contains("Native.signInGooglePlus failed", Output);
		// A refused sign-in must not leave the menu's buttons locked.
		Assert.False(App.UI.SNSMenu.ButtonLock);
		Assert.Null(Commands.Find("Panel GooglePlus"));
		Assert.DoesNotContain("Native.postGooglePlus", Output);
	}

	[Fact]
	public void ResultScreenSharesTheResult()
	{
		Tap("Button Normal");
		Run(3f);
		// Thirty shots four seconds apart, plus four more seconds, bring normal mode to its result
		// screen.
		for (int i = 0; i < 30; i++) { Tap("Button Shot"); Run(4f); }
		Run(4f);
		// "42.5sec" becomes "42.5", which the message then wraps as "42.5 sec left".
		string seconds = Commands.Find("Panel Middle/Label Score").GetComponent<UILabel>().text.Replace("sec", "");
		string result = "I cleared normal mode with " + seconds + " sec left, rank: " + Commands.Find("Label Rank").GetComponent<UILabel>().text + ". Can you beat it? ";
		Share("Button SNS", result + Url + " #LaserTimeAttack", result + Url, result, result + Url);
	}

	[Fact]
	public void TitleSharesTheGeneralMessages()
	{
		Assert.Contains("WebView: " + Property.ApiUrl + "ads/header?app=" + Property.BundleIdentifier + " margins", Output);
		App.UI.SNSMenu.ResultMode = true;	// as a result screen leaves it
		string general = "Play Laser Time Attack! ";
		// Only Twitter gets the hashtag.
		Share("Button Share", general + Url + " #LaserTimeAttack", general + Url, general, general + Url);
	}

	[Fact]
	public void PauseMenuOpensTheWebViewsOnlyOnline()
	{
		Tap("Button Normal");
		Run(3f);
		Tap("Button Menu");
		Tap("RecommendApplication");
		// A web view turns ads off while it is shown; closing it turns them back on and closes the
		// view.
		Assert.Contains("WebView: " + Property.ApiUrl + "ads/pickuplist?app=" + Property.BundleIdentifier + "&window=landscape&market=GOOGLE_PLAY margins 0,0,0,", Output);
		Assert.Contains("Native.enableAds False", Output);
		Tap("Panel RecommendApp/Button Close");
		Assert.Null(Commands.Find("Panel RecommendApp"));
		Assert.EndsWith("Native.enableAds True\nWebView: closed\n", Output);
		Tap("Pricy");
		Assert.Contains("WebView: " + UIPrivacyPolicy.POLICY_URL + "?app=" + Property.BundleIdentifier, Output);
		Tap("Panel PrivacyPolicy/Button Close");
		Assert.EndsWith("Native.enableAds True\nWebView: closed\n", Output);
		// Offline, each button shows one network error and opens no web view.
		Native.Connected = false;
		Tap("RecommendApplication");
		Tap("Pricy");
		string error = "Native.IsConnectedNetwork False\nNative.ShowMessage Network Error | Could not connect. Please check your network and try again. | [OK]\n";
		Assert.EndsWith(error + error, Output);
		Assert.Null(Object.FindObjectOfType<WebViewObject>());
	}
}
