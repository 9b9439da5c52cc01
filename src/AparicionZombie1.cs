/*
 * Clones a random prefab from obj beside this object after each wait, drawn anew every loop from
 * Trange1 to Tranger2, and two seconds after start shows ObjTitulo once, at its own saved
 * position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AparicionZombie1 : MonoBehaviour {

	
	public GameObject[] obj;

	public GameObject ObjTitulo;

	private bool titulo = false;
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
			spawnTime = Random.Range(Trange1,Tranger2);
			
			yield return new WaitForSeconds(spawnTime);
			// z is fixed at -1; y gets a random whole-number offset.
			Instantiate(obj[Random.Range(0,obj.Length)], new Vector3(transform.position.x,transform.position.y+Random.Range(1,-3),-1),Quaternion.identity);

		}   
	}
	IEnumerator Apariciontitulo (){
		yield return new WaitForSeconds(2F);
		
		Instantiate(ObjTitulo);
	}
}
