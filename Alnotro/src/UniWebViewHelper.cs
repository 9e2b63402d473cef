/// <summary>
/// Generic helper classes for UniWebView.
/// </summary>
public class UniWebViewHelper
{
	/// <summary>
	/// Gets the StreamingAssets URL for a path (mostly used in Android).
	/// </summary>
	/// <returns>The StreamingAssets URL for a path.</returns>
	/// <param name="path">The path in StreamingAssets folder.</param>
	public static string StreamingAssetURLForPath(string path)
	{
		string host = "file:///android_asset/";
		return System.IO.Path.Combine(host, path);
	}
	/// <summary>
	/// Gets the local URL for a path.
	/// </summary>
	/// <returns>The local URL for a path.</returns>
	/// <param name="path">The path in presistant data folder.</param>
	public static string PersistentDataURLForPath(string path)
	{
		// persistentDataPath is absolute, so on a Unix-style path the result begins with three
		// slashes.
		string host = "file://" + UnityEngine.Application.persistentDataPath;
		return System.IO.Path.Combine(host, path);
	}
}
