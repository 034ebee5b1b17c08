/*
 * Shows a name field with an OK button while displayed is true. Pressing OK saves the name and
 * starts two independent web requests. upisiSkor submits the id, the escaped name and the points,
 * then stores the returned id and shows the position. ucitajGlobalHS downloads the leaderboard and
 * splits it into static name, score and flag arrays; populateHS writes the first ten into scene
 * objects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ucitajHS : MonoBehaviour
{
	/// <summary>
	/// Parallel arrays filled by ucitajGlobalHS: index i of each holds one leaderboard entry.
	/// </summary>
	private static string[] playerEntries;
	private static string[] playerData;
	private static string[] playerNamePull;
	private static string[] playerScorePull;
	private static string[] playerFlagPull;
	public int idIgraca;
	private static string pozicijaNaListi;
	public static bool displayed;
	public GUISkin Style;
	private static string imeIgraca = "guest";
	public virtual void  Start()
	{
		displayed = false;
		imeIgraca = ManagerPlatformer.dajIme();
	}
	public virtual void  Update()
	{
	}
	public virtual void  OnGUI()
	{
		GUI.skin = Style;
		// The font scales with screen width, so at 1600 pixels it is 40.
		GUI.skin.textField.fontSize = (int) (UnityEngine.Screen.width / 800f * 20);
		if (displayed)
		{
			// Rectangles are fractions of the screen size, and the text is capped at 16
			// characters.
			imeIgraca = GUI.TextField(new Rect(UnityEngine.Screen.width * 0.55f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.05f), imeIgraca, 16);
			if (GUI.Button(new Rect(UnityEngine.Screen.width * 0.75f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * 0.05f, UnityEngine.Screen.height * 0.05f), "OK"))
			{
				ManagerPlatformer.sacuvajIme(imeIgraca);
				// The two coroutines run concurrently, so neither waits for the other's result.
				StartCoroutine(upisiSkor());
				StartCoroutine(ucitajGlobalHS());
			}
		}
	}
	public static IEnumerator upisiSkor()
	{
		GameObject.Find("poeniIgraca").GetComponent<GUIText>().text = ManagerPlatformer.dajPoene().ToString() + " pts";
		string imeesk = Uri.EscapeDataString(imeIgraca);
		// Keeps '-' and ',' out of the submitted name, since these are the separators
		// ucitajGlobalHS splits leaderboard text on. For example, "A-B, C" escapes to "A-B%2C%20C"
		// and becomes "A_B.%20C".
		imeesk = imeesk.Replace("-", "_");
		imeesk = imeesk.Replace("%2C", ".");
		string url = "http://www.scores-host.example/rulet/upisi.php?ID=" + ManagerPlatformer.dajId().ToString() + "&ime=" + imeesk + "&skor=" + ManagerPlatformer.dajPoene().ToString();
		WWW www = new WWW(url);
		// Wait for download to complete
		yield return www;
		// assign text to strings
		if (www.error == null)
		{
			// Expects a reply of the form id-position, with at least one '-'.
			string[] skor = www.text.Split('-');
			ManagerPlatformer.zapisiID(skor[0]);
			GameObject.Find("pozicijaIgraca").GetComponent<GUIText>().text = "Position:" + skor[1];
		}
	}
	public static IEnumerator ucitajGlobalHS()
	{
		string url = "http://www.scores-host.example/rulet/globalHS.php";
		WWW www = new WWW(url);
		yield return www;
		// On a network error nothing is updated and the arrays keep any earlier data.
		if (www.error == null)
		{
			string tekst = www.text;
			playerEntries = tekst.Split(',');
			playerNamePull = new string[playerEntries.Length];
			playerScorePull = new string[playerEntries.Length];
			playerFlagPull = new string[playerEntries.Length];
			for (int i = 0; i < playerEntries.Length; i++)
			{
				// Each entry needs at least three '-'-separated parts: name, score and flag
				// resource name.
				playerData = playerEntries[i].Split('-');
				playerNamePull[i] = playerData[0];
				playerScorePull[i] = playerData[1];
				playerFlagPull[i] = playerData[2];
			}
			populateHS();
		}
	}
	/// <summary>
	/// Row n reads index n-1 from the arrays, so at least ten entries must have been parsed. Each
	/// flag texture loads from Resources by the name in the entry.
	/// </summary>
	public static void  populateHS()
	{
		GameObject.Find("ime1").GetComponent<GUIText>().text = playerNamePull[0];
		GameObject.Find("pos1").GetComponent<GUIText>().text = obradi(playerScorePull[0]);
		GameObject.Find("flag1").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[0]);
		GameObject.Find("ime2").GetComponent<GUIText>().text = playerNamePull[1];
		GameObject.Find("pos2").GetComponent<GUIText>().text = obradi(playerScorePull[1]);
		GameObject.Find("flag2").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[1]);
		GameObject.Find("ime3").GetComponent<GUIText>().text = playerNamePull[2];
		GameObject.Find("pos3").GetComponent<GUIText>().text = obradi(playerScorePull[2]);
		GameObject.Find("flag3").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[2]);
		GameObject.Find("ime4").GetComponent<GUIText>().text = playerNamePull[3];
		GameObject.Find("pos4").GetComponent<GUIText>().text = obradi(playerScorePull[3]);
		GameObject.Find("flag4").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[3]);
		GameObject.Find("ime5").GetComponent<GUIText>().text = playerNamePull[4];
		GameObject.Find("pos5").GetComponent<GUIText>().text = obradi(playerScorePull[4]);
		GameObject.Find("flag5").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[4]);
		GameObject.Find("ime6").GetComponent<GUIText>().text = playerNamePull[5];
		GameObject.Find("pos6").GetComponent<GUIText>().text = obradi(playerScorePull[5]);
		GameObject.Find("flag6").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[5]);
		GameObject.Find("ime7").GetComponent<GUIText>().text = playerNamePull[6];
		GameObject.Find("pos7").GetComponent<GUIText>().text = obradi(playerScorePull[6]);
		GameObject.Find("flag7").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[6]);
		GameObject.Find("ime8").GetComponent<GUIText>().text = playerNamePull[7];
		GameObject.Find("pos8").GetComponent<GUIText>().text = obradi(playerScorePull[7]);
		GameObject.Find("flag8").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[7]);
		GameObject.Find("ime9").GetComponent<GUIText>().text = playerNamePull[8];
		GameObject.Find("pos9").GetComponent<GUIText>().text = obradi(playerScorePull[8]);
		GameObject.Find("flag9").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[8]);
		GameObject.Find("ime10").GetComponent<GUIText>().text = playerNamePull[9];
		GameObject.Find("pos10").GetComponent<GUIText>().text = obradi(playerScorePull[9]);
		GameObject.Find("flag10").GetComponent<GUITexture>().texture = (Texture) Resources.Load(playerFlagPull[9]);
	}
	/// <summary>
	/// Integer division picks the largest unit and truncates, so 2,345,678 becomes "2 M" and 999
	/// returns the original string. Because int.Parse caps values at 2,147,483,647, "B" shows only
	/// 1 or 2. Negative values fail every check and come back unchanged.
	/// </summary>
	private static string obradi(string broj)
	{
		string skor = string.Empty;
		int br = int.Parse(broj);
		if (br / 1000000000>0)
		{
			skor = (br / 1000000000).ToString() + " B";
		}
		else
		{
			if (br / 1000000>0)
			{
				skor = (br / 1000000).ToString() + " M";
			}
			else if (br / 1000>0)
			{
				skor = (br / 1000).ToString() + " K";
			}
			else
			{
				skor = broj;
			}
		}
		return skor;
	}
}
