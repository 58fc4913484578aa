/*
 * Destroys its game object on the first frame after duracao seconds have passed since Start.
 */
using UnityEngine;

[System.Serializable]
public class fumacaScript : MonoBehaviour
{
    private float tempo;
    public float duracao;
    
    public virtual void Start()
    {
        tempo = Time.time;
    }
    
    public virtual void Update()
    {
        if (tempo + duracao < Time.time)
            Destroy(gameObject);
    }
}
