/*
 * Keeps the last woken instance in Instance. ReShow downloads an image over WWW and, only if it
 * loads without error, puts it on the picture and shows it.
 */
using UnityEngine;
using System.Collections;

public class Announcement : MonoBehaviour
{
	public static Announcement Instance;

	[SerializeField]
	private MeshRenderer _picture;

	void Awake ()
	{
		Instance = this;
	}

	public void ReShow (string url)
	{
		StartCoroutine (LoadPicture (url));
	}

	IEnumerator LoadPicture (string url)
	{
		WWW w = new WWW (url);
		yield return w;
		if (w.error == null) {
			_picture.material.mainTexture = w.texture;
			_picture.gameObject.SetActive (true);
		}
	}
}
