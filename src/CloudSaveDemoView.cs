/*
 * Debug screen for cloud saves. Its buttons upload, download and delete the one save named by
 * fileName, and each result is written to the log. The uploaded text is stamped with the current
 * UTC time in round-trip ("o") format.
 */
using UnityEngine;
using Fentaza.Framework;

public class CloudSaveDemoView : BaseDemoView
{
	const string fileName = "demo-save";

	public CloudSaveDemoView()
	{
		type = DemoViewType.CloudSave;
	}

	public override void Render()
	{
		if (GUILayout.Button("Upload Save", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.CloudSave.UploadSave(fileName, "Demo save " + System.DateTime.UtcNow.ToString("o"), isSuccess => Debug.Log("Upload Save : " + isSuccess));
		}
		if (GUILayout.Button("Download Save", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.CloudSave.DonwloadSave(fileName, text => Debug.Log("Download Save : " + text));
		}
		if (GUILayout.Button("Delete Save", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.CloudSave.DeleteSave(fileName, isSuccess => Debug.Log("Delete Save : " + isSuccess));
		}
		RenderBack();
	}
}
