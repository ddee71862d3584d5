// Stand-in for the Facebook plug-in (a sign-in service, not rebuilt): a post opens the share dialog's address.
using System;
using UnityEngine;

public static class Facebook
{
	public static string LinkName;
	public static string Description;
	public static string LinkURL;

	public static void Post()
	{
		Application.OpenURL("https://www.facebook.com/dialog/feed?name=" + Uri.EscapeDataString(LinkName ?? "")
			+ "&description=" + Uri.EscapeDataString(Description ?? "") + "&link=" + Uri.EscapeDataString(LinkURL ?? ""));
	}
}
