/*
 * Moves a zombie along x until it touches the wall, then damages the wall once per second. Shots
 * lower its health bar and briefly pause it. On the lethal hit it spawns a corpse and a points
 * object, adds 125 points and is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Zombie2 : MonoBehaviour
{
	public float cur;
	public float max = 100;

	public GameObject HealtBar2;
	public GameObject MuertoEstilo2;
	public GameObject puntos125;
	public AudioClip ItemSoundClip;

	public int dano = 3;
	Vector3 originPosition;
	Quaternion originRotation;
	public float velocidad;

	Animator animator;

	bool muerte;
	bool atacando;

	float Ttimer;

	void Start()
	{
		cur = max;
		animator = GetComponent<Animator>();
		animator.SetInteger("Ataque", 0);
	}

	void Update()
	{

		if (!atacando && !muerte)
		{
			// Moves only while not attacking and not in the hit pause, with z pinned to -1.
			var pos = transform.position.x + velocidad * Time.deltaTime;
			transform.position = new Vector3(pos, transform.position.y, -1);

		}

		// Ttimer limits wall damage to one DanoMuro(5) call per second while attacking.
		if (atacando && Time.time > 0 && Ttimer < Time.time)

		{
			GameObject muro = GameObject.Find("muro de tumbas");
			if (muro != null)
			{
				muro.GetComponent<Muro>().DanoMuro(5);
				Ttimer = Time.time + 1;
			}

		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{

		if (col.gameObject.tag == "disparo")
		{

			// muerte doubles as a short stun: tocado clears it after 0.5 seconds, and movement
			// stops until then.
			muerte = true;
			StartCoroutine(tocado());

			DecreaseHelat();
			Destroy(col.gameObject);

			// Each hit removes 100/dano, about 33.3 with dano 3. Health goes 100, 66.7, 33.3, then
			// about 0, so the third hit passes this threshold.
			if (cur <= dano)
			{
				// Destroy takes effect at the end of the frame, so the lines below still run and
				// can read this transform.
				Destroy(gameObject);
				UnityEngine.AudioSource.PlayClipAtPoint(ItemSoundClip, Camera.main.transform.position, 1);

				// The prefab fields are replaced with the spawned copies so that Muerto destroys
				// those copies.
				MuertoEstilo2 = Instantiate(MuertoEstilo2, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), Quaternion.identity);
				puntos125 = Instantiate(puntos125, new Vector3(transform.position.x, transform.position.y + 0.5F, transform.position.z), Quaternion.identity);
				muerte = true;

				atacando = false;

				GameObject Control = GameObject.Find("ControlPuntosYDia");

				if (Control != null)
				{
					Control.GetComponent<ControlPuntosYDia>().Puntuacion(125);
				}
				StartCoroutine(Muerto());

				transform.GetChild(0).gameObject.active = false;

			}
		}
		if (col.gameObject.tag == "Muro")
		{
			animator.SetInteger("Ataque", 1);

			atacando = true;
			var pos = transform.position.x + 0.3f;
			transform.position = new Vector3(pos, transform.position.y, -1);

		}

	}

	void DecreaseHelat()
	{

		cur -= 100f / dano;
		float calculateHelath = cur / max;
		SetEltBar(calculateHelath);
	}

	public void SetEltBar(float MyBarra)
	{
		HealtBar2.transform.localScale = new Vector3(MyBarra, HealtBar2.transform.localScale.y, HealtBar2.transform.localScale.z);

	}

	IEnumerator Muerto()
	{
		// This object is destroyed at the end of the frame, which stops this coroutine, so the
		// copies made on death get timed destroys instead of a wait here.
		Destroy(MuertoEstilo2, 2f);
		Destroy(puntos125, 2f);
		yield break;
	}

	IEnumerator tocado()
	{
		yield return new WaitForSeconds(0.5f);

		//No tocado
		muerte = false;
	}
}
