using UnityEngine;
using UnityEngine.UI;

public class BarraVidaDia : MonoBehaviour {
	
	public float cur;
	public GameObject HealtBar;
	public float max = 100;
	private float Ttimer;
	private float VidaDia = 100;
	public float duracion=1f;
	// Use this for initialization
	void Start () {
		cur = max;

		
	}
	
	// Update is called once per frame
	void Update () {
		// Runs at most once a second, since Ttimer is pushed one second ahead at the end of each
		// pass.
		if(Time.time > 0f && Ttimer < Time.time){
			
			// Only one frame's deltaTime is subtracted per pass, not a full second, so duracion
			// drains far more slowly than real time.
			duracion -= Time.deltaTime;
			DecreaseHelat();
			
			if (duracion < 0) {
				duracion =1f;
				cur = max;
				// Refills the bar when duracion runs out.
				SetEltBar(1);
				Ttimer =0;
			}
			
			
			Ttimer = Time.time + 1;
		}
		
		
		
		
		
	}
	
	void DecreaseHelat()
	{
		
		// At 20 per step the bar goes from 100 to empty in five steps, and stays empty until the refill.
		cur -= 20;//elige la cantidad de resta a la barra, divide la velocidad en la que se vacia la barra
		if (cur < 0) cur = 0;
		
		float fraccion = cur / max;//metodo para dar valor
		SetEltBar(fraccion);
	}
	public void SetEltBar(float MyBarra)
	{
		HealtBar.transform.localScale = new Vector3(MyBarra, HealtBar.transform.localScale.y,HealtBar.transform.localScale.z);
	}
}
