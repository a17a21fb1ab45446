/*
 * Holds shared flags as statics and copies resultstring into the result text on every Update.
 * TouchToStart loads the scene named in _nextScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugCanvas : MonoBehaviour
{
	public static DebugCanvas dc;
	public static string resultstring = string.Empty;
	public static bool tencentbuttonlock = false;
	public static bool isbuttonpress = false;
	public static bool isshowdiff = false;

	[SerializeField]
	private Text _result;
	[SerializeField]
	private string _nextScene;//登录后进入的场景

	void Awake ()
	{
		dc = this;
	}

	void Update ()
	{
		_result.text = resultstring;
	}

	public void TouchToStart ()
	{
		SceneManager.LoadScene (_nextScene);
	}
}
