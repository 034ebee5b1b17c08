using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Static game state: the bets of the round, the chip balance, points, player name and ID, and the
/// last ten numbers. Balance, points, name, ID and history are kept in PlayerPrefs.
/// </summary>
[System.Serializable]
public class ManagerPlatformer : MonoBehaviour {
	
	public static int chips;
	public static int ulozeno;
	public static int brojacReklama;
	// One [field name, stake] entry per chip placed.
	public static Array ulog = new Array();
	// The bets of the last spin, for rebet.
	private static Array prosliUlog = new Array();
	private static Array istorija = new Array();
	
	public static void dodajUlog (string polje, int iznos) {
		ulog.push(new Array(polje, iznos));
		ulozeno += iznos;
		pokaziUlog();
	}
	
	public static string nadjiUlog (string polje) {
		int suma = 0;
		for (var i = 0; i < ulog.length; i++) {
			var stavka = ulog[i] as Array;
			if ((string)stavka[0] == polje)
				suma += (int)stavka[1];
		}
		return suma.ToString("n0");
	}
	
	public static void ocistiUlog () {
		ulog = new Array();
		ulozeno = 0;
		pokaziUlog();
	}
	
	// At the spin: the stake leaves the balance and the round is kept for rebet.
	public static void skiniUlog () {
		prosliUlog = new Array();
		for (var i = 0; i < ulog.length; i++)
			prosliUlog.push(ulog[i]);
		dodajNaBalans(-ulozeno);
	}
	
	// Stakes the last spin's bets again, with a chip on each field.
	public static void rebet () {
		ulog = new Array();
		for (var i = 0; i < prosliUlog.length; i++) {
			var stavka = prosliUlog[i] as Array;
			string polje = (string)stavka[0];
			int iznos = (int)stavka[1];
			dodajUlog(polje, iznos);
			GameObject cip = GameObject.Find(imeCipa(iznos));
			GameObject mesto = GameObject.Find(polje);
			var pozicija = mesto.transform.position;
			pozicija.y = cip.transform.position.y;
			GameObject novi = (GameObject)Instantiate(cip, pozicija, cip.transform.rotation);
			novi.name = "cipTabla";
			novi.GetComponent<Collider>().enabled = false;
		}
	}
	
	// The rack chip of that value, as DragDemo counts them.
	private static string imeCipa (int iznos) {
		if (iznos == 1000) return "cip2";
		if (iznos == 10000) return "cip3";
		if (iznos == 100000) return "cip4";
		if (iznos == 1000000) return "cip5";
		return "cip1";
	}
	
	private static void pokaziUlog () {
		GameObject.Find("bet").GetComponent<GUIText>().text = ulozeno.ToString("n0");
	}
	
	public static void dajStanje () {
		chips = PlayerPrefs.GetInt("chips", 0);
		GameObject.Find("chips").GetComponent<GUIText>().text = chips.ToString("n0");
	}
	
	public static void dodajNaBalans (int iznos) {
		chips += iznos;
		PlayerPrefs.SetInt("chips", chips);
		GameObject.Find("chips").GetComponent<GUIText>().text = chips.ToString("n0");
	}
	
	public static void dodajWin (int iznos) {
		dodajNaBalans(iznos);
	}
	
	public static void kreirajIstoriju () {
		istorija = new Array();
		foreach (var broj in PlayerPrefs.GetString("istorija", "").Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries))
			istorija.push(System.Int32.Parse(broj));
	}
	
	// Newest first, ten kept.
	public static void dodajUIstoriju (int broj) {
		var nova = new Array(broj);
		for (var i = 0; i < istorija.length && nova.length < 10; i++)
			nova.push(istorija[i]);
		istorija = nova;
		PlayerPrefs.SetString("istorija", istorija.ToString());
	}
	
	public static void dajIstoriju () {
		for (var i = 0; i < 10; i++)
			GameObject.Find("last" + (i + 1)).GetComponent<GUIText>().text = i < istorija.length ? istorija[i].ToString() : "";
	}
	
	public static void dodajPoene (int poeni) {
		PlayerPrefs.SetInt("poeni", dajPoene() + poeni);
	}
	
	public static int dajPoene () {
		return PlayerPrefs.GetInt("poeni", 0);
	}
	
	public static string dajIme () {
		return PlayerPrefs.GetString("ime", "guest");
	}
	
	public static void sacuvajIme (string ime) {
		PlayerPrefs.SetString("ime", ime);
	}
	
	public static int dajId () {
		return PlayerPrefs.GetInt("ID", 0);
	}
	
	// The ID as the score server returns it.
	public static void zapisiID (string id) {
		PlayerPrefs.SetInt("ID", System.Int32.Parse(id));
	}
}
