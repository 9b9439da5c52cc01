/*
 * Once Time.time passes UltimoDisparo plus FrecuenciaDisparo, destroys every object tagged
 * Eliminar, then waits at least five seconds before the next sweep.
 */
using UnityEngine;

public class Destructor : MonoBehaviour {
	
	private GameObject [] eliminar;


	public float UltimoDisparo;
	private float Ttimer;
	private float FrecuenciaDisparo;
	// Use this for initialization
	void Start () {
		
		

		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.time > UltimoDisparo + FrecuenciaDisparo && Ttimer < Time.time){
			
			Destruir();
			
			Ttimer = Time.time + 5;
			
		}
	}
	
	void Destruir(){
		// Objects tagged after a sweep wait for the next one.
		eliminar = GameObject.FindGameObjectsWithTag("Eliminar");
		for (int i = 0; i < eliminar.Length; i++)
		{
			Destroy (eliminar[i]);
		}
	}
}
