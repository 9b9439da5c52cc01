using UnityEngine;
using System.Collections;

public class HombreLobo : MonoBehaviour {
	private Vector3 originPosition;
	private Quaternion originRotation;
	public float velocidad;
	private Animator animator;
	public float cur;
	public GameObject HealtBar2;
	public float max = 100;
	public int dano =3;
	private bool muerte=false;
	
	public GameObject MuertoEstilo2;
	public GameObject puntos125;
	private float Ttimer;
	private bool atacando=false;
	
	public AudioClip ItemSoundClip;
	// Use this for initialization
	void Start () {
		
		cur = max;
		
		animator = GetComponent<Animator>();               // cargamos el componente animator
		
		
		animator.SetInteger("Ataque", 0);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(atacando == false && muerte == false){
			
			// z is forced to -1 on every move, matching the spawn depth.
			transform.position = new Vector3(transform.position.x + velocidad * Time.deltaTime, transform.position.y , -1);
			
		}
		
		// While attacking, the wall takes 5 damage once per second.
		if(atacando == true && Time.time > 0f && Ttimer < Time.time){
			GameObject muro = GameObject.Find ("muro de tumbas");
			if(muro != null)
			{
				muro.GetComponent<Muro>().DanoMuro(5);
				Ttimer = Time.time + 1;
			}
			
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		
		if (col.gameObject.tag == "disparo") {
			
			StartCoroutine (tocado ());
			
			DecreaseHelat();
			
			Destroy (col.gameObject);
			
			// Dies when remaining health is at most dano, not at zero.
			if(cur <= dano){
				// Destroy takes effect at the end of the frame, so the rest of this block still
				// runs.
				Destroy (gameObject);
				
				AudioSource.PlayClipAtPoint(ItemSoundClip, Camera.main.transform.position, 1f);
				
				MuertoEstilo2 = Instantiate (MuertoEstilo2, new Vector3(transform.position.x,transform.position.y-0.5f,transform.position.z),Quaternion.identity);
				puntos125 = Instantiate (puntos125, new Vector3(transform.position.x,transform.position.y+0.5f,transform.position.z),Quaternion.identity);
				
				atacando = false;
				
				
				GameObject Control = GameObject.Find ("ControlPuntosYDia");
				if(Control != null)
				{
					Control.GetComponent<ControlPuntosYDia>().Puntuacion(125);
				}
				
				
				StartCoroutine (Muerto());
				
				transform.GetChild (0).gameObject.active = false;
				
				
			}
		}
		
		if( col.gameObject.tag == "Muro"){
			animator.SetInteger("Ataque", 1);
			atacando = true;
			
			// Nudges the werewolf back 0.3 units in x after it reaches the wall.
			transform.position = new Vector3(transform.position.x + 0.3f, transform.position.y , -1);
		}
		
	}
	
	
	
	void DecreaseHelat()
	{
		
		// Each hit takes 100/dano; with dano 3 that is about 33.3, so two hits leave 33.3, which
		// is at most 3 only after the third hit.
		cur -= 100f/dano;//elige la cantidad de resta a la barra, divide la velocidad en la que se vacia la barra
		
		float fraccion = cur / max;//metodo para dar valor
		SetEltBar(fraccion);
	}
	public void SetEltBar(float MyBarra)
	{
		HealtBar2.transform.localScale = new Vector3(MyBarra, HealtBar2.transform.localScale.y , HealtBar2.transform.localScale.z);
	}
	
	IEnumerator Muerto (){
		// This object is destroyed at the end of the frame, which stops this coroutine, so the
		// copies made on death get timed destroys instead of a wait here.
		Destroy (MuertoEstilo2, 2F);
		Destroy (puntos125, 2F);
		yield break;
	}
	IEnumerator tocado(){
		
		yield return new WaitForSeconds(0.5F);
		muerte = false;
		
		
	}
	
}
