/*
 * Spawns enemies at random intervals from this object's position. It also shows a title object
 * once, after two seconds. Both run as coroutines started together in Start.
 */
using System.Collections;
using UnityEngine;

public class AparicionZombie2 : MonoBehaviour
{
    public GameObject[] obj;
    public GameObject ObjTitulo;

    public float spawnTime = 3f;
    public float Trange1 = 2f;
    public float Tranger2 = 5f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(AutoSpam());
        StartCoroutine(Apariciontitulo());

    }

    IEnumerator AutoSpam()
    {
        while (true)
        {
            // Each wait is redrawn between Trange1 and Tranger2, 2 to 5 seconds by default, and
            // overwrites spawnTime.
            spawnTime = Random.Range(Trange1, Tranger2);
            yield return new WaitForSeconds(spawnTime);
            Instantiate(obj[Random.Range(0, obj.Length)], new Vector3(transform.position.x, transform.position.y + Random.Range(1, -3), -1), Quaternion.identity);
        }
    }

    IEnumerator Apariciontitulo()
    {

        yield return new WaitForSeconds(2f);
        Instantiate(ObjTitulo);
    }
}
