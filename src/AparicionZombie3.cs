/*
 * Clones a random prefab from obj beside this object after each wait drawn from Trange1 to
 * Tranger2, and two seconds after start clones ObjTitulo and Disparo5 once each, at their saved
 * positions.
 */
using UnityEngine;
using System.Collections;

public class AparicionZombie3 : MonoBehaviour {

	
	
	public GameObject[] obj;
	
	public GameObject ObjTitulo;
	public GameObject Disparo5;
	
	public float spawnTime =3f;
	public float Trange1 =2f;
	public float Tranger2 =5f;
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine(AutoSpam());
		
		StartCoroutine (Apariciontitulo ());
	}
	
	
	IEnumerator AutoSpam(){
		
		while(true){
			// The bounds are reread here each loop, so changes made by ControlPuntosYDia apply to
			// the next wait.
			spawnTime = Random.Range(Trange1,Tranger2);
			
			yield return new WaitForSeconds(spawnTime);
			Instantiate(obj[Random.Range(0,obj.Length)], new Vector3(transform.position.x,transform.position.y+Random.Range(1,-3),-1),Quaternion.identity);

		}
	}
	IEnumerator Apariciontitulo (){
		yield return new WaitForSeconds(2F);
		
		Instantiate(ObjTitulo);
		Instantiate(Disparo5);
		
		
	}
}
