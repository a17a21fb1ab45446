/*
 * Waits _showSeconds from its Start, then sets the static isspalshfinished to true.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenManager : MonoBehaviour
{
	public static bool isspalshfinished = false;

	[SerializeField]
	private float _showSeconds;//闪屏显示时间

	IEnumerator Start ()
	{
		yield return new WaitForSeconds (_showSeconds);
		isspalshfinished = true;
	}
}
