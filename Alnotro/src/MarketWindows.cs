/*
 * Closes the market window, shows the two named windows again through the window manager, then
 * starts loading the Main scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// 市场界面
/// </summary>
public class MarketWindows : WindowsBase
{
	private void Start()
	{
		base.Start();
	}

	/// <summary>
	/// 关闭马市交易界面
	/// </summary>
	public void CloseWin()
	{
		base.CloseWin();
		WindowsManager.getManager().ShowWin("UIHorseCityMain");
		WindowsManager.getManager().ShowWin("UIRaceCourseInterface");
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Main");
	}
}
