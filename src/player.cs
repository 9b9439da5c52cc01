/*
 * Moves the player vertically toward each click and, when its cooldown allows, fires a bullet on
 * that click with a shot sound.
 */
using UnityEngine;

public class player : MonoBehaviour
{

	Vector3 target;
	public GameObject bala;
	public float speed = 1.5f;
	Animator animator;
	public bool disparando;

	public AudioClip ItemSoundClip;
	public float UltimoDisparo;
	float Ttimer;
	float FrecuenciaDisparo;
	public float VelocidadDisparo = 1f;



	void Start()
	{

		animator = GetComponent<Animator>();
		target = transform.position;



	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{


			target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Only the clicked y is used; x and z stay fixed, so the player slides along a
			// vertical line.
			target.x = transform.position.x;
			target.z = transform.position.z;
			disparando = true;
			if (Time.time > UltimoDisparo + FrecuenciaDisparo && Ttimer < Time.time)
			{
				animator.SetBool("Disparo", true);

				Fuego();
				// Blocks further shots for VelocidadDisparo seconds, one second by default; clicks
				// in between still move the player.
				Ttimer = Time.time + VelocidadDisparo;
			}

		}

		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Input.GetMouseButtonUp (0))
		{
			animator.SetBool("Disparo", false);

		}


	}

	void Fuego()
	{
		UnityEngine.AudioSource.PlayClipAtPoint(ItemSoundClip, Camera.main.transform.position, 0.3f);
		Instantiate(bala, transform.position, Quaternion.Euler(0, 0, 90));

	}




}
