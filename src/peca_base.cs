/*
 * Holds the state shared by every circuit part: category, display name, icon, 3D model, one node
 * index and one connection flag per terminal, a burnt flag and a base resistance. Subclasses
 * override the virtual hooks to add themselves to the solved circuit, report resistance and react
 * to the results, while the base versions return neutral values. The copy constructor produces an
 * independent twin whose per-terminal arrays can be changed without touching the source.
 * retornaTipo and retornaTipoStr map the category to the matching subclass.
 */
using System;
using UnityScript.Lang;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class peca_base : MonoBehaviour
{
    /// <summary>
    /// Resistance a part reports when it can no longer conduct, as the resistor subclass does once
    /// burnt.
    /// </summary>
    [NonSerialized]
    public const float R_INFINITO = 1E+18f;
    /// <summary>
    /// Default resistance given to every new part by the category constructor.
    /// </summary>
    [NonSerialized]
    public const float R_ZERO = 0.01f;

    /// <summary>
    /// Read through verificaQueimado and written through setaQueimado, so subclasses can override
    /// either side.
    /// </summary>
    protected bool queimado;
    public int id;
    public pecas_categorias categoria;
    public GameObject obj_3d;
    public img_enum ico;
    public string nome;
    /// <summary>
    /// One circuit node index per terminal; -1 means the terminal has no node yet.
    /// </summary>
    public int[] vet_nos;
    public bool desconectado;
    /// <summary>
    /// Parallel to vet_nos: true when that terminal is actually attached to something.
    /// </summary>
    public bool[] vet_bornes_conectados;
    public Transform[] bornes_obj;
    /// <summary>
    /// Counterpart of this part held by the simulation; subclasses look it up and push terminal
    /// state into it.
    /// </summary>
    public peca_base peca_simulacao;
    public float resistencia_base;
    public GameObject fumaca;
    public Transform pos_inst_fumaca;

    /// <summary>
    /// num_bornes sizes both per-terminal arrays, so a two-terminal part gets vet_nos {-1, -1} and
    /// flags {false, false}; the part starts disconnected and not burnt.
    /// </summary>
    public peca_base(pecas_categorias categoria, string nome, int num_bornes)
    {
        int i = default(int);
        this.id = 0;
        this.obj_3d = null;
        this.ico = img_enum.NADA;
        this.vet_nos = new int[num_bornes];
        for (i = 0; i < this.vet_nos.Length; i++)
        {
            this.vet_nos[i] = -1;
        }
        this.categoria = categoria;
        this.nome = nome;
        this.queimado = false;
        this.desconectado = true;
        this.vet_bornes_conectados = new bool[num_bornes];
        for (i = 0; i < this.vet_bornes_conectados.Length; i++)
        {
            this.vet_bornes_conectados[i] = false;
        }
        this.peca_simulacao = null;
        this.resistencia_base = R_ZERO;
        this.fumaca = level_main.vet_3d[4];
        this.pos_inst_fumaca = null;
    }

    /// <summary>
    /// Arrays are copied element by element, so editing the new part's nodes or flags leaves the
    /// source unchanged; the model, smoke prefab, smoke anchor and simulation counterpart stay
    /// shared references.
    /// </summary>
    public peca_base(peca_base peca)
    {
        int i = default(int);
        UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("constructor peca_base id: ", peca.id));
        this.id = peca.id;
        this.obj_3d = peca.obj_3d;
        this.ico = peca.ico;
        this.vet_nos = new int[peca.vet_nos.Length];
        for (i = 0; i < peca.vet_nos.Length; i++)
        {
            this.vet_nos[i] = peca.vet_nos[i];
        }
        this.categoria = peca.categoria;
        this.nome = peca.nome;
        this.queimado = peca.queimado;
        this.desconectado = peca.desconectado;
        this.vet_bornes_conectados = new bool[peca.vet_bornes_conectados.Length];
        for (i = 0; i < peca.vet_bornes_conectados.Length; i++)
        {
            this.vet_bornes_conectados[i] = peca.vet_bornes_conectados[i];
        }
        this.peca_simulacao = peca.peca_simulacao;
        this.resistencia_base = peca.resistencia_base;
        this.fumaca = peca.fumaca;
        this.pos_inst_fumaca = peca.pos_inst_fumaca;
    }

    public override string ToString()
    {
        return "peca_base";
    }

    public virtual void setaQueimado(bool queimou)
    {
        this.queimado = queimou;
    }

    /// <summary>
    /// Categories without a case here fall back to the base name, the same fallback retornaTipo
    /// uses.
    /// </summary>
    public virtual string retornaTipoStr()
    {
        switch (this.categoria)
        {
            case pecas_categorias.MULTIMETRO:
                return "peca_multimetro";
            case pecas_categorias.BATERIA:
                return "peca_bateria";
            case pecas_categorias.FUSIVEL:
                return "peca_fusivel";
            case pecas_categorias.FIO:
                return "peca_fio";
            case pecas_categorias.RESISTENCIA:
                return "peca_resistencia";
            default:
                return "peca_base";
        }
    }

    public virtual Type retornaTipo()
    {
        switch (this.categoria)
        {
            case pecas_categorias.MULTIMETRO:
                return typeof(peca_multimetro);
            case pecas_categorias.BATERIA:
                return typeof(peca_bateria);
            case pecas_categorias.FUSIVEL:
                return typeof(peca_fusivel);
            case pecas_categorias.FIO:
                return typeof(peca_fio);
            case pecas_categorias.RESISTENCIA:
                return typeof(peca_resistencia);
            default:
                return typeof(peca_base);
        }
    }

    public virtual bool verificaQueimado()
    {
        return this.queimado;
    }

    // Hooks the subclasses override; the base part does nothing.
    public virtual float setaResistencia(bool multimetro) { return 0f; }
    public virtual bool addCircuito(int id) { return false; }
    public virtual void Start() { }
    public virtual void Update() { }
    public virtual string to_str() { return null; }
    public virtual void VerificaCorrente() { }
    public virtual void setaCurto(bool setou, int borne) { }
    public virtual bool val_cores_plugs() { return false; }
    public virtual float val_escala() { return 0f; }
    public virtual void AtualizaTrocaCkt() { }
    public virtual float testaTensao(circuito oCircuito, bool voltimetro) { return 0f; }
    public virtual float testaTensaoParaCorrente(circuito oCircuito, bool voltimetro) { return 0f; }
    public virtual double testaCktAberto(circuito oCircuito) { return 0; }
    public virtual void imprimeLcd(circuito oCircuito) { }
    public virtual void retiraPonteira(int id_ponteira) { }
    public virtual void SetaPrecisaoResistencia(float res, int posicao) { }
}
