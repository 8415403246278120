// Stand-in for the unity-webview plug-in's WebViewObject: a native web view over the game; here it prints the page and margins it would show.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> callback;
	private string url;
	private bool visible;
	private int left, top, right, bottom;

	public string Url { get { return url; } }
	public bool Visible { get { return visible; } }

	// callback receives the messages the page sends to the game.
	public void Init(Action<string> cb)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		this.url = url;
		Show();
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
		Show();
	}

	public void SetVisibility(bool v)
	{
		visible = v;
		if (visible) Show();
		else Console.WriteLine("WebView: hidden");
	}

	// What the page calls to send a message to the game.
	public void CallFromJS(string message)
	{
		if (callback != null) callback(message);
	}

	void OnDestroy()
	{
		if (visible) Console.WriteLine("WebView: closed");
	}

	private void Show()
	{
		if (visible && url != null)
			Console.WriteLine("WebView: " + url + " margins " + left + "," + top + "," + right + "," + bottom);
	}
}
