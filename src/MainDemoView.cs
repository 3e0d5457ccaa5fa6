/*
 * Root menu of the demo. It shows one button per DemoViewType except Main, and each button
 * switches DemoViewManager to that page.
 */
using UnityEngine;
using Fentaza.Framework;

public class MainDemoView : BaseDemoView
{
	public MainDemoView()
	{
		type = DemoViewType.Main;
	}

	public override void Render()
	{
		foreach (DemoViewType view in System.Enum.GetValues(typeof(DemoViewType)))
		{
			if (view != DemoViewType.Main && GUILayout.Button(view.ToString(), TTUIUtility.buttonLayoutOption))
			{
				DemoViewManager.Instance.ChangeView(view);
			}
		}
	}
}
