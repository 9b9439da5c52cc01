/*
 * Moves an enemy to the right each frame until a trigger tagged "Muro" stops it. It then damages
 * the object named "muro de tumbas" by 5 once per second. Each trigger tagged "disparo" costs it
 * health, pauses its walk for half a second through tocado, and shrinks the health bar. When
 * health drops to dano or below, it plays a sound, spawns a corpse and a score effect that Muerto
 * removes after two seconds, reports 125 points, and destroys itself. Start fills cur and caches
 * the Animator, so it must run before any hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Zombies : MonoBehaviour
{
    [SerializeField] public float max = 100f;
    public float cur;

    [SerializeField] public int dano = 3;
    [SerializeField] public GameObject HealtBar;

    public GameObject MuertoEstilo1;
    public GameObject puntos125;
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
        animator.SetInteger("ataque", 0);
    }
    void Update()
    {

        if (!atacando && !muerte){

            float moveToRight = transform.position.x +velocidad * Time.deltaTime;
            transform.position = new Vector3(moveToRight, transform.position.y, -1);
        }

        // Ttimer starts at 0, so the first blow lands on the first frame after contact, and each
        // later blow waits a full second.
        if (atacando && Time.time > 0 && Ttimer < Time.time)
        {
            GameObject muro=GameObject.Find("muro de tumbas");
            if (muro!= null){
                muro.GetComponent<Muro>().DanoMuro(5);
                Ttimer = Time.time + 1;
            }
        }

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "disparo")
        {
            // Halts movement in Update until tocado clears it after 0.5 seconds, so every hit
            // makes the enemy stall briefly.
            muerte = true;
            StartCoroutine(tocado());
            DecreaseHelat();
            Destroy(col.gameObject);

            // With max 100 and dano 3, each hit removes about 33.3, leaving 66.7, then 33.3, then
            // about 0, so the third hit passes this check.
            if (cur <= dano)
            {
                Destroy(gameObject);
                AudioSource.PlayClipAtPoint(
                    ItemSoundClip,
                    Camera.main.transform.position);
                // The field is overwritten with the spawned copy, so Muerto later destroys that
                // copy and not the prefab.
                MuertoEstilo1 = Instantiate(MuertoEstilo1, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), Quaternion.identity);
                puntos125 = Instantiate(puntos125, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), Quaternion.identity);
                muerte = true;
                atacando = false;
                GameObject Control = GameObject.Find("ControlPuntosYDia");
                if (Control != null)
                {
                    Control.GetComponent<ControlPuntosYDia>().Puntuacion(125);
                }
                StartCoroutine(Muerto());
                transform.GetChild(0).gameObject.active = false;
            }

        }
        if (col.gameObject.tag == "Muro")
        {
            animator.SetInteger("ataque", 1);
            atacando = true;
            float moveToRight = transform.position.x + 0.3f;
            transform.position = new Vector3(moveToRight, transform.position.y, -1);

        }
    }
    void DecreaseHelat()
    {
        cur -= 100f / dano;
        // The fraction of health left, for example 66.7 / 100 = 0.667, becomes the bar's x scale.
        float Barravida = cur / max;
        SetEltBar(Barravida);


    }
    public void SetEltBar(float MyBarra)
    {
        HealtBar.transform.localScale = new Vector3(MyBarra, HealtBar.transform.localScale.y, HealtBar.transform.localScale.z);
    }

    IEnumerator Muerto()
    {
        // This object is destroyed at the end of the frame, which stops this coroutine, so the
        // copies made on death get timed destroys instead of a wait here.
        Destroy(MuertoEstilo1, 2.0f);
        Destroy(puntos125, 2.0f);
        yield break;
    }
    IEnumerator tocado()
    {
        yield return new WaitForSeconds(0.5f);
        muerte = false;
    }

}
