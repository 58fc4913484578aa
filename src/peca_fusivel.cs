using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// A fuse is a resistor whose rating comes from vet_valor_fusivel, indexed by mesh_fusiveis_enum.
/// For example, index 4 gives 15 A.
/// </summary>
[Serializable]
public class peca_fusivel : peca_base
{
    //Valores reais nominais (não desprezíveis).
    [NonSerializedAttribute]
    public static float[] vet_valor_fusivel = 
                            {7.5f, 7.5f, 10,   10,   15,    15,
                                    20,   20,   30,   30    };

    //Indicam as formas e tamanhos dos fusiveis são eles.
    //vet_valor_icones e 'mesh_fusiveis_enum' são iguais (têm os mesmo tamanhos também.
    [NonSerializedAttribute]
    public static int[] vet_valor_icones =
                              {0, 0, 1, 1, 2, 2, 3, 3, 4, 4};


    /// <summary>
    /// Each rating appears twice. The burnt fuse mesh is found at val_fusivel + 1.
    /// </summary>
    private mesh_fusiveis_enum val_fusivel;

    public peca_fusivel(string nome, mesh_fusiveis_enum valor):
        base(pecas_categorias.FUSIVEL, nome, 2)
    {
        val_fusivel = valor;
        obj_3d = level_main.vet_3d[2];
        // The icon index is 46 plus the size group. For example, value 4 gives group 2 and icon
        // 48.
        ico = img_enum.ICO_FUSIVEL_7_5 + vet_valor_icones[(int)valor];
    }

    public peca_fusivel(peca_fusivel peca):
        base(peca)
    {
        val_fusivel = peca.val_fusivel;
        obj_3d = peca.obj_3d;
        ico = peca.ico;
    }

    public override float setaResistencia(bool multimetro)
    {
        // For the circuit, a disconnected fuse is open. For the multimeter, only a burnt fuse is
        // open.
        if (!multimetro)
            resistencia_base = (queimado == true || desconectado == true) ? R_INFINITO : R_ZERO;
        else
            resistencia_base = (queimado == true) ? R_INFINITO : R_ZERO;

        return resistencia_base;
    }

    public override bool addCircuito(int id)
    {
        if (vet_bornes_conectados[0] == true || vet_bornes_conectados[1] == true)
        {
            simulacao.oCircuito.add(new nodo("R", id, vet_nos[0], vet_nos[1], setaResistencia(false)));
            return true;
        }
        else
        {
            vet_nos[0] = -1;
            vet_nos[1] = -1;

            return false;
        }
    }

    /// <summary>
    /// This looks for the current on the branch between the fuse's two nodes, first among voltage
    /// sources and then among resistors. The resistor match overwrites a source match. It is 0 if
    /// nothing matches.
    /// </summary>
    public override void VerificaCorrente()
    {
        float correnteAcima = 0;
        //Busca no vetor de correntes das fontes de tensão.
        foreach (object corr in simulacao.oCircuito.correntes.vCorrentes)
        {
            //Verifica se a sequencia de nodos são os mesmos do vetor de nodos da peça em questão.
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no1"), peca_simulacao.vet_nos[0])
                && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no2"), peca_simulacao.vet_nos[1]))
            {
                //Captura correnrte respectiva.
                correnteAcima = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(corr, "valor"));
                //Sai do loop.
                break;
            }
            //Busca em sequencia reversa que resulta em corrente negativa.
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no2"), peca_simulacao.vet_nos[0])
                && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no1"), peca_simulacao.vet_nos[1]))
            {
                //Captura correnrte respectiva.
                correnteAcima = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(corr, "valor"));
                //Sai do loop.
                break;
            }
        }
        //Busca no vetor de correntes resistivas.
        foreach (object corr in simulacao.oCircuito.correntes.rCorrentes)
        {
            //Verifica se a sequencia de nodos são os mesmos do vetor de nodos da peça em questão.
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no1"), peca_simulacao.vet_nos[0])
                && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no2"), peca_simulacao.vet_nos[1]))
            {
                //Captura correnrte respectiva.
                correnteAcima = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(corr, "valor"));
                //Sai do loop.
                break;
            }
            //Busca em sequencia reversa que resulta em corrente negativa.
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no2"), peca_simulacao.vet_nos[0])
                && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(corr, "no1"), peca_simulacao.vet_nos[1]))
            {
                //Captura correnrte respectiva.
                correnteAcima = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(corr, "valor"));
                //Sai do loop.
                break;
            }
        }

        // The rating comes from the simulation copy's value, not from this object's.
        int valor_simulacao = (int)((peca_fusivel)peca_simulacao).val_fusivel;

        //Verifica se os valores de corrente (em módulo) estão acima do permitido pelo fusível.
        if ((Math.Abs(correnteAcima) > vet_valor_fusivel[valor_simulacao]) && peca_simulacao.verificaQueimado() == false)
        {
            //Cria fumaça em cima do fusível (este objeto é um filho do fusível).
            UnityEngine.Transform fume = (UnityEngine.Object.Instantiate(fumaca,
                                                                        this.transform.position,
                                                                        this.transform.rotation) as UnityEngine.GameObject).transform;
            //Coloca a fumaça como filho do fusível.
            fume.parent = this.transform;

            // Once burnt, the fuse is skipped next time, so smoke and the report line appear only
            // once.
            peca_simulacao.setaQueimado(true);
            level_main.relatorio += "-Queimou fusível de " + vet_valor_fusivel[valor_simulacao] + " A \n";
            UnityEngine.Debug.Log(level_main.relatorio);
        }
    }

    public override void Start()
    {
        peca_simulacao = simulacao.AchaPeca(id);
    }

    /// <summary>
    /// Unlike the battery, the fuse reacts only when both terminals change in the same frame.
    /// </summary>
    public override void Update()
    {
        //Verifica se os bornes foram trocados por outras peças.
        if (!RuntimeServices.EqualityOperator(vet_nos[0], UnityRuntimeServices.GetProperty(bornes_obj[0].GetComponent("borne"), "no")) &&
            !RuntimeServices.EqualityOperator(vet_nos[1], UnityRuntimeServices.GetProperty(bornes_obj[1].GetComponent("borne"), "no")))
        {
            vet_nos[0] = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(bornes_obj[0].GetComponent("borne"), "no"));
            vet_nos[1] = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(bornes_obj[1].GetComponent("borne"), "no"));

            //Atualiza no's em ambas as simulações.
            peca_simulacao = simulacao.AchaPeca(id);
            UnityRuntimeServices.Invoke(bornes_obj[0].GetComponent("borne"), "setaPecaFio", new object[] { peca_simulacao }, typeof(UnityEngine.MonoBehaviour));
            UnityRuntimeServices.Invoke(bornes_obj[1].GetComponent("borne"), "setaPecaFio", new object[] { peca_simulacao }, typeof(UnityEngine.MonoBehaviour));

            peca_simulacao.vet_nos[0] = vet_nos[0];
            peca_simulacao.vet_nos[1] = vet_nos[1];

            // Node -1 moves the fuse to the espelho_central layer and -2 keeps it on
            // central_eletrica. In both cases the fuse is disconnected. Only terminal 0 is
            // checked.
            if (peca_simulacao.vet_nos[0] == -1)
            {
                peca_simulacao.vet_bornes_conectados[0] = false;
                peca_simulacao.vet_bornes_conectados[1] = false;
                peca_simulacao.desconectado = true;
                gameObject.layer = UnityEngine.LayerMask.NameToLayer("espelho_central");
            }
            else if (peca_simulacao.vet_nos[0] == -2)
            {
                peca_simulacao.vet_bornes_conectados[0] = false;
                peca_simulacao.vet_bornes_conectados[1] = false;
                peca_simulacao.desconectado = true;
                gameObject.layer = UnityEngine.LayerMask.NameToLayer("central_eletrica");
            }
            else
            {
                peca_simulacao.vet_bornes_conectados[0] = true;
                peca_simulacao.vet_bornes_conectados[1] = true;
                peca_simulacao.desconectado = false;
                gameObject.layer = UnityEngine.LayerMask.NameToLayer("central_eletrica");
            }

            //Verifica o circuito.
            simulacao.validaCkt(false);
        }

        //Verifica se o fusível queimou.
        if (!ReferenceEquals(peca_simulacao, null))
        {
            //Verifica se está queimado ou antes de entrar no bloco IF.
            if (peca_simulacao.verificaQueimado())
                //Se sim, pega a mesh de fusível queimado correspondente.
                ((UnityEngine.MeshFilter)GetComponent(typeof(UnityEngine.MeshFilter))).mesh = level_main.vet_mesh_fusiveis[(int)((peca_fusivel)peca_simulacao).val_fusivel + 1];
            else
            {
                //Caso contrario coloca a mesh correta.
                ((UnityEngine.MeshFilter)GetComponent(typeof(UnityEngine.MeshFilter))).mesh = level_main.vet_mesh_fusiveis[(int)((peca_fusivel)peca_simulacao).val_fusivel];
            }
        }

        //Caso o circuito for validado pede para a peça verificar as correntes.
        if (simulacao.validouCkt)
        {
            //Verifica corrente existente no circuito para cálculos com o fusível.
            VerificaCorrente();            
        }
    }
}
