using UnityEngine;

public class MovimientoDisparo : MonoBehaviour {


	public int velocidad;
	private GameObject instance;  // instanciacion de efecto sangre a la posicion de el zombi que se elimina
	private Vector3 originPosition;
	private Quaternion originRotation;
	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {

		// Subtracting makes shots move toward negative x; velocidad is an int, set to 10 on day 3.
		transform.position = new Vector3 (transform.position.x - velocidad * Time.deltaTime, transform.position.y, -1);
	
	}
	void OnTriggerEnter2D(Collider2D col){
	

		// Only blood is spawned here; health and destroying the shot are handled by the target.
		if (col.gameObject.tag == "ZombieEstilo1"){
			
			

			instance = Instantiate(Resources.Load("sangre", typeof(GameObject)), new Vector3(transform.position.x -0.2f, transform.position.y ,transform.position.z), Quaternion.identity) as GameObject;
			
	
		}
	
	}
}
