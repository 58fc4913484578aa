using System;

//Obs: um conector é uma unica peça com varios bornes.

[Serializable]
public class peca_conector : peca_base
{
    //no (node). Esta dentro de vet_nos no peça. Ele é o valor de um unico borne.
    public int no;

    /// <summary>
    /// A connector is a single part with four terminals. no starts at -1, which is unconnected.
    /// </summary>
    public peca_conector (string nome):
        base(pecas_categorias.CONECTOR, nome, 4)
    {
        no = -1;
    }

    public peca_conector (peca_conector peca):
        base(peca)
    {
        no = peca.no;
    }

    //----------------------------------------------------
    //Este metodo obtem a resistência do conector (que é Infinito).
    public override float setaResistencia(bool multimetro)
    {
        // A connector reports infinite resistance.
        return R_INFINITO;
    }
}
