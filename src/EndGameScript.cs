/*
 * Registers itself in egs on Awake. RankShow copies Server_Miririo's static rank and percent into
 * the two texts, appending "%" to the percent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndGameScript : MonoBehaviour
{
	public static EndGameScript egs;

	[SerializeField]
	private Text _rank;//排名
	[SerializeField]
	private Text _percent;//排名百分比

	void Awake ()
	{
		egs = this;
	}

	public IEnumerator RankShow ()
	{
		_rank.text = Server_Miririo.Rank.ToString ();
		_percent.text = Server_Miririo.Parcent + "%";
		yield break;
	}
}
