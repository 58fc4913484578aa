using UnityEngine;

[System.Serializable]
public class TesteAnimation : MonoBehaviour
{
    public float speed;

    /// <summary>
    /// Applies the one speed value to every animation state on this object; states added after this
    /// call keep their own speed.
    /// </summary>
    public virtual void ControlaAnimacao()
    {
        foreach (AnimationState a in animation)
        {
            a.speed = speed;
        }
    }

    public virtual void Start()
    {
        ControlaAnimacao();
    }

    public virtual void Update()
    {

    }
}
