/*
 * Only holds the static flag splash, which starts false.
 */
using UnityEngine;

public class ResultScript : MonoBehaviour
{
	public static bool splash = false;
}
