/*
 * Counts lifeTime down each frame and destroys the object once below zero.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{

    public float lifeTime = 3f;

    public void Start()
    {
    }



    void Update()
    {
        if ((lifeTime -= Time.deltaTime) < 0)
            Destroy(gameObject);
    }


}
