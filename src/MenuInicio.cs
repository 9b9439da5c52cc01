using UnityEngine;
using UnityEngine.UI;

public class MenuInicio : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void inicio ()
	{
		
		// Starts at day 1, because ControlPuntosYDia is set up again.
		Application.LoadLevel ("Level1");
		
		
	}
	
	
	public void salir ()
	{
		// This has no effect in the editor.
		Application.Quit();
	}
}
