/*
 * Spins a wheel and a ball. The static doSpin places the ball and camera and sets the shared
 * static state to "spin"; FixedUpdate then runs SpinAround each physics step until the wheel's
 * speed reaches zero. doSpin uses kamer and kugl, which only Start assigns.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class rotacijaTocka : MonoBehaviour
{
	private static float brzinaTocka;
	private static GameObject kugl;
	private static bool pada;
	public static int padaBrojac;
	public static string state;
	private static GameObject kamer;
	private static float brzinaKugle;
	public virtual void  Start()
	{
		state = "standby";
		padaBrojac = 350;
		kamer = GameObject.Find("kamera");
		kugl = GameObject.Find("kuglica");
		iTween.MoveTo(kamer, iTween.Hash("position", new Vector3(- 9.1074f, 20f, - 60.49449f), "easetype", iTween.EaseType.easeInOutExpo, "time", 3f));
	}
	public virtual void  FixedUpdate()
	{
		if (state == "spin")
		{
			SpinAround();
		}
	}
	public virtual void  SpinAround()
	{
		// The counter runs only while the ball is not falling, and pada stays set until doSpin
		// clears it.
		if (padaBrojac>0 && !pada)
		{
			padaBrojac--;
		}
		else
		{
			kugl.GetComponent<Rigidbody>().useGravity = true;
			pada = true;
		}
		if (!pada)
		{
			// Rescales the current velocity to brzinaKugle (30), keeping its direction but fixing
			// its speed.
			kugl.GetComponent<Rigidbody>().velocity = brzinaKugle * kugl.GetComponent<Rigidbody>().velocity.normalized;
		}
		else
		{
			// Pulls the falling ball toward (0, 2, 0) with a force proportional to its distance.
			kugl.GetComponent<Rigidbody>().AddForce((new Vector3(0, 2, 0) - kugl.transform.position) * 0.3f * Time.fixedDeltaTime);
		}
		if (brzinaTocka>0)
		{
			// Starting from 40 and dropping 0.01 per step, the wheel stops after about 4000
			// physics steps.
			brzinaTocka -= 0.01f;
		}
		else
		{
			brzinaTocka = 0;
			state = "standby";
		}
		transform.Rotate(Vector3.up, brzinaTocka * Time.fixedDeltaTime);
	}
	public static IEnumerator doSpin()
	{
		Vector3 lastPosition = GameObject.Find("last10all").transform.position;
		lastPosition.x = 2;
		GameObject.Find("last10all").transform.position = lastPosition;
		Vector3 buttonsPosition = GameObject.Find("btns").transform.position;
		buttonsPosition.x = 2;
		GameObject.Find("btns").transform.position = buttonsPosition;
		detekcijaPolja.vrtiSe = true;
		ManagerPlatformer.skiniUlog();
		// The integer Range excludes its max, so the ball drops after 220 to 329 steps.
		padaBrojac = UnityEngine.Random.Range(220, 330);
		iTween.MoveTo(kamer, iTween.Hash("position", new Vector3(- 2f, 14.1f, - 14.4f), "easetype", iTween.EaseType.easeInOutExpo, "time", 3f));
		Camera.main.GetComponent<SmoothLookAt>().target = GameObject.Find("rulet").transform;
		brzinaKugle = 30;
		kugl.transform.position = new Vector3(- 2.6f, 4, - 12);
		kugl.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		kugl.GetComponent<Rigidbody>().velocity = Vector3.zero;
		pada = false;
		state = "spin";
		kugl.GetComponent<Rigidbody>().AddForce(Vector3.right*30);
		brzinaTocka = 40;
		yield return new WaitForSeconds(6);
		Camera.main.GetComponent<SmoothLookAt>().target = kugl.transform;
	}
}
