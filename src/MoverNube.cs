using UnityEngine;

public class MoverNube : MonoBehaviour {

	private Vector3 originPosition;
	
	// Use this for initialization
	void Start () {
		originPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Drifts 0.5 units per second to the right.
		transform.position = new Vector3(transform.position.x + 0.5f * Time.deltaTime, transform.position.y, -1);

		// Past x = 14 the cloud goes back to its start position, so it loops forever.
		if (transform.position.x > 14) {
			transform.position = originPosition;
		}

	}
}
