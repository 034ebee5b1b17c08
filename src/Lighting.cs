/*
 * Fades a Light's intensity by lighting units per second while it is enabled and positive; with
 * flashFlg set, Start keeps the light off for flashTimer seconds first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Lighting : MonoBehaviour {
	
	public float lighting  = 1f;
	public Light lightPower ;
	public bool flashFlg = false;
	public float flashTimer = 0.3f;
	
	public virtual IEnumerator Start () {
		lightPower = GetComponent<Light>();
		if (flashFlg) {
			lightPower.enabled = false;
			yield return new WaitForSeconds(flashTimer);
			lightPower.enabled = true;
		}
	}

	public virtual void Update () {
		if (lightPower.intensity > 0 && lightPower.enabled) {
			lightPower.intensity = lightPower.intensity - (lighting*Time.deltaTime);
		}
	}
}
