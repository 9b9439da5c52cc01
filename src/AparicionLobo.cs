/*
 * Clones a random prefab from obj beside this object, forever, after each wait; the wait is drawn
 * anew from Trange1 to Tranger2 every loop, so changes to the bounds apply to the next wait.
 */
using UnityEngine;
using System.Collections;

public class AparicionLobo : MonoBehaviour
{
	
	
	public GameObject[] obj;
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
			// An empty obj makes the index throw.
			Instantiate(obj[Random.Range(0,obj.Length)], new Vector3(transform.position.x,transform.position.y+Random.Range(1,-3),-1),Quaternion.identity);
			
			
		}
	}
	IEnumerator Apariciontitulo (){
		yield return new WaitForSeconds(2F);
	}
	
}
