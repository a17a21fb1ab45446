/*
 * Only holds the static string vcoter, which starts empty.
 */
using UnityEngine;

public class UserInfo : MonoBehaviour
{
	public static string vcoter = string.Empty;
}
