/*
 * Tracks the wall's health. Each DanoMuro call shrinks a bar by a fixed step and lowers a separate
 * integer count. When that count drops below zero, the wall's children are destroyed, the bar
 * stops updating and the count is reported to ControlPuntosYDia.
 */
using UnityEngine;
using UnityEngine.UI;

public class Muro : MonoBehaviour
{
    public float cur;
    public float max = 100;
    int VidaMuro = 100;
    public GameObject ZombieAtaque1;
    public GameObject HealtBar;

    bool FindeVidaMuro;

    // Use this for initialization
    void Start()
    {
        cur = max;

    }

    // Update is called once per frame
    void Update()
    {
      
    }
    void DecreaseHelat()
    {

        // The bar falls by 5 whatever ataqueZ is, so with max 100 it reaches 0 after 20 hits and
        // is clamped there.
        cur -= 5;
        if (cur < 0) cur = 0;
        float calculateHelath = cur / max;
        SetEltBar(calculateHelath);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "ZombieEstilo1")
        {
         
           
        }
    }

    public void DanoMuro(int ataqueZ)

    {
        DecreaseHelat();

        VidaMuro = VidaMuro - ataqueZ;
        // With hits of 5, the count reaches 0 after 20 hits, which does not pass this test; the
        // 21st hit gives -5.
        if (VidaMuro < 0)
        {
            foreach (Transform t in transform)
            {
                Destroy(t.gameObject);

            }
            FindeVidaMuro = true;
            GameObject Control = GameObject.Find("ControlPuntosYDia");
            if (Control != null)
            {
                Control.GetComponent<ControlPuntosYDia>().vidamuro(VidaMuro);

            }
        }
    }

    public void SetEltBar(float MyBarra)
    {
        if (FindeVidaMuro == false)
        {
            HealtBar.transform.localScale = new Vector3(MyBarra, HealtBar.transform.localScale.y, HealtBar.transform.localScale.z);

        }
    }

}
