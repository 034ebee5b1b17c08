// Stand-in for the ad service behind the object "reklama". No ads are fetched or drawn: zatraziAd
// loads one, showAd shows a loaded one and logs it.
using UnityEngine;

public class Reklama : MonoBehaviour
{
    public bool ucitana;
    public int prikazano;

    public virtual void zatraziAd()
    {
        ucitana = true;
        Debug.Log("reklama: ad loaded");
    }

    public virtual void showAd()
    {
        if (!ucitana) return;
        ucitana = false;
        prikazano++;
        Debug.Log("reklama: ad shown");
    }
}
