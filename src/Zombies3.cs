/*
 * Moves an enemy to the right each frame until a trigger tagged "Muro" sets the Animator's
 * "Ataque" parameter and switches it to attacking. While attacking, it hits the object named "muro
 * de tumbas" for 5 at most once per second. Triggers tagged "disparo" reduce cur, update
 * HealtBar2, and pause the walk for half a second. When cur falls to dano or below, it plays a
 * clip at the camera, spawns MuertoEstilo3 and puntos175 copies that Muerto destroys after two
 * seconds, adds 125 to ControlPuntosYDia, and destroys itself. Start sets cur and the Animator, so
 * it must run before any hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zombies3 : MonoBehaviour
{
    [SerializeField] public float max = 100f;
    public float cur;

    [SerializeField] public int dano = 3;
    [SerializeField] public GameObject HealtBar2;

    public GameObject MuertoEstilo3;
    public GameObject puntos175;
    public AudioClip ItemSoundClip;
    Vector3 originPosition;
    Quaternion originRotation;
    public float velocidad;
    Animator animator;
    private bool muerte;
    private bool atacando;
    private float Ttimer;

    // Start is called before the first frame update
    void Start()
    {
        cur = max;
        animator = GetComponent<Animator>();
        animator.SetInteger("Ataque", 0);
    }

    void Update()
    {
        if (!atacando && !muerte)
        {
            float moveToRight = transform.position.x + velocidad * Time.deltaTime;
            transform.position = new Vector3(moveToRight, transform.position.y, -1);
        }

        // Ttimer holds the earliest time of the next blow, and it is pushed one second ahead only
        // when the wall was found.
        if (atacando && Time.time > 0 && Ttimer < Time.time)
        {
            GameObject muro = GameObject.Find("muro de tumbas");
            if (muro != null)
            {
                muro.GetComponent<Muro>().DanoMuro(5);
                Ttimer = Time.time + 1;
            }
        }

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "disparo")
        {
            // Movement stays stopped while this is set, and tocado resets it half a second later.
            muerte = true;
            StartCoroutine(tocado());
            DecreaseHelat();
            Destroy(col.gameObject);

            // With defaults, 100 / 3 is subtracted per hit, so cur goes 66.7, 33.3, about 0, and
            // dies on the third hit.
            if (cur <= dano)
            {
                Destroy(gameObject);// destruimos
                AudioSource.PlayClipAtPoint(
                    ItemSoundClip,
                    Camera.main.transform.position);
                // Reassigning the field to the new instance lets Muerto's timed Destroy remove the
                // spawned copy.
                MuertoEstilo3 = Instantiate(MuertoEstilo3, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), Quaternion.identity);
                puntos175 = Instantiate(puntos175, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), Quaternion.identity);
                muerte = true;
                atacando = false;
                GameObject Control = GameObject.Find("ControlPuntosYDia");
                if (Control != null)
                {
                    Control.GetComponent<ControlPuntosYDia>().Puntuacion(125);
                }
                StartCoroutine(Muerto());
                // Hides the first child object in the final frame before destruction.
                transform.GetChild(0).gameObject.active = false;
            }
        }
        if (col.gameObject.tag == "Muro")
        {
            animator.SetInteger("Ataque", 1);
            atacando = true;
            float moveToRight = transform.position.x + 0.3f;
            transform.position = new Vector3(moveToRight, transform.position.y, -1);

        }
    }
    void DecreaseHelat()
    {
        cur -= 100f / dano;
        // Health as a 0 to 1 fraction of max, for example 33.3 / 100 = 0.333, applied as the bar's
        // x scale.
        float Barravida =cur / max;
        SetEltBar(Barravida);


    }
    public void SetEltBar(float MyBarra)
    {
        HealtBar2.transform.localScale = new Vector3(MyBarra, HealtBar2.transform.localScale.y, HealtBar2.transform.localScale.z);
    }

    IEnumerator Muerto(){
        // This object is destroyed at the end of the frame, which stops this coroutine, so the
        // copies made on death get timed destroys instead of a wait here.
        Destroy(MuertoEstilo3, 2.0f);
        Destroy(puntos175, 2.0f);
        yield break;
    }
    IEnumerator tocado()
    {
        yield return new WaitForSeconds(0.5f);
        muerte = false;
    }
}
