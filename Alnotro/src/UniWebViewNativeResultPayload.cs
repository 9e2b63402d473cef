/// <summary>
/// Result payload sent back from the native side of UniWebView.
/// </summary>
[System.Serializable]
public class UniWebViewNativeResultPayload
{
	/// <summary>
	/// Unity's serializer fills these public fields by name, so they must match the native payload
	/// keys.
	/// </summary>
	public string identifier;
	public string resultCode;
	public string data;
}
