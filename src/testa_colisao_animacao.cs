/*
 * Trigger handler on a part that tracks two kinds of contact. A collider tagged "isolado" sets
 * tocaIsolado. A collider tagged "ponteira" either marks a connection, when eh_borne is set, or
 * reverses an animation that is mid-play. In exercise 2, an isolado entry first only starts a
 * three-second timer that Update advances, and only entries after that time set the flag. Exit
 * events and OnDisable clear the flags.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class testa_colisao_animacao : MonoBehaviour
{
    public bool eh_borne;

    public bool ponteira_conectada;

    public bool tocaIsolado;

    public bool loadTimer;

    protected float isoTimer;

    public testa_colisao_animacao()
    {
        eh_borne = false;
        ponteira_conectada = false;
        tocaIsolado = false;
        loadTimer = false;
        isoTimer = 0f;
    }

    public virtual void OnDisable()
    {
        // Clears the connection so that it does not outlast the object being disabled.
        ponteira_conectada = false;
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "isolado")
        {
            tocaIsolado = false;
        }

        if (other.tag == "ponteira" && eh_borne)
        {
            ponteira_conectada = false;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (level_main.id_exercicio == 2)
        {
            // isoTimer is never set back to zero here, so once it passes 3, every later isolado
            // entry sets tocaIsolado at once. The entry that starts the timer sets nothing, and a
            // contact that simply continues sends no new enter event.
            if (other.tag == "isolado" && !(isoTimer >= 3.0f))
            {
                loadTimer = true;
            }
            else if (other.tag == "isolado")
            {
                tocaIsolado = true;
            }
        }
        else if (other.tag == "isolado")
        {
            tocaIsolado = true;
        }

        if (other.tag == "ponteira")
        {
            if (!eh_borne)
            {
                TestaAnimacao(transform);
            }
            else
            {
                ponteira_conectada = true;
            }
        }
    }

    public virtual void TestaAnimacao(Transform peca)
    {
        Transform obj_animado = simulacao.AchaAnimacao(peca);
        {
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(obj_animado.animation);
            while (enumerator.MoveNext())
            {
                object current = enumerator.Current;
                if (!(current is AnimationState))
                {
                    current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(AnimationState));
                }

                AnimationState anim = (AnimationState)current;
                // Only a state strictly between start and end is flipped: speed 1 becomes -1, and
                // any other speed becomes 1. The loop then breaks, so only the first such state
                // reverses. For example, a state at time 0.4 of length 1.0 with speed 1 runs back
                // toward 0.
                if (anim.time > 0 && anim.time < anim.length)
                {
                    if (anim.speed == 1)
                    {
                        anim.speed = -1;
                        UnityRuntimeServices.Update(enumerator, anim);
                        break;
                    }
                    else
                    {
                        anim.speed = 1;
                        UnityRuntimeServices.Update(enumerator, anim);
                        break;
                    }
                }
            }
        }
    }

    public virtual void Update()
    {
        if (loadTimer && !(isoTimer >= 3.0f))
        {
            isoTimer += Time.deltaTime;
            // At about 0.0167 s per frame, this takes roughly 180 frames. A total of exactly 3.0
            // leaves loadTimer true, but the guard above still stops the counting.
            if (!(isoTimer <= 3.0f))
            {
                loadTimer = false;
            }
        }
    }
}
