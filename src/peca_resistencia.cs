/*
 * Models a two-terminal resistor whose resistance comes from a power rating taken from one of two
 * static tables and a supply voltage of 127 or 220. addCircuito places it in the circuit being
 * built, and setaResistencia reports infinite resistance once it is burnt. Each frame Update
 * copies the node numbers from the terminal objects into the simulation counterpart and asks for
 * the circuit to be validated again when they change. After a validation, setaCor reads the solved
 * currents, tints the model, and burns the part when the supply voltage exceeds its rating.
 */
using System;
using UnityScript.Lang;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class peca_resistencia : peca_base
{
    /// <summary>
    /// Derived once in the constructor as voltage squared over power rating, then reported by
    /// setaResistencia while the part is intact.
    /// </summary>
    public float val_resistencia;
    /// <summary>
    /// Power ratings indexed by tipo (row) and val (column); the third row holds four entries, the
    /// others three.
    /// </summary>
    [NonSerialized]
    public static float[][] vet_val = new float[3][]
    {
        new float[3] { 20f, 40f, 60f },
        new float[3] { 80f, 100f, 120f },
        new float[4] { 140f, 160f, 180f, 200f }
    };
    /// <summary>
    /// Alternative rating table used when almoxarifado is set; every row has two entries.
    /// </summary>
    [NonSerialized]
    public static float[][] vet_almoxarifado = new float[3][]
    {
        new float[2] { 25f, 50f },
        new float[2] { 75f, 100f },
        new float[2] { 150f, 200f }
    };
    public Transform resistencia_box;
    public int tipo;
    public int val;
    public int tensao;
    public int pos_resistencia;
    public bool almoxarifado;
    /// <summary>
    /// Shared by all instances and incremented each time SetarQueimado runs.
    /// </summary>
    [NonSerialized]
    public static int qtd_queimou;

    public peca_resistencia(string nome, int pos_tipo, int pos_val, int tensao, bool almoxarifado)
        : base(pecas_categorias.RESISTENCIA, nome, 2)
    {
        tipo = pos_tipo;
        val = pos_val;
        this.almoxarifado = almoxarifado;
        // Any requested voltage is snapped to 127 or 220; 16129 is 127 squared and 48400 is 220
        // squared, giving R = V²/P. Example: tensao 100, tipo 0, val 0 from vet_val becomes 127 V
        // and 16129 / 20 = 806.45.
        if (tensao <= 127)
        {
            this.tensao = 127;
            if (almoxarifado)
                val_resistencia = 16129f / vet_almoxarifado[pos_tipo][pos_val];
            else
                val_resistencia = 16129f / vet_val[pos_tipo][pos_val];
        }
        else
        {
            this.tensao = 220;
            if (almoxarifado)
                val_resistencia = 48400f / vet_almoxarifado[pos_tipo][pos_val];
            else
                val_resistencia = 48400f / vet_val[pos_tipo][pos_val];
        }
        // The same tipo index also selects the model and, below, the icon, with tipo 0 getting
        // ICO_RES_3 and tipo 2 ICO_RES_1.
        this.obj_3d = level_main.vet_3d[pos_tipo];
        if (pos_tipo == 0)
        {
            ico = img_enum.ICO_RES_3;
        }
        else if (pos_tipo == 1)
        {
            ico = img_enum.ICO_RES_2;
        }
        else if (pos_tipo == 2)
        {
            ico = img_enum.ICO_RES_1;
        }
    }

    /// <summary>
    /// Copies the resistor fields on top of the base copy, so the twin keeps the same rating,
    /// voltage and resistance.
    /// </summary>
    public peca_resistencia(peca_resistencia peca)
        : base(peca)
    {
        tipo = peca.tipo;
        val = peca.val;
        tensao = peca.tensao;
        almoxarifado = peca.almoxarifado;
        val_resistencia = peca.val_resistencia;
        obj_3d = peca.obj_3d;
    }

    /// <summary>
    /// Produces the category, the rating from whichever table applies, then " W ", the voltage and
    /// " V".
    /// </summary>
    public override string to_str()
    {
        if (almoxarifado)
        {
            return string.Concat(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.categoria, " "), peca_resistencia.vet_almoxarifado[this.tipo][this.val]), " W "), this.tensao), " V"));
        }
        return string.Concat(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.categoria, " "), peca_resistencia.vet_val[this.tipo][this.val]), " W "), this.tensao), " V"));
    }

    /// <summary>
    /// The multimetro flag does not change the result; the value is also stored in
    /// resistencia_base.
    /// </summary>
    public override float setaResistencia(bool multimetro)
    {
        if (!this.queimado)
        {
            this.resistencia_base = this.val_resistencia;
        }
        else
        {
            this.resistencia_base = R_INFINITO;
        }
        return this.resistencia_base;
    }

    public override bool addCircuito(int id)
    {
        // Added when at least one terminal is connected; otherwise both nodes are reset to -1 so
        // the part is left out of the circuit.
        if (this.vet_bornes_conectados[0] == true || this.vet_bornes_conectados[1] == true)
        {
            simulacao.oCircuito.add(new nodo("R", id, this.vet_nos[0], this.vet_nos[1], this.setaResistencia(false)));
            return true;
        }
        else
        {
            this.vet_nos[0] = -1;
            this.vet_nos[1] = -1;
            return false;
        }
    }

    /// <summary>
    /// Collects the solved current for every branch whose node pair matches the simulation
    /// counterpart's terminals, in either orientation, and colours the model from it.
    /// </summary>
    public virtual void setaCor()
    {
        UnityScript.Lang.Array rCorrentes = simulacao.oCircuito.correntes.rCorrentes;
        UnityScript.Lang.Array resultado = new UnityScript.Lang.Array();
        for (int i = 0; i < rCorrentes.length; i++)
        {
            object no1 = UnityScript.Lang.UnityRuntimeServices.GetProperty(rCorrentes[i], "no1");
            object no2 = UnityScript.Lang.UnityRuntimeServices.GetProperty(rCorrentes[i], "no2");
            bool mesmoSentido = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(no1, this.peca_simulacao.vet_nos[0]) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(no2, this.peca_simulacao.vet_nos[1]);
            bool sentidoInverso = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(no2, this.peca_simulacao.vet_nos[0]) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(no1, this.peca_simulacao.vet_nos[1]);
            if (mesmoSentido || sentidoInverso)
            {
                resultado.Push(UnityScript.Lang.UnityRuntimeServices.GetProperty(rCorrentes[i], "valor"));
            }
        }
        // With no matching branch the current counts as 0; with several, the second match
        // overwrites the first and is the one tested.
        if (resultado.length == 0)
        {
            resultado.Push(0);
        }
        else if (resultado.length > 1)
        {
            resultado[0] = resultado[1];
        }
        // Above 0.009 with the battery connected, a supply higher than the part's voltage burns
        // it, a 220 V part on a lower supply gets the first colour, and any other case, including
        // equal voltages, gets the second. Below the threshold the model turns white.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", resultado[0], 0.009f)) && !simulacao.bateria.desconectado)
        {
            object tensaoPeca = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.peca_simulacao, "tensao");
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", simulacao.bateria.tensao, tensaoPeca)))
            {
                this.SetarQueimado();
            }
            else if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", simulacao.bateria.tensao, tensaoPeca)) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tensaoPeca, 220))
            {
                this.resistencia_box.GetComponent<Renderer>().material.color = Res.vet_cores[(int)cor_enum.COR_RESISTENCIA_1];
            }
            else
            {
                this.resistencia_box.GetComponent<Renderer>().material.color = Res.vet_cores[(int)cor_enum.COR_RESISTENCIA_2];
            }
        }
        else
        {
            this.resistencia_box.GetComponent<Renderer>().material.color = Color.white;
        }
    }

    /// <summary>
    /// Spawns smoke under pos_inst_fumaca and marks both this part and its counterpart burnt. It
    /// then fully disconnects the counterpart, with nodes -1 and flags false, so later
    /// setaResistencia calls return R_INFINITO.
    /// </summary>
    public virtual void SetarQueimado()
    {
        UnityEngine.GameObject obj_fumaca = UnityEngine.Object.Instantiate(peca_simulacao.fumaca, pos_inst_fumaca.position, pos_inst_fumaca.rotation) as UnityEngine.GameObject;
        obj_fumaca.transform.parent = pos_inst_fumaca.transform;
        peca_simulacao.setaQueimado(true);
        this.setaQueimado(true);
        qtd_queimou++;
        Cmsg.AddCheck(img_enum.SETA_ALERTA, "Resistência Queimou!");
        Cmsg.AddCheck(img_enum.SETA_DICA, "Instalar uma resisência de 127V em uma rede de 220V danifica a resistência.");
        peca_simulacao.vet_bornes_conectados[0] = false;
        peca_simulacao.vet_bornes_conectados[1] = false;
        peca_simulacao.desconectado = true;
        peca_simulacao.vet_nos[0] = -1;
        peca_simulacao.vet_nos[1] = -1;
    }

    public override void Start()
    {
        // Links the counterpart by id when the component starts.
        this.peca_simulacao = simulacao.AchaPeca(this.id);
    }

    public override void Update()
    {
        // The counterpart is looked up again after every validation, and burnt parts keep their
        // last colour.
        if (simulacao.validouCkt)
        {
            this.peca_simulacao = simulacao.AchaPeca(this.id);
            if (!object.ReferenceEquals(this.peca_simulacao, null) && !this.peca_simulacao.verificaQueimado())
            {
                this.setaCor();
            }
        }
        // Resynchronises when either terminal object reports a node different from the one cached,
        // or when the circuit has been swapped.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.vet_nos[0], UnityScript.Lang.UnityRuntimeServices.GetProperty(this.bornes_obj[0].GetComponent("borne"), "no")) || !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.vet_nos[1], UnityScript.Lang.UnityRuntimeServices.GetProperty(this.bornes_obj[1].GetComponent("borne"), "no")) || simulacao.trocouCkt)
        {
            this.vet_nos[0] = (int)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.bornes_obj[0].GetComponent("borne"), "no"));
            this.vet_nos[1] = (int)(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.bornes_obj[1].GetComponent("borne"), "no"));
            this.peca_simulacao = simulacao.AchaPeca(this.id);
            if (!object.ReferenceEquals(this.peca_simulacao, null) && !this.peca_simulacao.verificaQueimado())
            {
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.bornes_obj[0].GetComponent("borne"), "setaPecaFio", new object[1] { this.peca_simulacao }, typeof(MonoBehaviour));
                UnityScript.Lang.UnityRuntimeServices.Invoke(this.bornes_obj[1].GetComponent("borne"), "setaPecaFio", new object[1] { this.peca_simulacao }, typeof(MonoBehaviour));
                this.peca_simulacao.vet_nos[0] = this.vet_nos[0];
                this.peca_simulacao.vet_nos[1] = this.vet_nos[1];
                this.peca_simulacao.vet_bornes_conectados[0] = true;
                this.peca_simulacao.vet_bornes_conectados[1] = true;
                this.peca_simulacao.desconectado = false;
                // Node values -1 and -2 both mean that terminal is not attached.
                if (this.peca_simulacao.vet_nos[0] == -1 || this.peca_simulacao.vet_nos[0] == -2)
                {
                    this.peca_simulacao.vet_bornes_conectados[0] = false;
                }
                if (this.peca_simulacao.vet_nos[1] == -1 || this.peca_simulacao.vet_nos[1] == -2)
                {
                    this.peca_simulacao.vet_bornes_conectados[1] = false;
                }
                // The whole part counts as disconnected only when both nodes are -1 or both are
                // -2; a mixed pair leaves it connected.
                if (this.peca_simulacao.vet_nos[0] == -1 && this.peca_simulacao.vet_nos[1] == -1 || this.peca_simulacao.vet_nos[0] == -2 && this.peca_simulacao.vet_nos[1] == -2)
                {
                    this.peca_simulacao.desconectado = true;
                }
            }
            // During a circuit swap validation is skipped here; otherwise a changed terminal
            // triggers a new validation.
            if (!simulacao.trocouCkt)
            {
                simulacao.validaCkt(false);
            }
        }
    }
}
