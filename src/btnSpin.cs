/*
 * Starts a spin on click when a bet is placed and the balance covers it; otherwise it shows a
 * message for two seconds. Start must find the msg and msg_text objects before the first click.
 * OnMouseDown runs as a coroutine so it can wait while the message is shown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class btnSpin : MonoBehaviour {
  public GameObject msgO;
  public GameObject msgT;
  
	// Use this for initialization
	public virtual void Start () {
    msgO = GameObject.Find("msg");
    msgT = GameObject.Find("msg_text");
    
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual IEnumerator OnMouseDown () {
  if (ManagerPlatformer.ulozeno == 0)
  {
    msgT.GetComponent<GUIText>().text = "Place your bet before spin!"; 
    // The message object sits at x = 0 for two seconds, then goes back to x = 2.
    var pos = msgO.transform.position;
    pos.x = 0;  // svetlica iskoci
    msgO.transform.position = pos;
    yield return new WaitForSeconds(2);
    pos = msgO.transform.position;
    pos.x = 2;  // svetlica iskoci
    msgO.transform.position = pos;
  }
  else
    if (ManagerPlatformer.chips>=ManagerPlatformer.ulozeno)
    {
      this.GetComponent<AudioSource>().Play();
      StartCoroutine(rotacijaTocka.doSpin());
    }
    else
    {
      msgT.GetComponent<GUIText>().text = "You don't have enough chips to place that bet!"; 
      var pos = msgO.transform.position;
      pos.x = 0;  // svetlica iskoci
      msgO.transform.position = pos;
      yield return new WaitForSeconds(2);
      pos = msgO.transform.position;
      pos.x = 2;  // svetlica iskoci
      msgO.transform.position = pos;
    }
	}
}
