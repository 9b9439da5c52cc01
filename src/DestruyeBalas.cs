/*
 * Destroys any object tagged disparo that enters this object's 2D trigger.
 */
using UnityEngine;

public class DestruyeBalas : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col){
		
	
		
		if (col.gameObject.tag=="disparo"){
			
		
			
			Destroy (col.gameObject);
		}
	}
}
