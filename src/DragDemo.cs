/*
 * Lets a chip be dragged onto betting fields and records its value there. OnMouseDown leaves a
 * clone under the chip's own name, renames the dragged copy "cipTabla" and moves it with the
 * mouse, while trigger callbacks tag the fields it touches "tablaC" and show the nearest one's
 * renderer. Releasing off a field destroys the copy; releasing on one lets the next OnTriggerStay
 * snap it to the nearest "tablaC" field and pass the field name and chip value to
 * ManagerPlatformer.dodajUlog. The flags vukao, pustio, uZoni and postavio carry this state
 * between the mouse and trigger callbacks.
 */
using UnityEngine;

[System.Serializable]
public class DragDemo : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 curScreenPoint;
	private Vector3 curPosition;
	private bool pustio;
	private bool uZoni;
	private float origX;
	private float origZ;
	private bool postavio;
	
	public GameObject izabran;
	private bool vukao;
	public float speed = 0.2f;
	
	public virtual void Start() {
		vukao = false;
		uZoni = true;
		pustio = false;
		ocistiHighlight();
		ocistiHighlight2();
		postavio = false;
	}

	public virtual void Update() {
	}

	public virtual void OnMouseDown() {
		vukao = true;
		origX = transform.position.x;
		origZ = transform.position.z;
		postavio = false;
		uZoni = false;
		pustio = false;
		
		string imeStarog = gameObject.name;
		
		GameObject novi = (GameObject)Instantiate(gameObject, gameObject.transform.position, Quaternion.identity);
		novi.name = imeStarog;
		gameObject.name = "cipTabla";
		
		Vector3 rotation = novi.transform.rotation.eulerAngles;
		rotation.y = 90;
		novi.transform.rotation = Quaternion.Euler(rotation);
		
		// Keeps the chip's depth from the camera, so later ScreenToWorldPoint calls map the cursor
		// onto the plane the chip lies in.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		// The offset keeps the grab point under the cursor instead of jumping the chip's centre to
		// it.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, screenPoint.z ) );
	}

	public virtual void OnMouseDrag() {
		
		curScreenPoint = new Vector3( Input.mousePosition.x, Input.mousePosition.y, screenPoint.z );
		curPosition = Camera.main.ScreenToWorldPoint( curScreenPoint ) + offset;
		
		var tempPosX = transform.position;
		tempPosX.x = curPosition.x;
		transform.position = tempPosX;
		
		var tempPos = transform.position;
		// Only x and z follow the cursor; y is kept, and z is placed 3 units below the cursor's
		// world z.
		tempPos.z = curPosition.z - 3;
		transform.position = tempPos;
	}

	public virtual void OnMouseUp() {
		pustio = true;
		
		// When still over a field, only pustio is set here, and the next OnTriggerStay does the
		// placement.
		if (!uZoni) {
			Destroy (this.gameObject);
			ocistiHighlight();
			ocistiHighlight2();
			resetujHihlighte();
		}
	}
	
	public virtual void OnTriggerStay (Collider collision) {
		
		if (vukao) {
			if (!postavio) {
				// Every touched field is tagged "tablaC", so the highlight goes to whichever such
				// field is nearest the chip.
				if (collision.transform.tag == "tabla" || collision.transform.tag == "tablaC"){
					ocistiHighlight();
					ocistiHighlight2();
					uZoni = true;
					collision.transform.tag = "tablaC";
					GameObject tempObj = GetClosestObject("tablaC");
					
					if (!pustio) {
						tempObj.GetComponent<Renderer>().enabled = true;
					}
				}
				else {
					uZoni = false;
				}
			}
			if (pustio) {
				vukao = false;
				postavio = true;
				pustio = false;
				GameObject polje = GetClosestObject("tablaC");
				// Disabling the collider stops further trigger callbacks for this chip once it has
				// been placed.
				GetComponent<Collider>().enabled = false;
				polje.GetComponent<Renderer>().enabled = false;
				var pozicija = transform.position;
				pozicija.x = polje.transform.position.x;
				transform.position = pozicija;
				pozicija = transform.position;
				pozicija.z = polje.transform.position.z;
				transform.position = pozicija;
				
				int vrednostCipa = 0;
				
				GetComponent<AudioSource>().Play();
				
				string tagBroj = gameObject.transform.tag;
				
				// Tags map to amounts; for example, "cip3" gives 10000, and any other tag leaves
				// 0.
				if (tagBroj == "cip1")
					vrednostCipa = 100;
				else if (tagBroj == "cip2")
					vrednostCipa = 1000;
				else if (tagBroj == "cip3")
					vrednostCipa = 10000;
				else if (tagBroj == "cip4")
					vrednostCipa = 100000;
				else if (tagBroj == "cip5")
					vrednostCipa = 1000000;
				
				ManagerPlatformer.dodajUlog(polje.name, vrednostCipa);
				resetujHihlighte();
			}
		}
	}
	
	public virtual void OnTriggerExit(Collider collision){
		if (collision.transform.tag == "tabla" || collision.transform.tag == "tablaC") {
			uZoni = false;
			collision.transform.tag = "tabla";
			ocistiHighlight();
			ocistiHighlight2();
		}
		
	}
	
	public virtual void ocistiHighlight() {
		var tableta = GameObject.FindGameObjectsWithTag("tabla");
		foreach (var tt in tableta) {
			tt.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void ocistiHighlight2() {
		var tableta = GameObject.FindGameObjectsWithTag("tablaC");
		foreach (var tt in tableta) {
			tt.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public virtual void resetujHihlighte() {
		var tableta = GameObject.FindGameObjectsWithTag("tablaC");
		foreach (var tt in tableta) {
			tt.transform.tag = "tabla";
		}
	}
	
	/// <summary>
	/// Returns null when no object has the tag; because of &lt;=, a tie goes to the later object in
	/// the array.
	/// </summary>
	public virtual GameObject GetClosestObject (string tag) {
		var taggedObjs = GameObject.FindGameObjectsWithTag(tag);
		GameObject closestObj = null;
		foreach (var obj in taggedObjs) {
			if (!closestObj)
				closestObj = obj;
			if (Vector3.Distance(transform.position, obj.transform.position) <= Vector3.Distance(transform.position, closestObj.transform.position))
				closestObj = obj;
		}
		return closestObj;
	}
}
