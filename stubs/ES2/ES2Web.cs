// Stand-in for Easy Save 2's web loader (global ES2Web class), plus its ES2Internal namespace: a plain
// stand-in. Only one unused uploader method calls it; Download() reports an error and SaveToFile saves nothing.
using System.Collections;

public class ES2Web
{
	readonly string url;

	public ES2Web(string url)
	{
		this.url = url;
	}

	public bool isError { get; private set; }
	public string errorCode { get; private set; }
	public string error { get; private set; }

	public IEnumerator Download()
	{
		isError = true;
		errorCode = "00";
		error = "ES2Web stand-in does not download (" + url + ")";
		yield break;
	}

	public void SaveToFile(string identifier)
	{
	}
}

namespace ES2Internal
{
	/// <summary>Only here so that `using ES2Internal;` resolves; the code uses nothing from it.</summary>
	public static class ES2InternalNamespace
	{
	}
}
