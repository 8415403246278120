// Stand-in for the phone's native plug-in (analytics, review, user key, network, dialogs, SNS apps, Google+ sign-in, ads): each call prints one line.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Native
{
	// What IsConnectedNetwork answers; tests may set it false.
	public static bool Connected = true;

	private const string UserKeyPref = "NATIVE_USER_KEY";

	public static void enableAds(bool enable)
	{
		Console.WriteLine("Native.enableAds " + enable);
	}

	public static bool IsConnectedNetwork()
	{
		Console.WriteLine("Native.IsConnectedNetwork " + Connected);
		return Connected;
	}

	public static void ShowMessage(string title, string message, string buttonCaption)
	{
		Console.WriteLine("Native.ShowMessage " + title + " | " + message + " | [" + buttonCaption + "]");
	}

	// LINE is installed on this phone and Google+ is available; sign-in succeeds. Tests may set any of these false.
	public static bool LineInstalled = true;
	public static bool GooglePlusEnabled = true;
	public static bool GooglePlusSignInSucceeds = true;
	// Whether the user has signed in to Google+; tests may set it back.
	public static bool GooglePlusSignedIn = false;

	private const string LinePackage = "jp.naver.line.android";

	public static bool checkInstallPackage(string packageName)
	{
		bool installed = LineInstalled && packageName == LinePackage;
		Console.WriteLine("Native.checkInstallPackage " + packageName + " " + installed);
		return installed;
	}

	public static bool isEnableGooglePlus()
	{
		Console.WriteLine("Native.isEnableGooglePlus " + GooglePlusEnabled);
		return GooglePlusEnabled;
	}

	public static bool isConnectedGooglePlus()
	{
		Console.WriteLine("Native.isConnectedGooglePlus " + GooglePlusSignedIn);
		return GooglePlusSignedIn;
	}

	// Signs in, or fails when tests say so: OnSuccessSigninGooglePlus or OnFailedSigninGooglePlus is sent to every
	// active object with a component that has it.
	public static void signInGooglePlus()
	{
		GooglePlusSignedIn = GooglePlusSignInSucceeds;
		Console.WriteLine("Native.signInGooglePlus " + (GooglePlusSignedIn ? "signed in" : "failed"));
		string answer = GooglePlusSignedIn ? "OnSuccessSigninGooglePlus" : "OnFailedSigninGooglePlus";
		List<GameObject> receivers = new List<GameObject>();
		foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (HasMethod(mb.GetType(), answer) && !receivers.Contains(mb.gameObject))
				receivers.Add(mb.gameObject);
		}
		foreach (GameObject go in receivers)
			go.SendMessage(answer);
	}

	public static void SNSTrackPageView(string page)
	{
		Console.WriteLine("Native.SNSTrackPageView " + page);
	}

	public static void TrackPageView(string page)
	{
		Console.WriteLine("Native.TrackPageView " + page);
	}

	public static void postFacebook(string linkUrl, string linkName, string description, string pictureUrl)
	{
		Console.WriteLine("Native.postFacebook " + linkUrl + " | " + linkName + " | " + description + " | " + pictureUrl);
	}

	public static void postTwitter(string message)
	{
		Console.WriteLine("Native.postTwitter " + message);
	}

	public static void postLine(string message)
	{
		Console.WriteLine("Native.postLine " + message);
	}

	public static void postGooglePlus(string message)
	{
		Console.WriteLine("Native.postGooglePlus " + message);
	}

	// Makes the user key once (kept in PlayerPrefs) and answers with getUniqueId to the RankingController object.
	public static void getUserKey()
	{
		if (!PlayerPrefs.HasKey(UserKeyPref))
		{
			PlayerPrefs.SetString(UserKeyPref, Guid.NewGuid().ToString("N"));
			PlayerPrefs.Save();
		}
		string key = PlayerPrefs.GetString(UserKeyPref);
		Console.WriteLine("Native.getUserKey " + key);
		GameObject receiver = GameObject.Find("RankingController");
		if (receiver != null) receiver.SendMessage("getUniqueId", key);
	}

	public static void loadingStart()
	{
		Console.WriteLine("Native.loadingStart");
	}

	public static void loadingStop()
	{
		Console.WriteLine("Native.loadingStop");
	}

	public static void goReview()
	{
		Console.WriteLine("Native.goReview");
	}

	private static bool HasMethod(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(flags))
				if (m.Name == name) return true;
		return false;
	}
}
