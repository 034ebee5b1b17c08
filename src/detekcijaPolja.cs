/*
 * Follows a rolling object over the roulette table through physics callbacks, settles the result
 * and pays out the bets. While the static vrtiSe flag is set, trigger callbacks record the name of
 * the field tagged polje that the object is in, and FixedUpdate counts down until it has stayed in
 * fields long enough. The settled number goes into history, markWinningFields builds parallel
 * lists of winning field names and multipliers, and collectWin matches them against the bets in
 * ManagerPlatformer.ulog. The pokaziKrajSpina coroutine then shows the number, highlights winning
 * fields, credits the win, clears the bets, runs the ad counter and shows the buttons again.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class detekcijaPolja : MonoBehaviour {
	
   /// <summary>
   /// Physics steps left before the current field is taken as the result; 100 means the countdown
   /// is idle.
   /// </summary>
   public int brojac;
   
   public string izabraniBroj;
   public int izabraniBrojInt;
   /// <summary>
   /// Parallel to winningMPs: the name at index k pays the multiplier at index k. Both are filled
   /// by markWinningFields and emptied at the start of pokaziKrajSpina.
   /// </summary>
   public Array winningFields;
   public Array winningMPs;
   public GameObject kamer2;
   public GameObject winField;
   public int totalWin=0;
   public GameObject msgO;
   public GameObject msgT;
   public AudioSource audioR;
   public AudioSource audioB;
   public bool trebaRoll=false;
   public AudioSource audioS;
   public AudioSource audioW;
   public AudioSource audioWinCount;
   public AudioSource audioNoWin;
   
   /// <summary>
   /// Static, so it is shared by every instance; while false, OnTriggerStay and FixedUpdate ignore
   /// the fields.
   /// </summary>
   [System.NonSerialized]
   public static bool vrtiSe;
   public bool animacijaPare=false;
   public bool spremna=false;
   public int medjuPare=0;
   public int medjuWin=0;
	 /// <summary>
	 /// Each row is label, number, colour name and 0, and the row index equals the number, so
	 /// niz[n] is the row for n. The colour doubles as a bet field name and a Resources texture
	 /// name.
	 /// </summary>
	 public object[][] niz=new object[][]{
  		new object []{"0",0,"green",0},
  		new object []{"1",1,"red",0},
  		new object []{"2",2,"black",0},
  		new object []{"3",3,"red",0},
  		new object []{"4",4,"black",0},
  		new object []{"5",5,"red",0},
  		new object []{"6",6,"black",0},
  		new object []{"7",7,"red",0},
  		new object []{"8",8,"black",0},
  		new object []{"9",9,"red",0},
  		new object []{"10",10,"black",0},
  		new object []{"11",11,"black",0},
  		new object []{"12",12,"red",0},
  		new object []{"13",13,"black",0},
  		new object []{"14",14,"red",0},
  		new object []{"15",15,"black",0},
  		new object []{"16",16,"red",0},
  		new object []{"17",17,"black",0},
  		new object []{"18",18,"red",0},
  		new object []{"19",19,"red",0},
  		new object []{"20",20,"black",0},
  		new object []{"21",21,"red",0},
  		new object []{"22",22,"black",0},
  		new object []{"23",23,"red",0},
  		new object []{"24",24,"black",0},
  		new object []{"25",25,"red",0},
  		new object []{"26",26,"black",0},
  		new object []{"27",27,"red",0},
  		new object []{"28",28,"black",0},
  		new object []{"29",29,"black",0},
  		new object []{"30",30,"red",0},
  		new object []{"31",31,"black",0},
  		new object []{"32",32,"red",0},
  		new object []{"33",33,"black",0},
  		new object []{"34",34,"red",0},
  		new object []{"35",35,"black",0},
  		new object []{"36",36,"red",0}  		
		};
   /// <summary>
   /// Scene objects of bets that won, filled by collectWin and used by pokaziKrajSpina to place
   /// highlight clones.
   /// </summary>
   public Array spisakZaSjaj=new Array();
	// Use this for initialization
	public virtual void Start () {
   animacijaPare=false;
   medjuPare=0;
   medjuWin=0;
   msgO = GameObject.Find("msg");
   msgT = GameObject.Find("msg_text");
   ManagerPlatformer.dajStanje();  //ucitavanje chipova sa detekcijaPolja
   vrtiSe=false;
   winningFields = new Array();
   winningMPs = new Array();
   kamer2=GameObject.Find("kamera");
   winField=GameObject.Find("win");
   totalWin=0;
   brojac=100;
   izabraniBroj="";
   ManagerPlatformer.kreirajIstoriju();
   StartCoroutine(proveriStanje());
   spremna = false;
   
	}
	
	/// <summary>
	/// Sounds only: hitting a bump stops the rolling sound and plays audioS, touching hastal starts
	/// the rolling sound again.
	/// </summary>
	public virtual void OnCollisionEnter (Collision col) {
    if(col.gameObject.transform.tag=="bump")
    { 
     audioR.Stop(); 
     audioS.Play();
    } 
    if(col.gameObject.transform.tag=="hastal")
    {
     audioR.Play(); 
    }
    
    }
    
    public virtual void prebaciPare ()
    {
      // Moves one hundredth of medjuPare into medjuWin per call; with 5000 it moves 50, leaving
      // 4950 and showing 50.
      if (medjuPare>10)
      { 
        var prebaci = medjuPare/100;
        medjuPare -= prebaci;
        medjuWin += prebaci;
        winField.GetComponent<GUIText>().text = medjuWin.ToString();
      }
      else
      {
        winField.GetComponent<GUIText>().text = totalWin.ToString();
        animacijaPare = false;
      }
    }
	public virtual void FixedUpdate () { //snimi poslednji broj
      if (vrtiSe){
      // The count drops once per physics step inside a field and is held at 100 outside, so the
      // result is taken after 100 such steps, 2 seconds at Unity's default 0.02 s step. Changing
      // fields mid-count does not reset it; OnTriggerExit does.
      if (izabraniBroj!="") brojac--; else brojac=100;   //da se predomisli
      
      if (brojac==0)
      {
        audioR.Stop();
        vrtiSe=false;
        brojac=100;
        // Field objects must be named with plain digits, or Parse throws.
        izabraniBrojInt=System.Int32.Parse(izabraniBroj);
        
        ManagerPlatformer.dodajUIstoriju(izabraniBrojInt);
        
        // markWinningFields fills the lists and computes totalWin synchronously, before
        // pokaziKrajSpina empties the lists at its start.
        markWinningFields();
        StartCoroutine(pokaziKrajSpina());
      }
      }
	}
  public virtual void OnTriggerStay(Collider collision)
  {	//snimi poslednji broj - prva verzija
	    // Keeps the latest field name only while a spin runs.
	    if(vrtiSe==true && collision.transform.tag=="polje")
	      if(izabraniBroj!=collision.gameObject.name)
	        izabraniBroj=collision.gameObject.name;
	        
   }  
   
   public virtual void OnTriggerEnter(Collider collision)
  {	//snimi poslednji broj - druga verzija
	    // Plays the field sound on each entry unless it is still playing, so quick successive
	    // entries do not restart it.
	    if(collision.transform.tag=="polje"  && !audioB.isPlaying)    
	        audioB.Play();
	        
   }      
   
   public virtual void OnTriggerExit (Collider collision) {
     if(collision.transform.tag=="polje")
     {
      // Leaving a field clears the name and restarts the countdown, so FixedUpdate holds at 100
      // until another field is entered.
      izabraniBroj="";
      izabraniBrojInt=100;
      brojac=100;
      Debug.Log("izasao");
     }
   }
   
   
   /// <summary>
   /// Zero takes the else branch, so it wins no dozen, half, parity or column bet.
   /// </summary>
   public virtual void markWinningFields ()  //izracunaj koja polja pobedjuju u aktivnom spinu, 20 uslova
   {
    if (izabraniBrojInt!=0)
    {
     if(izabraniBrojInt<13)
     {
      winningFields.push("first12");
      winningMPs.push(3);
     }     
     if((izabraniBrojInt<25) && (izabraniBrojInt>12))
     {
      winningFields.push("second12");
      winningMPs.push(3);
     }     
     if (izabraniBrojInt>24)
     {
      winningFields.push("third12");
      winningMPs.push(3); 
     }     
     if (izabraniBrojInt<19)
     {
       winningFields.push("first18");
       winningMPs.push(2);
     }     
     if (izabraniBrojInt>18)
     {
       winningFields.push("second18");
       winningMPs.push(2);
     }     
     if (izabraniBrojInt%2==0)
     {
       winningFields.push("even");
       winningMPs.push(2);
     }     
     if (izabraniBrojInt%2!=0)
     {
       winningFields.push("odd");
       winningMPs.push(2);
     }  
     
     // Colour pays 2 and the straight number 36, both looked up through niz by the settled number.
     winningFields.push(niz[izabraniBrojInt][2]);
     winningMPs.push(2);
     winningFields.push(niz[izabraniBrojInt][0]);
     winningMPs.push(36);
     
     // trecina1 wins for multiples of 3, trecina2 for 2, 5 … 35, trecina3 for 1, 4 … 34.
     if (izabraniBrojInt%3==0)
     {
       winningFields.push("trecina1");
       winningMPs.push(3);
     }     
     if (izabraniBrojInt%3==2)
     {
       winningFields.push("trecina2");
       winningMPs.push(3);
     }     
     if (izabraniBrojInt%3==1)
     {
       winningFields.push("trecina3");
       winningMPs.push(3);
     }
     //uglovi
     winningFields.push(izabraniBrojInt+"_"+(izabraniBrojInt+1));
     winningMPs.push(18);
     // Split names put the lower number first; for 14 the four candidates are 14_15, 13_14, 14_17
     // and 11_14, each paying 18.
     winningFields.push((izabraniBrojInt-1)+"_"+izabraniBrojInt);
     winningMPs.push(18);
     winningFields.push(izabraniBrojInt+"_"+(izabraniBrojInt+3));
     winningMPs.push(18);
     winningFields.push((izabraniBrojInt-3)+"_"+izabraniBrojInt);
     winningMPs.push(18);
     //ulice
     winningFields.push(izabraniBrojInt+"_"+(izabraniBrojInt+1)+"_"+(izabraniBrojInt+3)+"_"+(izabraniBrojInt+4));
     winningMPs.push(9);
     // Corner names list four ascending numbers; for 14 they are 14_15_17_18, 11_12_14_15,
     // 10_11_13_14 and 13_14_16_17, each paying 9.
     winningFields.push((izabraniBrojInt-3)+"_"+(izabraniBrojInt-2)+"_"+(izabraniBrojInt)+"_"+(izabraniBrojInt+1));
     winningMPs.push(9);
     winningFields.push((izabraniBrojInt-4)+"_"+(izabraniBrojInt-3)+"_"+(izabraniBrojInt-1)+"_"+(izabraniBrojInt));
     winningMPs.push(9);
     winningFields.push((izabraniBrojInt-1)+"_"+(izabraniBrojInt)+"_"+(izabraniBrojInt+2)+"_"+(izabraniBrojInt+3));
     winningMPs.push(9);
     //special
     if (izabraniBrojInt==1)
     { winningFields.push("0_1_2");
       winningMPs.push(12);     
     }
     // 1 and 3 each win one three-number bet with 0, and 2 wins both, each paying 12.
     if (izabraniBrojInt==2)
     {
       winningFields.push("0_1_2");
       winningMPs.push(12); 
       winningFields.push("0_2_3");
       winningMPs.push(12);
     }
     if (izabraniBrojInt==3)
     {
       winningFields.push("0_2_3");
       winningMPs.push(12);
     }
    }
    else
    {
      winningFields.push("0");
      winningMPs.push(36);
      winningFields.push("0_1_2");
      winningMPs.push(12);
      winningFields.push("0_2_3");
      winningMPs.push(12);
    }
    Debug.Log(winningFields);
    collectWin();
   }	
   
   public virtual void collectWin ()  //koliko polja je pogodjeno u izabranom spinu
   {
    //uzmi ulog - proveri da li je pogodio
    totalWin=0;
    // Each bet is an Array of field name and amount; a 100-chip bet on red with 14 settled adds
    // 100 × 2 = 200 to totalWin.
    for(var i=0;i<ManagerPlatformer.ulog.length;i++)
    {
      var key = ManagerPlatformer.ulog[i] as Array;
      string keyFName = key[0] as string;
      int keyFN = System.Convert.ToInt32(key[1]);
       int k = findIndex(winningFields, keyFName);
       // findIndex returns the first match, and that index also selects the multiplier in
       // winningMPs.
       if(k>-1)
       {
        spisakZaSjaj.push(GameObject.Find(keyFName));  //spisak za spin
         var mp = winningMPs[k];
         Debug.Log(mp);
         totalWin+=keyFN*(int)mp;
       }  
    }
		
		// n0 formats with group separators and no decimals, so 3600 shows as 3,600 in an English
		// culture.
		winField.GetComponent<GUIText>().text=totalWin.ToString("n0");//pretvori u novac
		if (totalWin>0)
    audioW.Play();
    else
    audioNoWin.Play();
   }    
   
   /// <summary>
   /// Returns the first index whose element equals someObject by object.Equals, so strings compare
   /// by value; returns -1 when nothing matches.
   /// </summary>
   public virtual int findIndex (Array arrObj, string someObject) {
     for(var i = 0; i < arrObj.length; i++)
     {
       if(object.Equals(someObject, arrObj[i]))
       return i;
    }
     return -1;
   }
   
   public virtual IEnumerator pokaziKrajSpina ()
   { var sjaj = GameObject.Find("GreenCore");
     winningFields=new Array();
   winningMPs=new Array();
   // The number text is read here, before izabraniBroj is cleared below.
   GameObject.Find("broj2").GetComponent<GUIText>().text = izabraniBroj;
   GameObject.Find("broj").GetComponent<GUITexture>().texture = (Texture)Resources.Load((string)niz[izabraniBrojInt][2]);
   iTween.MoveTo(GameObject.Find("broj"),iTween.Hash("position", new Vector3(0.5f,0.5f,1),"easetype",iTween.EaseType.easeInOutSine,"time",1.0f));
   izabraniBroj="";   
   vrtiSe=false;
      yield return new WaitForSeconds(3);
   iTween.MoveTo(GameObject.Find("broj"),iTween.Hash("position", new Vector3(2,0.5f,1),"easetype",iTween.EaseType.easeInOutSine,"time",1.0f));
   iTween.MoveTo(kamer2,iTween.Hash("position", new Vector3(-9.1074f,20,-60.49449f),"easetype",iTween.EaseType.easeInOutSine,"time",2.0f));
     // Clearing the look target stops SmoothLookAt from turning the main camera while the tweens
     // move it.
     SmoothLookAt look = Camera.main.GetComponent<SmoothLookAt>();
     look.target=null;
     yield return new WaitForSeconds (2);  
     iTween.RotateTo(kamer2,iTween.Hash("rotation", new Vector3(90,-90,0),"easetype",iTween.EaseType.easeInOutSine,"time",1.0f));
     // Places a GreenCore clone on every winning bet's object, tagged sjaj2 so they can be found
     // and destroyed after the wait.
     for (var i=0;i<spisakZaSjaj.length;i++)
     { 
      var obj = spisakZaSjaj[i] as GameObject;
      var clone = (GameObject)Instantiate(sjaj,obj.transform.position, Quaternion.identity);
      clone.transform.tag="sjaj2";
     }
      spisakZaSjaj=new Array();
      var cekanje=0;
     // A win adds totalWin / 100 points and waits 3 seconds for the count sound; a loss waits 0.
     if(totalWin>0)
     {ManagerPlatformer.dodajPoene(totalWin/100);//dodaj poene
      cekanje=3;
      audioWinCount.Play();
     
     }
      yield return new WaitForSeconds(cekanje);
      //dodaj total u chipove
      winField.GetComponent<GUIText>().text="0";
      // Winnings are credited only after the wait, and before the bets are cleared.
      ManagerPlatformer.dodajWin(totalWin);
      var objs=GameObject.FindGameObjectsWithTag("sjaj2");
      foreach(var ob in objs)
       { Destroy(ob);}
       ManagerPlatformer.ocistiUlog();//prazni ulog
       btnClear.ocistiTablu();
       // The balance is checked again after payout, so a drop below 100 is topped up before the
       // next spin.
       StartCoroutine(proveriStanje());
       
       // Counting from 0, brojacReklama reaches 3 after three spins; the fourth spin requests an
       // ad and sets spremna, and the next spin shows it and restarts the cycle.
       if(spremna)
       {
        GameObject.Find("reklama").SendMessage("showAd");
        spremna=false;
        }
       
       if(ManagerPlatformer.brojacReklama>2)
       {
        ManagerPlatformer.brojacReklama=0;
        spremna=true;
        GameObject.Find("reklama").SendMessage("zatraziAd");
       }
       else
       {
        spremna=false;
        ManagerPlatformer.brojacReklama++;
       }
     // Putting btns back at x = 0 comes last, after all waits in this coroutine.
     var btnsPos = GameObject.Find("btns").transform.position;
     btnsPos.x=0;
     GameObject.Find("btns").transform.position=btnsPos;
   }  
	
	/// <summary>
	/// A balance under 100 chips gets 10,000 added and a two-second message.
	/// </summary>
	public virtual IEnumerator proveriStanje()
   {
    if (ManagerPlatformer.chips<100)
    {
      ManagerPlatformer.dodajNaBalans(10000);
      msgT.GetComponent<GUIText>().text = "Additional 10,000 chips were added to your balance!"; 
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
