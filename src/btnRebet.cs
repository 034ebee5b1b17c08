/*
 * Handles a click on the rebet control: it zeroes the placed-bet total, removes the chip objects
 * from the table, then calls ManagerPlatformer.rebet and logs the resulting bet list.
 */
using UnityEngine;

[System.Serializable]
public class btnRebet : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void OnMouseDown () {
   
    ManagerPlatformer.ulozeno = 0;
    var cipoviTabla1 = GameObject.FindGameObjectsWithTag("cip1");
    // Each of the tags cip1 to cip5 is scanned the same way, and only objects named cipTabla are
    // destroyed, so other objects carrying those tags stay.
    foreach(GameObject cipTabla in cipoviTabla1)
    { if(cipTabla.name=="cipTabla") GameObject.Destroy(cipTabla); }
    
    var cipoviTabla2 = GameObject.FindGameObjectsWithTag("cip2");
    foreach(GameObject cipTabla in cipoviTabla2)
    { if(cipTabla.name=="cipTabla") GameObject.Destroy(cipTabla); }
    
    var cipoviTabla3 = GameObject.FindGameObjectsWithTag("cip3");
    foreach(GameObject cipTabla in cipoviTabla3)
    { if(cipTabla.name=="cipTabla") GameObject.Destroy(cipTabla); }
    
    var cipoviTabla4 = GameObject.FindGameObjectsWithTag("cip4");
    foreach(GameObject cipTabla in cipoviTabla4)
    { if(cipTabla.name=="cipTabla") GameObject.Destroy(cipTabla); }
    
    var cipoviTabla5 = GameObject.FindGameObjectsWithTag("cip5");
    foreach(GameObject cipTabla in cipoviTabla5)
    { if(cipTabla.name=="cipTabla") GameObject.Destroy(cipTabla); }
    
    ManagerPlatformer.rebet();
    Debug.Log(ManagerPlatformer.ulog);
    
    
  }

}
