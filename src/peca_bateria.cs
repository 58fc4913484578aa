/*
 * Models a battery as a voltage source with two node ends, paired through outra_bateria as a
 * parent (eh_pai) or a child. Each frame, Update reads the node numbers from the two borne
 * components and copies them to the matching simulation part, found by id. It also records that
 * part's connection state and saved nodes, then asks the simulation to revalidate. When the
 * circuit is built, addCircuito adds a "V" nodo with tensao only if an end is flagged connected.
 * Start must run before Update, since Update casts and writes peca_simulacao.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class peca_bateria : peca_base
{
    public int tensao;
    public UnityEngine.GameObject outra_bateria;
    public bool eh_pai;
    public bool pai_desconectado;
    public bool filho_desconectado;
    /// <summary>
    /// Last node seen on each end other than -1; Update stores it on the simulation copy, so the
    /// value survives a later disconnection.
    /// </summary>
    public int[] vet_nos_ant;
    /// <summary>
    /// Set when Update sees a node change; it is consumed on the next frame with power on, whether
    /// or not the change is pushed.
    /// </summary>
    private bool trocou_bornes;

    public peca_bateria(string nome, object tensao):
        base(pecas_categorias.BATERIA, nome, 2)
    {
        this.tensao = RuntimeServices.UnboxInt32(tensao);

        vet_nos_ant = new int[vet_nos.Length];

        for (int i = 0;i < vet_nos_ant.Length;i++)
            vet_nos_ant[i] = vet_nos[i];

        pai_desconectado = true;
        filho_desconectado = true;
    }

    public peca_bateria(peca_bateria peca):
        base(peca)
    {
        tensao = peca.tensao;

        // Seeded from the source's current vet_nos rather than its vet_nos_ant; the disconnection
        // flags are not copied and start false.
        vet_nos_ant = new int[peca.vet_nos.Length];
        for (int i = 0;i < vet_nos_ant.Length;i++)
            vet_nos_ant[i] = peca.vet_nos[i];
    }

    //NAO USADO
    public override float setaResistencia(bool multimetro)
    {
        return 0f;
    }

    public override bool addCircuito(int id)
    {
        // A battery with neither end connected stays out of the circuit, and both its nodes are
        // reset to -1.
        if (vet_bornes_conectados[0] == true || vet_bornes_conectados[1] == true)
        {
            simulacao.oCircuito.add(new nodo("V", id, vet_nos[0], vet_nos[1], tensao));
            return true;
        }
        else
        {
            vet_nos[0] = -1;
            vet_nos[1] = -1;

            return false;
        }
    }

    public override void Start()
    {
        peca_simulacao = simulacao.AchaPeca(id);

        // Only the child clears filho_desconectado on its simulation copy at start.
        if (!eh_pai)
            ((peca_bateria)peca_simulacao).filho_desconectado = false;

        trocou_bornes = false;
    }

    public override void Update()
    {
        if (simulacao.validouCkt)
            peca_simulacao = simulacao.AchaPeca(id);

        // Turning power off, or a circuit change, detaches both ends: nodes become -1 and the
        // simulation copy is marked disconnected. validaCkt is skipped when trocouCkt is set.
        if ((barra_superior.liga == false && barra_superior.pressionou_liga_desliga) || (simulacao.trocouCkt))
        {
            vet_nos[0] = -1;
            vet_nos[1] = -1;

            UnityRuntimeServices.Invoke(bornes_obj[0].GetComponent("borne"), "setaPecaFio", new object[] { peca_simulacao }, typeof(UnityEngine.MonoBehaviour));
            UnityRuntimeServices.Invoke(bornes_obj[1].GetComponent("borne"), "setaPecaFio", new object[] { peca_simulacao }, typeof(UnityEngine.MonoBehaviour));

            peca_simulacao.vet_nos[0] = vet_nos[0];
            peca_simulacao.vet_nos[1] = vet_nos[1];
            peca_simulacao.vet_bornes_conectados[0] = false;
            peca_simulacao.vet_bornes_conectados[1] = false;
            peca_simulacao.desconectado = true;

            barra_superior.pressionou_liga_desliga = false;
            if (!simulacao.trocouCkt)
                simulacao.validaCkt(false);
        }

        // A difference on either end is enough to reread both ends.
        if (!RuntimeServices.EqualityOperator(vet_nos[0], UnityRuntimeServices.GetProperty(bornes_obj[0].GetComponent("borne"), "no"))
            || !RuntimeServices.EqualityOperator(vet_nos[1], UnityRuntimeServices.GetProperty(bornes_obj[1].GetComponent("borne"), "no")))
        {
            vet_nos[0] = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(bornes_obj[0].GetComponent("borne"), "no"));
            vet_nos[1] = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(bornes_obj[1].GetComponent("borne"), "no"));

            //Pai
            if (eh_pai && vet_nos[0] == -1)
            {
                ((peca_bateria)peca_simulacao).pai_desconectado = true;
                simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
            }
            else if (eh_pai)
            {
                ((peca_bateria)peca_simulacao).pai_desconectado = false;

                // Only nodes other than -1 are saved, so nodes {5, -1} update the first stored
                // node and leave the second unchanged.
                for (int i = 0;i < ((peca_bateria)peca_simulacao).vet_nos_ant.Length; i++)
                {
                    if (vet_nos[i] != -1)
                        ((peca_bateria)peca_simulacao).vet_nos_ant[i] = vet_nos[i];
                }

                simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
            }

            //Filho
            if (!eh_pai)
            {
                // The child counts as disconnected if either end is -1, whereas the parent checks
                // only its first end.
                if (vet_nos[0] == -1 ||
                    vet_nos[1] == -1)
                    ((peca_bateria)peca_simulacao).filho_desconectado = true;
                else if (!eh_pai)
                {
                    ((peca_bateria)peca_simulacao).filho_desconectado = false;

                    for (int i = 0; i < ((peca_bateria)peca_simulacao).vet_nos_ant.Length; i++)
                    {
                        if (vet_nos[i] != -1)
                            ((peca_bateria)peca_simulacao).vet_nos_ant[i] = vet_nos[i];
                    }
                }
            }

            trocou_bornes = true;
        }

        if (barra_superior.liga && trocou_bornes)
        {
            // Pushes when the parent sees both of outra_bateria's nodes set, when this battery's
            // own first node is -1, or when the child sees outra_bateria's first node set.
            if (
                    (eh_pai && (outra_bateria.GetComponent<peca_bateria>().vet_nos[0] != -1 &&
                                outra_bateria.GetComponent<peca_bateria>().vet_nos[1] != -1)) 
                    ||
                    (vet_nos[0] == -1 || (!eh_pai && outra_bateria.GetComponent<peca_bateria>().vet_nos[0] != -1))
                
                )
                
            {
                barra_superior.pressionou_liga_desliga = false;

                UnityRuntimeServices.Invoke(bornes_obj[0].GetComponent("borne"), "setaPecaFio", new object[] { peca_simulacao }, typeof(UnityEngine.MonoBehaviour));
                UnityRuntimeServices.Invoke(bornes_obj[1].GetComponent("borne"), "setaPecaFio", new object[] { peca_simulacao }, typeof(UnityEngine.MonoBehaviour));

                peca_simulacao.vet_nos[0] = vet_nos[0];
                peca_simulacao.vet_nos[1] = vet_nos[1];
                peca_simulacao.vet_bornes_conectados[0] = true;
                peca_simulacao.vet_bornes_conectados[1] = true;
                peca_simulacao.desconectado = false;

                // Both -1 and -2 mark an end that is not attached, and each such end is flagged
                // unconnected.
                if (peca_simulacao.vet_nos[0] == -1
                     || peca_simulacao.vet_nos[0] == -2)
                    peca_simulacao.vet_bornes_conectados[0] = false;
                if (peca_simulacao.vet_nos[1] == -1
                     || peca_simulacao.vet_nos[1] == -2)
                    peca_simulacao.vet_bornes_conectados[1] = false;

                // The part counts as disconnected only when both ends share the same marker, so
                // {-1, -2} leaves desconectado false.
                if ((peca_simulacao.vet_nos[0] == -1
                     && peca_simulacao.vet_nos[1] == -1)
                     || 
                    (peca_simulacao.vet_nos[0] == -2
                     && peca_simulacao.vet_nos[1] == -2))
                    peca_simulacao.desconectado = true;

                if (!simulacao.trocouCkt)
                    simulacao.validaCkt(false);
            }

            // Reset even when the push above was skipped, so a change that waited for power-on is
            // applied at most once.
            trocou_bornes = false;
        }

        // The power light is red while power is on and both simulation flags show a connected
        // battery, or during teste_corrente; otherwise it is white.
        if ((barra_superior.liga && peca_simulacao.desconectado == false
            && ((peca_bateria)peca_simulacao).filho_desconectado == false) 
            || peca_multimetro.teste_corrente)
            barra_superior.luz_liga_desliga.light.color = UnityEngine.Color.red;
        else
            barra_superior.luz_liga_desliga.light.color = UnityEngine.Color.white;
    }
}
