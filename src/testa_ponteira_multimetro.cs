/*
 * Handles the multimeter probe tip. Entering a collider whose name starts with "borne_" stores, at
 * slot id_ponteira of the multimeter's arrays, the part found from the terminal's parent, the
 * terminal number and the parent object, then reprints the LCD. Leaving resets that slot to -1 and
 * null and reprints. While trocouCkt is set and the tip is on a terminal, Update moves the tip to
 * gui.pos_original and calls RetiraPonteira on the main camera's level_main.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class testa_ponteira_multimetro : MonoBehaviour
{
    /// <summary>
    /// Slot index shared by the multimeter's per-probe arrays; two tips with the same value would
    /// overwrite each other's data.
    /// </summary>
    public int id_ponteira;

    private Transform posicao;

    public testa_ponteira_multimetro()
    {
        id_ponteira = 0;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.name.IndexOf("borne_") == 0)
        {
            simulacao.multimetro.peca_ponteira[id_ponteira] = simulacao.AchaPeca(simulacao.AchaPai(other.transform));
            // Substring(6) skips the six characters of "borne_", so "borne_12" gives 12. int.Parse
            // throws on a non-numeric rest such as "borne_a".
            simulacao.multimetro.id_bornes[id_ponteira] = int.Parse(other.transform.name.Substring(6));
            simulacao.multimetro.obj_ponteira[id_ponteira] = other.transform.parent.gameObject;
            posicao = other.transform;
            simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.name.IndexOf("borne_") == 0)
        {
            simulacao.multimetro.ponteira[id_ponteira] = -1;
            simulacao.multimetro.id_bornes[id_ponteira] = -1;
            simulacao.multimetro.peca_ponteira[id_ponteira] = null;
            simulacao.multimetro.obj_ponteira[id_ponteira] = null;
            posicao = null;
            simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
        }
    }

    public virtual void Update()
    {
        // (bool)posicao is Unity's object test, which is false when the terminal is null or
        // destroyed.
        if (simulacao.trocouCkt && (bool)posicao)
        {
            transform.position = gui.pos_original;
            UnityRuntimeServices.Invoke(barra_superior.vet_cameras[(int)enum_cameras.MAIN].GetComponent("level_main"), "RetiraPonteira", new object[] { transform, posicao }, typeof(MonoBehaviour));
        }
    }
}
