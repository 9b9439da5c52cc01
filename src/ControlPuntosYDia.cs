/*
 * Runs the days of a level: it keeps the score, shows the day and saved records, turns on spawners
 * and retunes their waits and the shot settings per day, and ends each day on a timer by clearing
 * enemies and shots and pausing time until continuar starts the next. vidamuro ends the game when
 * the wall total falls below zero, saving records to PlayerPrefs under Rdia and Rpuntos.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlPuntosYDia : MonoBehaviour {

	/// <summary>
	/// Starts at 0 and changes only through vidamuro, so the game ends as soon as the running sum
	/// turns negative.
	/// </summary>
	private int vidaMuro;
	private int puntos;
	private int dia = 1;
	private int tiempo =10;
	public Text Puntos;
	public Text Dia;
	public Text DiaSuperado;
	public float duracion=1f;
	private float Ttimer;
	
	public GameObject Continuar;


	public GameObject FinPartida;
	public Text txtDiasFinal;
	public Text txtPuntosFinal;

	public Text textRecorPuntos;
	public Text textRecorDias;

	public GameObject Zombie1;
	public GameObject Zombie2;

	public GameObject Zombie3;
	public GameObject HombreLobo;
	public GameObject VidaDia;

	
	public GameObject PrefabDisparo;
	public GameObject VelocidadFrecuenciaDisparo;


	private GameObject[] zombie1;
	private GameObject[] zombie2;
	private GameObject[] zombie3;
	private GameObject[] Hlobo;
	private GameObject[] balas;

	/// <summary>
	/// Read once in Start; vidamuro compares against these, not against records it saves later in
	/// the scene.
	/// </summary>
	private int RecorDiaActual;
	private int RecorPuntosActual;

	private bool cambionombrebarravida;

	// Use this for initialization
	void Start () {
		VidaDia.SetActive(true);

		Dia.text = "Dia " + dia.ToString ();
		

		if(PlayerPrefs.HasKey("Rdia")){
			RecorDiaActual = PlayerPrefs.GetInt("Rdia");
			textRecorDias.text = RecorDiaActual.ToString();
		}

		if(PlayerPrefs.HasKey("Rpuntos")){
			RecorPuntosActual = PlayerPrefs.GetInt("Rpuntos");
			textRecorPuntos.text = RecorPuntosActual.ToString();
		}
		

	}
	
	// Update is called once per frame
	void Update () {


		// These day checks run every frame while dia holds a value, repeating each Find and
		// assignment; the settings stay after dia moves on until a later day overwrites them.
		if (dia == 2) {

			this.Zombie2.SetActive (true);
		}

		if (dia == 2) {
			
			this.Zombie2.SetActive (true);
		}

		if (dia == 3) {
			// MovimientoDisparo moves left by velocidad units per second, so shots made from
			// PrefabDisparo then travel 10 units a second.
			PrefabDisparo.GetComponent<MovimientoDisparo>().velocidad = 10;
			VelocidadFrecuenciaDisparo.GetComponent<player>().VelocidadDisparo = 0.3f;

			GameObject aparicionZombie1 = GameObject.Find ("AparicionZombie1");
			if(aparicionZombie1 != null)
			{
				// Equal bounds make every wait exactly 20 seconds; a wait already running finishes
				// first.
				aparicionZombie1.GetComponent<AparicionZombie1>().Trange1 = 20f;
				aparicionZombie1.GetComponent<AparicionZombie1>().Tranger2 = 20f;
			}
			GameObject aparicionZombie2 = GameObject.Find ("AparicionZombie2");
			if(aparicionZombie2 != null)
			{
				aparicionZombie2.GetComponent<AparicionZombie2>().Trange1 = 20f;
				aparicionZombie2.GetComponent<AparicionZombie2>().Tranger2 = 20f;
			}


			Zombie3.SetActive (true);

			this.HombreLobo.SetActive (true);


		}
		if (dia == 4) {
			Zombie1.SetActive (true);
			this.Zombie2.SetActive (true);
			
			Zombie3.SetActive (true);
			
			this.HombreLobo.SetActive (true);

			GameObject aparicionLobo = GameObject.Find ("AparicionLobo");
			if(aparicionLobo != null)
			{
				aparicionLobo.GetComponent<AparicionLobo>().Trange1 = 0f;
				aparicionLobo.GetComponent<AparicionLobo>().Tranger2 = 5f;
			}


		}
		
		if (dia == 5) {
			PrefabDisparo.GetComponent<MovimientoDisparo>().velocidad = 10;
			VelocidadFrecuenciaDisparo.GetComponent<player>().VelocidadDisparo = 0.3f;
			GameObject aparicionZombie1 = GameObject.Find ("AparicionZombie1");
			if(aparicionZombie1 != null)
			{
				// Day 5 replaces the 20-second waits of day 3 with waits of 2 to 8 seconds.
				aparicionZombie1.GetComponent<AparicionZombie1>().Trange1 = 2f;
				aparicionZombie1.GetComponent<AparicionZombie1>().Tranger2 = 8f;
			}
			GameObject aparicionZombie2 = GameObject.Find ("AparicionZombie2");
			if(aparicionZombie2 != null)
			{
				aparicionZombie2.GetComponent<AparicionZombie2>().Trange1 = 2f;
				aparicionZombie2.GetComponent<AparicionZombie2>().Tranger2 = 8f;
			}
			GameObject aparicionZombie3 = GameObject.Find ("AparicionZombie3");
			if(aparicionZombie3 != null)
			{
				aparicionZombie3.GetComponent<AparicionZombie3>().Trange1 = 2f;
				aparicionZombie3.GetComponent<AparicionZombie3>().Tranger2 = 8f;
			}
			GameObject aparicionLobo = GameObject.Find ("AparicionLobo");
			if(aparicionLobo != null)
			{
				aparicionLobo.GetComponent<AparicionLobo>().Trange1 = 2f;
				aparicionLobo.GetComponent<AparicionLobo>().Tranger2 = 8f;
			}

			Zombie3.SetActive (true);
			
			this.HombreLobo.SetActive (true);
			

		}
		if (dia == 6) {
			PrefabDisparo.GetComponent<MovimientoDisparo>().velocidad = 10;
			VelocidadFrecuenciaDisparo.GetComponent<player>().VelocidadDisparo = 0.3f;
			GameObject aparicionZombie1 = GameObject.Find ("AparicionZombie1");
			if(aparicionZombie1 != null)
			{
				// Day 6 shortens the zombie waits to 1 to 4 seconds; the wolf keeps 2 to 8.
				aparicionZombie1.GetComponent<AparicionZombie1>().Trange1 = 1f;
				aparicionZombie1.GetComponent<AparicionZombie1>().Tranger2 = 4f;
			}
			GameObject aparicionZombie2 = GameObject.Find ("AparicionZombie2");
			if(aparicionZombie2 != null)
			{
				aparicionZombie2.GetComponent<AparicionZombie2>().Trange1 = 1f;
				aparicionZombie2.GetComponent<AparicionZombie2>().Tranger2 = 4f;
			}
			GameObject aparicionZombie3 = GameObject.Find ("AparicionZombie3");
			if(aparicionZombie3 != null)
			{
				aparicionZombie3.GetComponent<AparicionZombie3>().Trange1 = 1f;
				aparicionZombie3.GetComponent<AparicionZombie3>().Tranger2 = 4f;
			}
			GameObject aparicionLobo = GameObject.Find ("AparicionLobo");
			if(aparicionLobo != null)
			{
				aparicionLobo.GetComponent<AparicionLobo>().Trange1 = 2f;
				aparicionLobo.GetComponent<AparicionLobo>().Tranger2 = 8f;
			}
			
			Zombie3.SetActive (true);

			this.HombreLobo.SetActive (true);
			
			
		}

		// This block runs about once a second, yet each pass takes only one frame's deltaTime from
		// duracion; at 60 frames per second about 60 passes empty it, so a day lasts about a
		// minute, changing with the frame rate.
		if(Time.time > 0f && Ttimer < Time.time){
		
			duracion -= Time.deltaTime;
			if(duracion < 0){
				VidaDia.SetActive(false);

				// All four searches use the same tag, and Destroy waits for the end of the frame, so
				// the three after the first find the same objects again.
				zombie1 = GameObject.FindGameObjectsWithTag("ZombieEstilo1");
				for (int i = 0; i < zombie1.Length; i++)
				{
					Destroy (zombie1[i]);
				}
				
				zombie2 = GameObject.FindGameObjectsWithTag("ZombieEstilo1");
				for (int i = 0; i < zombie2.Length; i++)
				{
					Destroy (zombie2[i]);
				}
				
				zombie3 = GameObject.FindGameObjectsWithTag("ZombieEstilo1");
				for (int i = 0; i < zombie3.Length; i++)
				{
					Destroy (zombie3[i]);
				}
				
				Hlobo = GameObject.FindGameObjectsWithTag("ZombieEstilo1");
				for (int i = 0; i < Hlobo.Length; i++)
				{
					Destroy (Hlobo[i]);
				}

				balas = GameObject.FindGameObjectsWithTag("disparo");
				for (int i = 0; i < balas.Length; i++)
				{//bucle que eliminar los disparos al principio de la fase
					Destroy (balas[i]);

				}

				
				// Time.time stops at timeScale 0, so the Ttimer set below stays ahead of it and
				// this block does not repeat until continuar resumes time.
				Time.timeScale = 0;
				DiaSuperado.text = "DIA "+dia.ToString()+" SUPERADO";
				Continuar.SetActive(true);
				
				
			}
			Ttimer = Time.time + 1;
			
			
		}
	
	}
	/// <summary>
	/// HombreLobo calls this with 125 per kill.
	/// </summary>
	public void Puntuacion(int aunPuntos){
		
		puntos += aunPuntos;
		Puntos.text=	puntos.ToString ();
		
	}
	/// <summary>
	/// Adds the change to the wall total; below zero it saves a day or point record that ties or
	/// beats the one read in Start, fills the final texts, pauses time and shows FinPartida.
	/// </summary>
	public void vidamuro(int vdaMuro){
		
		vidaMuro += vdaMuro;
	
		if(vidaMuro < 0){
			
			if(!PlayerPrefs.HasKey("Rdia")){
				
				PlayerPrefs.SetInt("Rdia", dia);

				textRecorDias.text = dia.ToString();

			}else if(RecorDiaActual <= dia){
				
				PlayerPrefs.SetInt("Rdia", dia);

				textRecorDias.text = dia.ToString ();

				
			}
			
			if(!PlayerPrefs.HasKey("Rpuntos")){
				
				PlayerPrefs.SetInt("Rpuntos", puntos);

				textRecorPuntos.text = puntos.ToString ();

				
			}else if (RecorPuntosActual <= puntos){
				
				PlayerPrefs.SetInt("Rpuntos",puntos);
				
				textRecorPuntos.text = puntos.ToString ();
				
				
			}

			txtDiasFinal.text = "Dias: " +dia.ToString();
			txtPuntosFinal.text = "Puntos: "+puntos.ToString();
			
			Time.timeScale = 0;
			FinPartida.SetActive(true);

		}
		
	}
	
	/// <summary>
	/// Ttimer still holds the paused time plus one, so the new day's first timer pass comes a
	/// second after play resumes.
	/// </summary>
	public void continuar (){
		
		Continuar.SetActive(false);
		dia ++;
		Dia.text = "Dia "+dia.ToString();
		VidaDia.SetActive(true);
		duracion = 1f;
		
		
		Time.timeScale =1;
	}



	public void SalirLevel1(){
		
		// timeScale is global and survives a scene load, so it is reset first or the loaded scene
		// would start paused.
		Time.timeScale = 1;
		Application.LoadLevel("Main");
		
	}


	public void JuegarNuevo(){
		
		Time.timeScale = 1;
		Application.LoadLevel("Level1");
		
	}
	

	
}
