/*
 * Builds one of three fixed circuit layouts (series, mixed, parallel) from a voltage source, three
 * resistors, a multimeter and wires, then solves it, with all state held in static fields. Load
 * finds the tagged wire objects in the scene, loads or draws the voltage and resistor choices,
 * creates the multimeter once, and builds the series layout. Each layout method clears vet_pecas
 * and vet_fios and recreates the pieces with ids taken from ID_PROX_PECA. It links them with
 * wires, calls VerificaConectores to number nodes, re-adds any resistors the user placed in
 * exercise 2, switches the matching wire objects on and calls validaCkt. validaCkt reads each
 * piece's vet_nos, so VerificaConectores must run after the wires are pushed and before
 * validation. validaCkt then passes the connected pieces to oCircuito, pads missing node numbers
 * with zero resistors, runs the solver and copies out its result arrays.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Every member is static, so the simulation state is shared process-wide by any instances of this
/// component rather than held per object.
/// </summary>
[Serializable]
public class simulacao : MonoBehaviour
{
    /// <summary>
    /// Must run after the scene's tagged wire objects exist, because the three arrays it fills are
    /// what DesativaTodosFios and the layout methods switch on and off. It ends by building the
    /// series layout with salvaRespostas false, so the series wires become the visible set.
    /// </summary>
    public static void Load()
    {
        int rede = 0;
        simulacao.fios_ckt_serie = GameObject.FindGameObjectsWithTag("serie");
        simulacao.fios_ckt_paralelo = GameObject.FindGameObjectsWithTag("paralelo");
        simulacao.fios_ckt_misto = GameObject.FindGameObjectsWithTag("misto");

        // In exercise 2, each series wire's nearest animated ancestor is found with AchaAnimacao,
        // and that wire is animated through barra_superior unless the ancestor is named
        // GameObject_animacao_tomada.
        if (level_main.id_exercicio == 2)
        {
            GameObject[] fios_ckt_serie = simulacao.fios_ckt_serie;
            for (int i = 0; i < fios_ckt_serie.Length; i++)
                if (simulacao.AchaAnimacao(fios_ckt_serie[i].transform).name != "GameObject_animacao_tomada") barra_superior.RodaAnimacao(fios_ckt_serie[i].transform);
        }

        // Exercise 2 also destroys every object tagged resistencia, so no resistor objects from
        // the scene remain.
        if (level_main.id_exercicio == 2)
        {
            GameObject[] resistencias = GameObject.FindGameObjectsWithTag("resistencia");
            for (int i = 0; i < resistencias.Length; i++)
                UnityEngine.Object.Destroy(resistencias[i]);
        }

        // Random.Range with ints excludes the upper bound: rede is 0 or 1, and only the web
        // player can draw 1.
        if (Application.isWebPlayer) rede = UnityEngine.Random.Range(0, 2);
        else rede = 0;

        // With saved data present, CarregarDados restores the earlier voltage and resistor draws
        // and rede goes unused. Otherwise fresh values are drawn and written back at once, so a
        // later load reproduces the same circuit.
        if (!ReferenceEquals(geren_arquivos.json_global, null)) simulacao.CarregarDados();
        else
        {
            // The voltage is 120 to 126 for rede 0, otherwise 215 to 219 (upper bound excluded).
            if (rede == 0) simulacao.val_tensao = UnityEngine.Random.Range(120, 127);
            else simulacao.val_tensao = UnityEngine.Random.Range(215, 220);

            // The first two resistor draws are 0 or 1 and the third is 0, 1 or 2. Each is passed
            // as the third constructor argument of its peca_resistencia every time a layout is
            // built.
            simulacao.val_res_1_sorteio = UnityEngine.Random.Range(0, 2);
            simulacao.val_res_2_sorteio = UnityEngine.Random.Range(0, 2);
            simulacao.val_res_3_sorteio = UnityEngine.Random.Range(0, 3);
            simulacao.SalvarDados();
        }
        // The multimeter is created only here, named "obj" plus the current ID_PROX_PECA and
        // starting disconnected. The layout methods reuse this same object and push it first into
        // vet_pecas, so any probe state it holds survives a layout switch.
        simulacao.multimetro = new peca_multimetro("obj" + simulacao.ID_PROX_PECA);
        simulacao.multimetro.id = simulacao.ID_PROX_PECA;
        simulacao.multimetro.desconectado = true;
        relatorio_medicao.salvaRespostas();
        simulacao.cktSerie(false);
    }

    /// <summary>
    /// Resets the id and node counters; ID_NOS returns to -1, the same value validaCkt starts from,
    /// while VerificaConectores starts its own numbering from 0.
    /// </summary>
    public static void Reinicia()
    {
        ID_PECAS = 0;
        ID_PROX_PECA = 0;
        ID_FIOS = 0;
        ID_NOS = -1;
    }

    /// <summary>
    /// Walks up the parent chain until a transform with an animation component is found. The caller
    /// must pass a transform that has such an ancestor, because the loop has no stop at the root.
    /// </summary>
    public static Transform AchaAnimacao(Transform pai)
    {
        while (pai.animation == null) pai = pai.parent;
        return pai;
    }

    /// <summary>
    /// Climbs to the nearest ancestor whose name begins with "obj" and parses the rest of the name
    /// as the piece id, so "obj7" yields 7. This matches the "obj" plus ID_PROX_PECA naming that
    /// the layout methods give to pieces and to re-added resistor objects.
    /// </summary>
    public static int AchaPai(Transform pai)
    {
        while (pai.name.IndexOf("obj") != 0) pai = pai.parent;
        return int.Parse(pai.name.Substring(3));
    }

    /// <summary>
    /// Depth-first search for a transform named borne_ something, following only the first active
    /// child at each level. Inactive children are skipped, and a search that finds no borne_ child
    /// under that first active child returns that branch's result without trying its later
    /// siblings.
    /// </summary>
    public static Transform AchaBorne(Transform pai)
    {
        Transform filho = null;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(pai);
        while (enumerator.MoveNext())
        {
            filho = (Transform)enumerator.Current;
            if (filho.gameObject.activeSelf)
            {
                // An active direct child named borne_ ends the search immediately.
                if (filho.name.IndexOf("borne_") == 0) return filho;

                // The first active child that is not a borne is searched recursively, and the loop
                // stops after it whatever the recursion returned.
                filho = AchaBorne(filho);
                UnityRuntimeServices.Update(enumerator, filho);
                break;
            }
        }
        return filho;
    }

    /// <summary>
    /// Linear search of vet_pecas by piece id. It returns the first matching index, or -1 when no
    /// piece has that id, such as a resistor left out of vet_pecas in exercise 2.
    /// </summary>
    public static int AchaPecaPos(int id)
    {
        for (int i = 0; i < simulacao.vet_pecas.length; i++)
            if (id == (simulacao.vet_pecas[i] as peca_base).id) return i;
        return -1;
    }

    /// <summary>
    /// Returns null rather than failing when AchaPecaPos reports -1.
    /// </summary>
    public static peca_base AchaPeca(int id)
    {
        int pos = simulacao.AchaPecaPos(id);
        if (pos < 0) return null;
        return simulacao.vet_pecas[pos] as peca_base;
    }

    /// <summary>
    /// Rebuilds the series ring and validates it. With salvaRespostas false it also shows the
    /// series wire objects and moves the selector to 0; with true it only validates, leaving the
    /// scene objects as they are.
    /// </summary>
    public static void cktSerie(bool salvaRespostas)
    {
        UnityScript.Lang.Array resistencias = null;
        UnityScript.Lang.Array objsResistencias = null;
        // In exercise 2 the resistor pieces currently in vet_pecas, and the scene objects named
        // after them, are collected before vet_pecas is cleared below; without this the user's
        // resistors would be lost in the rebuild.
        if (level_main.id_exercicio == 2) {
            resistencias = new UnityScript.Lang.Array();
            objsResistencias = new UnityScript.Lang.Array();
            resistencias.Clear();

            resistencias = simulacao.VerificaResistencias(false);
            // While the simulator is starting no objects are looked up, and the re-adding block
            // further down is skipped as well, so resistencias and objsResistencias stay paired by
            // index whenever both are used.
            if (!level_main.iniciando_simulador)
            {
                for (int i = 0; i < resistencias.length; i++)
                    objsResistencias.Push(GameObject.Find((string)UnityRuntimeServices.GetProperty(resistencias[i], "nome")));
            }
        }

        // Every tagged wire object is switched off and both piece lists are emptied before
        // rebuilding, so pieces from the previous layout are no longer in vet_pecas when validaCkt
        // runs.
        simulacao.DesativaTodosFios();
        simulacao.vet_pecas.Clear();
        simulacao.vet_fios.Clear();
        // Numbering restarts at 0. The multimeter is pushed without a new id, so this layout gives
        // the battery id 1, the resistors ids 2, 3 and 4, and the four wires ids 5 to 8.
        simulacao.ID_PROX_PECA = 0;
        simulacao.vet_pecas.Push(simulacao.multimetro);
        simulacao.ID_PROX_PECA++;
        simulacao.bateria = new peca_bateria("obj" + simulacao.ID_PROX_PECA, simulacao.val_tensao);
        simulacao.bateria.id = simulacao.ID_PROX_PECA;
        simulacao.bateria.desconectado = false;
        // Both battery bornes are marked connected; validaCkt treats a piece as disconnected only
        // when all of its bornes are unconnected.
        simulacao.bateria.vet_bornes_conectados[0] = true;
        simulacao.bateria.vet_bornes_conectados[1] = true;
        simulacao.vet_pecas.Push(simulacao.bateria);
        simulacao.ID_PROX_PECA++;
        // Each resistor receives its index (0, 1 or 2), its drawn value and the battery voltage;
        // pos_resistencia is set separately to 1, 2 or 3.
        simulacao.resistencia_1 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 0, simulacao.val_res_1_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_1.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_1.pos_resistencia = 1;
        // Only exercise 1 puts the built-in resistors into the circuit. In exercise 2 they stay in
        // the fields, marked disconnected with both bornes off, and are never pushed into
        // vet_pecas, so validaCkt never sees them.
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_1.desconectado = false;
            simulacao.resistencia_1.vet_bornes_conectados[0] = true;
            simulacao.resistencia_1.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_1);
        } else {
            simulacao.resistencia_1.desconectado = true;
            simulacao.resistencia_1.vet_bornes_conectados[0] = false;
            simulacao.resistencia_1.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_2 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 1, simulacao.val_res_2_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_2.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_2.pos_resistencia = 2;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_2.desconectado = false;
            simulacao.resistencia_2.vet_bornes_conectados[0] = true;
            simulacao.resistencia_2.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_2);
        } else {
            simulacao.resistencia_2.desconectado = true;
            simulacao.resistencia_2.vet_bornes_conectados[0] = false;
            simulacao.resistencia_2.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_3 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 2, simulacao.val_res_3_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_3.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_3.pos_resistencia = 3;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_3.desconectado = false;
            simulacao.resistencia_3.vet_bornes_conectados[0] = true;
            simulacao.resistencia_3.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_3);
        } else {
            simulacao.resistencia_3.desconectado = true;
            simulacao.resistencia_3.vet_bornes_conectados[0] = false;
            simulacao.resistencia_3.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        // A wire joins vet_pecas[k] at borne vet_bornes[k] for k = 0 and 1. The four wires form a
        // ring: battery borne 0 to resistor 1 borne 1, resistor 1 borne 0 to resistor 2 borne 1,
        // resistor 2 borne 0 to resistor 3 borne 1, and resistor 3 borne 0 to battery borne 1.
        peca_fio peca_fio = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio.id = simulacao.ID_PROX_PECA;
        peca_fio.desconectado = false;
        peca_fio.vet_pecas[0] = simulacao.resistencia_1;
        peca_fio.vet_pecas[1] = simulacao.bateria;
        peca_fio.vet_bornes[0] = 1;
        peca_fio.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio);
        simulacao.vet_fios.Push(peca_fio);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio2 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio2.id = simulacao.ID_PROX_PECA;
        peca_fio2.desconectado = false;
        peca_fio2.vet_pecas[0] = simulacao.resistencia_2;
        peca_fio2.vet_pecas[1] = simulacao.resistencia_1;
        peca_fio2.vet_bornes[0] = 1;
        peca_fio2.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio2);
        simulacao.vet_fios.Push(peca_fio2);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio3 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio3.id = simulacao.ID_PROX_PECA;
        peca_fio3.desconectado = false;
        peca_fio3.vet_pecas[0] = simulacao.resistencia_3;
        peca_fio3.vet_pecas[1] = simulacao.resistencia_2;
        peca_fio3.vet_bornes[0] = 1;
        peca_fio3.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio3);
        simulacao.vet_fios.Push(peca_fio3);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio4 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio4.id = simulacao.ID_PROX_PECA;
        peca_fio4.desconectado = false;
        peca_fio4.vet_pecas[0] = simulacao.bateria;
        peca_fio4.vet_pecas[1] = simulacao.resistencia_3;
        peca_fio4.vet_bornes[0] = 1;
        peca_fio4.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio4);
        simulacao.vet_fios.Push(peca_fio4);
        // Assigns node numbers to the wires and copies them into the pieces' vet_nos. If the wires
        // start with negative nodes, the wire at battery borne 0 gets node 0 and the other three
        // get 1, 2 and 3 in push order, so the battery sits between nodes 0 and 3.
        simulacao.VerificaConectores();

        // Each user-placed resistor whose scene object was found gets the next free id, which
        // comes after the last wire. Its scene object, its peca_resistencia component and its
        // piece data are all renamed to "obj" plus that id, so AchaPai on the object and
        // AchaPecaPos on the id agree.
        if (level_main.id_exercicio == 2 && !level_main.iniciando_simulador) {
            for (int j = 0; j < resistencias.length; j++) {
                if (!ReferenceEquals(objsResistencias[j], null)) {
                    simulacao.ID_PROX_PECA++;
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "nome", "obj" + simulacao.ID_PROX_PECA);
                    object transformResistencia = UnityRuntimeServices.GetProperty(objsResistencias[j], "transform");
                    RuntimeServices.SetProperty(transformResistencia, "name", "obj" + simulacao.ID_PROX_PECA);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
					    new UnityRuntimeServices.MemberValueTypeChange(objsResistencias[j], "transform", transformResistencia)
				    });
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "id", simulacao.ID_PROX_PECA);
                    // The piece's pos_resistencia is copied onto the scene component so both carry
                    // the same position after the rename.
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "pos_resistencia", UnityRuntimeServices.GetProperty(resistencias[j], "pos_resistencia"));
                    RuntimeServices.SetProperty(resistencias[j], "nome", "obj" + simulacao.ID_PROX_PECA);
                    RuntimeServices.SetProperty(resistencias[j], "id", simulacao.ID_PROX_PECA);
                    // These resistors join vet_pecas after VerificaConectores has run, so they
                    // keep the vet_nos they already had; validaCkt gives any negative entry a
                    // fresh node number.
                    simulacao.vet_pecas.Push(resistencias[j]);
                }
            }
            // Validates once with the re-added resistors in place; validaCkt is called again below
            // in both branches.
            simulacao.validaCkt(false);
        }
        // Only a visible switch changes the scene: the other two wire sets are hidden and the
        // series set shown.
        if (!salvaRespostas) {
            GameObject[] fios_ckt_paralelo = simulacao.fios_ckt_paralelo;
            for (int i = 0; i < fios_ckt_paralelo.Length; i++)
                fios_ckt_paralelo[i].SetActive(false);

            GameObject[] fios_ckt_misto = simulacao.fios_ckt_misto;
            for (int i = 0; i < fios_ckt_misto.Length; i++)
                fios_ckt_misto[i].SetActive(false);

            GameObject[] fios_ckt_serie = simulacao.fios_ckt_serie;
            for (int i = 0; i < fios_ckt_serie.Length; i++)
                fios_ckt_serie[i].SetActive(true);

            // Setting trocouCkt makes the following validaCkt leave the battery out of the pieces
            // it adds to oCircuito.
            simulacao.trocouCkt = true;
            simulacao.validaCkt(false);
            // The selector index is 0 for series, 1 for mixed and 2 for parallel.
            barra_superior.pos_seletor_atual = 0;
        } else
            simulacao.validaCkt(false);
    }

    /// <summary>
    /// Follows the same steps as cktSerie, with two connectors and seven wires and a selector
    /// position of 1. The ids are battery 1, resistors 2 to 4, connectors 5 and 6, and wires 7 to
    /// 13.
    /// </summary>
    public static void cktMisto(bool salvaRespostas)
    {
        UnityScript.Lang.Array resistencias = null;
        UnityScript.Lang.Array objsResistencias = null;
        if (level_main.id_exercicio == 2) {
            resistencias = new UnityScript.Lang.Array();
            objsResistencias = new UnityScript.Lang.Array();
            resistencias.Clear();

            resistencias = simulacao.VerificaResistencias(false);
            if (!level_main.iniciando_simulador)
            {
                for (int i = 0; i < resistencias.length; i++)
                    objsResistencias.Push(GameObject.Find((string)UnityRuntimeServices.GetProperty(resistencias[i], "nome")));
            }
        }

        simulacao.DesativaTodosFios();
        simulacao.vet_pecas.Clear();
        simulacao.vet_fios.Clear();
        simulacao.ID_PROX_PECA = 0;
        simulacao.vet_pecas.Push(simulacao.multimetro);
        simulacao.ID_PROX_PECA++;
        simulacao.bateria = new peca_bateria("obj" + simulacao.ID_PROX_PECA, simulacao.val_tensao);
        simulacao.bateria.id = simulacao.ID_PROX_PECA;
        simulacao.bateria.desconectado = false;
        simulacao.bateria.vet_bornes_conectados[0] = true;
        simulacao.bateria.vet_bornes_conectados[1] = true;
        simulacao.vet_pecas.Push(simulacao.bateria);
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_1 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 0, simulacao.val_res_1_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_1.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_1.pos_resistencia = 1;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_1.desconectado = false;
            simulacao.resistencia_1.vet_bornes_conectados[0] = true;
            simulacao.resistencia_1.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_1);
        } else {
            simulacao.resistencia_1.desconectado = true;
            simulacao.resistencia_1.vet_bornes_conectados[0] = false;
            simulacao.resistencia_1.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_2 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 1, simulacao.val_res_2_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_2.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_2.pos_resistencia = 2;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_2.desconectado = false;
            simulacao.resistencia_2.vet_bornes_conectados[0] = true;
            simulacao.resistencia_2.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_2);
        } else {
            simulacao.resistencia_2.desconectado = true;
            simulacao.resistencia_2.vet_bornes_conectados[0] = false;
            simulacao.resistencia_2.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_3 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 2, simulacao.val_res_3_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_3.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_3.pos_resistencia = 3;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_3.desconectado = false;
            simulacao.resistencia_3.vet_bornes_conectados[0] = true;
            simulacao.resistencia_3.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_3);
        } else {
            simulacao.resistencia_3.desconectado = true;
            simulacao.resistencia_3.vet_bornes_conectados[0] = false;
            simulacao.resistencia_3.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        // The connectors are never pushed into vet_pecas or vet_fios. They are reached only
        // through the wires' vet_pecas slots, where VerificaConectores uses them to give every
        // wire meeting at one connector the same node.
        peca_conector peca_conector = new peca_conector("obj" + simulacao.ID_PROX_PECA);
        peca_conector.id = simulacao.ID_PROX_PECA;
        peca_conector.desconectado = false;
        // Borne 0 is marked unconnected because no wire in this layout uses it; the wires use this
        // connector's bornes 1, 2 and 3, and the second connector's bornes 0, 1 and 2, whose
        // unused borne 3 is marked off.
        peca_conector.vet_bornes_conectados[0] = false;
        peca_conector.vet_bornes_conectados[1] = true;
        peca_conector.vet_bornes_conectados[2] = true;
        peca_conector.vet_bornes_conectados[3] = true;
        simulacao.ID_PROX_PECA++;
        peca_conector peca_conector2 = new peca_conector("obj" + simulacao.ID_PROX_PECA);
        peca_conector2.id = simulacao.ID_PROX_PECA;
        peca_conector2.desconectado = false;
        peca_conector2.vet_bornes_conectados[0] = true;
        peca_conector2.vet_bornes_conectados[1] = true;
        peca_conector2.vet_bornes_conectados[2] = true;
        peca_conector2.vet_bornes_conectados[3] = false;
        simulacao.ID_PROX_PECA++;
        // The wires put resistors 1 and 2 side by side between the two connectors. The second
        // connector is tied to battery borne 0, the first to resistor 3's borne 1, and resistor
        // 3's borne 0 goes to battery borne 1.
        peca_fio peca_fio = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio.id = simulacao.ID_PROX_PECA;
        peca_fio.desconectado = false;
        peca_fio.vet_pecas[0] = peca_conector2;
        peca_fio.vet_pecas[1] = simulacao.bateria;
        peca_fio.vet_bornes[0] = 0;
        peca_fio.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio);
        simulacao.vet_fios.Push(peca_fio);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio2 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio2.id = simulacao.ID_PROX_PECA;
        peca_fio2.desconectado = false;
        peca_fio2.vet_pecas[0] = simulacao.resistencia_2;
        peca_fio2.vet_pecas[1] = peca_conector2;
        peca_fio2.vet_bornes[0] = 1;
        peca_fio2.vet_bornes[1] = 2;
        simulacao.vet_pecas.Push(peca_fio2);
        simulacao.vet_fios.Push(peca_fio2);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio3 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio3.id = simulacao.ID_PROX_PECA;
        peca_fio3.desconectado = false;
        peca_fio3.vet_pecas[0] = simulacao.resistencia_1;
        peca_fio3.vet_pecas[1] = peca_conector2;
        peca_fio3.vet_bornes[0] = 1;
        peca_fio3.vet_bornes[1] = 1;
        simulacao.vet_pecas.Push(peca_fio3);
        simulacao.vet_fios.Push(peca_fio3);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio4 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio4.id = simulacao.ID_PROX_PECA;
        peca_fio4.desconectado = false;
        peca_fio4.vet_pecas[0] = peca_conector;
        peca_fio4.vet_pecas[1] = simulacao.resistencia_2;
        peca_fio4.vet_bornes[0] = 2;
        peca_fio4.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio4);
        simulacao.vet_fios.Push(peca_fio4);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio5 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio5.id = simulacao.ID_PROX_PECA;
        peca_fio5.desconectado = false;
        peca_fio5.vet_pecas[0] = peca_conector;
        peca_fio5.vet_pecas[1] = simulacao.resistencia_1;
        peca_fio5.vet_bornes[0] = 3;
        peca_fio5.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio5);
        simulacao.vet_fios.Push(peca_fio5);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio6 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio6.id = simulacao.ID_PROX_PECA;
        peca_fio6.desconectado = false;
        peca_fio6.vet_pecas[0] = simulacao.resistencia_3;
        peca_fio6.vet_pecas[1] = peca_conector;
        peca_fio6.vet_bornes[0] = 1;
        peca_fio6.vet_bornes[1] = 1;
        simulacao.vet_pecas.Push(peca_fio6);
        simulacao.vet_fios.Push(peca_fio6);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio7 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio7.id = simulacao.ID_PROX_PECA;
        peca_fio7.desconectado = false;
        peca_fio7.vet_pecas[0] = simulacao.bateria;
        peca_fio7.vet_pecas[1] = simulacao.resistencia_3;
        peca_fio7.vet_bornes[0] = 1;
        peca_fio7.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio7);
        simulacao.vet_fios.Push(peca_fio7);
        // If the wires and connectors start with negative nodes, the wire at battery borne 0 and
        // both wires at the second connector share node 0. The three wires at the first connector
        // share node 1, and the last wire gets node 2, so resistors 1 and 2 lie between 0 and 1
        // and resistor 3 between 1 and 2.
        simulacao.VerificaConectores();

        if (level_main.id_exercicio == 2 && !level_main.iniciando_simulador) {
            for (int j = 0; j < resistencias.length; j++) {
                if (!ReferenceEquals(objsResistencias[j], null)) {
                    simulacao.ID_PROX_PECA++;
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "nome", "obj" + simulacao.ID_PROX_PECA);
                    object transformResistencia = UnityRuntimeServices.GetProperty(objsResistencias[j], "transform");
                    RuntimeServices.SetProperty(transformResistencia, "name", "obj" + simulacao.ID_PROX_PECA);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
					    new UnityRuntimeServices.MemberValueTypeChange(objsResistencias[j], "transform", transformResistencia)
				    });
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "id", simulacao.ID_PROX_PECA);
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "pos_resistencia", UnityRuntimeServices.GetProperty(resistencias[j], "pos_resistencia"));
                    RuntimeServices.SetProperty(resistencias[j], "nome", "obj" + simulacao.ID_PROX_PECA);
                    RuntimeServices.SetProperty(resistencias[j], "id", simulacao.ID_PROX_PECA);
                    simulacao.vet_pecas.Push(resistencias[j]);
                }
            }
            simulacao.validaCkt(false);
        }
        // A visible switch shows only the mixed wire objects.
        if (!salvaRespostas) {
            GameObject[] fios_ckt_serie = simulacao.fios_ckt_serie;
            for (int i = 0; i < fios_ckt_serie.Length; i++)
                fios_ckt_serie[i].SetActive(false);

            GameObject[] fios_ckt_paralelo = simulacao.fios_ckt_paralelo;
            for (int i = 0; i < fios_ckt_paralelo.Length; i++)
                fios_ckt_paralelo[i].SetActive(false);

            GameObject[] fios_ckt_misto = simulacao.fios_ckt_misto;
            for (int i = 0; i < fios_ckt_misto.Length; i++)
                fios_ckt_misto[i].SetActive(true);

            simulacao.trocouCkt = true;
            simulacao.validaCkt(false);
            // Selector position 1 marks the mixed layout.
            barra_superior.pos_seletor_atual = 1;
        } else
            simulacao.validaCkt(false);
    }

    /// <summary>
    /// Follows the same steps as cktSerie, with two connectors and eight wires and a selector
    /// position of 2. The ids are battery 1, resistors 2 to 4, connectors 5 and 6, and wires 7 to
    /// 14.
    /// </summary>
    public static void cktParalelo(bool salvaRespostas)
    {
        UnityScript.Lang.Array resistencias = null;
        UnityScript.Lang.Array objsResistencias = null;
        if (level_main.id_exercicio == 2) {
            resistencias = new UnityScript.Lang.Array();
            objsResistencias = new UnityScript.Lang.Array();
            resistencias.Clear();

            resistencias = simulacao.VerificaResistencias(false);
            if (!level_main.iniciando_simulador)
            {
                for (int i = 0; i < resistencias.length; i++)
                    objsResistencias.Push(GameObject.Find((string)UnityRuntimeServices.GetProperty(resistencias[i], "nome")));
            }
        }

        simulacao.DesativaTodosFios();
        simulacao.vet_pecas.Clear();
        simulacao.vet_fios.Clear();
        simulacao.ID_PROX_PECA = 0;
        simulacao.vet_pecas.Push(simulacao.multimetro);
        simulacao.ID_PROX_PECA++;
        simulacao.bateria = new peca_bateria("obj" + simulacao.ID_PROX_PECA, simulacao.val_tensao);
        simulacao.bateria.id = simulacao.ID_PROX_PECA;
        simulacao.bateria.desconectado = false;
        simulacao.bateria.vet_bornes_conectados[0] = true;
        simulacao.bateria.vet_bornes_conectados[1] = true;
        simulacao.vet_pecas.Push(simulacao.bateria);
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_1 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 0, simulacao.val_res_1_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_1.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_1.pos_resistencia = 1;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_1.desconectado = false;
            simulacao.resistencia_1.vet_bornes_conectados[0] = true;
            simulacao.resistencia_1.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_1);
        } else {
            simulacao.resistencia_1.desconectado = true;
            simulacao.resistencia_1.vet_bornes_conectados[0] = false;
            simulacao.resistencia_1.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_2 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 1, simulacao.val_res_2_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_2.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_2.pos_resistencia = 2;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_2.desconectado = false;
            simulacao.resistencia_2.vet_bornes_conectados[0] = true;
            simulacao.resistencia_2.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_2);
        } else {
            simulacao.resistencia_2.desconectado = true;
            simulacao.resistencia_2.vet_bornes_conectados[0] = false;
            simulacao.resistencia_2.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        simulacao.resistencia_3 = new peca_resistencia("obj" + simulacao.ID_PROX_PECA, 2, simulacao.val_res_3_sorteio, simulacao.bateria.tensao, false);
        simulacao.resistencia_3.id = simulacao.ID_PROX_PECA;
        simulacao.resistencia_3.pos_resistencia = 3;
        if (level_main.id_exercicio == 1) {
            simulacao.resistencia_3.desconectado = false;
            simulacao.resistencia_3.vet_bornes_conectados[0] = true;
            simulacao.resistencia_3.vet_bornes_conectados[1] = true;
            simulacao.vet_pecas.Push(simulacao.resistencia_3);
        } else {
            simulacao.resistencia_3.desconectado = true;
            simulacao.resistencia_3.vet_bornes_conectados[0] = false;
            simulacao.resistencia_3.vet_bornes_conectados[1] = false;
        }
        simulacao.ID_PROX_PECA++;
        // All four bornes of both connectors are marked connected, because the wires below use
        // every one of them.
        peca_conector peca_conector = new peca_conector("obj" + simulacao.ID_PROX_PECA);
        peca_conector.id = simulacao.ID_PROX_PECA;
        peca_conector.desconectado = false;
        peca_conector.vet_bornes_conectados[0] = true;
        peca_conector.vet_bornes_conectados[1] = true;
        peca_conector.vet_bornes_conectados[2] = true;
        peca_conector.vet_bornes_conectados[3] = true;
        simulacao.ID_PROX_PECA++;
        peca_conector peca_conector2 = new peca_conector("obj" + simulacao.ID_PROX_PECA);
        peca_conector2.id = simulacao.ID_PROX_PECA;
        peca_conector2.desconectado = false;
        peca_conector2.vet_bornes_conectados[0] = true;
        peca_conector2.vet_bornes_conectados[1] = true;
        peca_conector2.vet_bornes_conectados[2] = true;
        peca_conector2.vet_bornes_conectados[3] = true;
        simulacao.ID_PROX_PECA++;
        // The second connector joins battery borne 0 to borne 1 of each resistor, and the first
        // connector joins borne 0 of each resistor to battery borne 1, so all three resistors span
        // the same two connectors.
        peca_fio peca_fio = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio.id = simulacao.ID_PROX_PECA;
        peca_fio.desconectado = false;
        peca_fio.vet_pecas[0] = peca_conector2;
        peca_fio.vet_pecas[1] = simulacao.bateria;
        peca_fio.vet_bornes[0] = 2;
        peca_fio.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio);
        simulacao.vet_fios.Push(peca_fio);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio2 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio2.id = simulacao.ID_PROX_PECA;
        peca_fio2.desconectado = false;
        peca_fio2.vet_pecas[0] = simulacao.resistencia_2;
        peca_fio2.vet_pecas[1] = peca_conector2;
        peca_fio2.vet_bornes[0] = 1;
        peca_fio2.vet_bornes[1] = 1;
        simulacao.vet_pecas.Push(peca_fio2);
        simulacao.vet_fios.Push(peca_fio2);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio3 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio3.id = simulacao.ID_PROX_PECA;
        peca_fio3.desconectado = false;
        peca_fio3.vet_pecas[0] = simulacao.resistencia_3;
        peca_fio3.vet_pecas[1] = peca_conector2;
        peca_fio3.vet_bornes[0] = 1;
        peca_fio3.vet_bornes[1] = 3;
        simulacao.vet_pecas.Push(peca_fio3);
        simulacao.vet_fios.Push(peca_fio3);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio4 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio4.id = simulacao.ID_PROX_PECA;
        peca_fio4.desconectado = false;
        peca_fio4.vet_pecas[0] = simulacao.resistencia_1;
        peca_fio4.vet_pecas[1] = peca_conector2;
        peca_fio4.vet_bornes[0] = 1;
        peca_fio4.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio4);
        simulacao.vet_fios.Push(peca_fio4);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio5 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio5.id = simulacao.ID_PROX_PECA;
        peca_fio5.desconectado = false;
        peca_fio5.vet_pecas[0] = peca_conector;
        peca_fio5.vet_pecas[1] = simulacao.resistencia_3;
        peca_fio5.vet_bornes[0] = 3;
        peca_fio5.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio5);
        simulacao.vet_fios.Push(peca_fio5);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio6 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio6.id = simulacao.ID_PROX_PECA;
        peca_fio6.desconectado = false;
        peca_fio6.vet_pecas[0] = peca_conector;
        peca_fio6.vet_pecas[1] = simulacao.resistencia_2;
        peca_fio6.vet_bornes[0] = 1;
        peca_fio6.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio6);
        simulacao.vet_fios.Push(peca_fio6);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio7 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio7.id = simulacao.ID_PROX_PECA;
        peca_fio7.desconectado = false;
        peca_fio7.vet_pecas[0] = peca_conector;
        peca_fio7.vet_pecas[1] = simulacao.resistencia_1;
        peca_fio7.vet_bornes[0] = 2;
        peca_fio7.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio7);
        simulacao.vet_fios.Push(peca_fio7);
        simulacao.ID_PROX_PECA++;
        peca_fio peca_fio8 = new peca_fio("obj" + simulacao.ID_PROX_PECA);
        peca_fio8.id = simulacao.ID_PROX_PECA;
        peca_fio8.desconectado = false;
        peca_fio8.vet_pecas[0] = simulacao.bateria;
        peca_fio8.vet_pecas[1] = peca_conector;
        peca_fio8.vet_bornes[0] = 1;
        peca_fio8.vet_bornes[1] = 0;
        simulacao.vet_pecas.Push(peca_fio8);
        simulacao.vet_fios.Push(peca_fio8);
        // If the wires and connectors start with negative nodes, the wire at battery borne 0 sets
        // the second connector to node 0 and the three resistor wires there copy it. The first
        // connector wire then gets node 1 and the rest copy that, so the battery and every
        // resistor span nodes 0 and 1.
        simulacao.VerificaConectores();

        if (level_main.id_exercicio == 2 && !level_main.iniciando_simulador) {
            for (int j = 0; j < resistencias.length; j++) {
                if (!ReferenceEquals(objsResistencias[j], null)) {
                    simulacao.ID_PROX_PECA++;
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "nome", "obj" + simulacao.ID_PROX_PECA);
                    object transformResistencia = UnityRuntimeServices.GetProperty(objsResistencias[j], "transform");
                    RuntimeServices.SetProperty(transformResistencia, "name", "obj" + simulacao.ID_PROX_PECA);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {
					    new UnityRuntimeServices.MemberValueTypeChange(objsResistencias[j], "transform", transformResistencia)
				    });
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "id", simulacao.ID_PROX_PECA);
                    RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(objsResistencias[j], "GetComponent", new object[] { "peca_resistencia" }, typeof(MonoBehaviour)), "pos_resistencia", UnityRuntimeServices.GetProperty(resistencias[j], "pos_resistencia"));
                    RuntimeServices.SetProperty(resistencias[j], "nome", "obj" + simulacao.ID_PROX_PECA);
                    RuntimeServices.SetProperty(resistencias[j], "id", simulacao.ID_PROX_PECA);
                    simulacao.vet_pecas.Push(resistencias[j]);
                }
            }
            simulacao.validaCkt(false);
        }
        // A visible switch shows only the parallel wire objects.
        if (!salvaRespostas) {
            GameObject[] fios_ckt_serie = simulacao.fios_ckt_serie;
            for (int i = 0; i < fios_ckt_serie.Length; i++)
                fios_ckt_serie[i].SetActive(false);

            GameObject[] fios_ckt_misto = simulacao.fios_ckt_misto;
            for (int i = 0; i < fios_ckt_misto.Length; i++)
                fios_ckt_misto[i].SetActive(false);

            GameObject[] fios_ckt_paralelo = simulacao.fios_ckt_paralelo;
            for (int i = 0; i < fios_ckt_paralelo.Length; i++)
                fios_ckt_paralelo[i].SetActive(true);

            simulacao.trocouCkt = true;
            simulacao.validaCkt(false);
            // Selector position 2 marks the parallel layout.
            barra_superior.pos_seletor_atual = 2;
        } else
            simulacao.validaCkt(false);
    }

    /// <summary>
    /// Hides every tagged wire object of all three layouts. The arrays must already have been
    /// filled by Load, since a null array here would throw.
    /// </summary>
    public static void DesativaTodosFios()
    {
        GameObject[] fios_ckt_serie = simulacao.fios_ckt_serie;
        for (int i = 0; i < fios_ckt_serie.Length; i++)
            fios_ckt_serie[i].SetActive(false);

        GameObject[] fios_ckt_misto = simulacao.fios_ckt_misto;
        for (int i = 0; i < fios_ckt_misto.Length; i++)
            fios_ckt_misto[i].SetActive(false);

        GameObject[] fios_ckt_paralelo = simulacao.fios_ckt_paralelo;
        for (int i = 0; i < fios_ckt_paralelo.Length; i++)
            fios_ckt_paralelo[i].SetActive(false);
    }

    /// <summary>
    /// Collects the resistor pieces in vet_pecas, in list order. With testa_conectado true, pieces
    /// flagged desconectado are skipped; the layout methods pass false, so they collect resistors
    /// whether connected or not.
    /// </summary>
    public static UnityScript.Lang.Array VerificaResistencias(bool testa_conectado)
    {
        UnityScript.Lang.Array resistencias = new UnityScript.Lang.Array();
        resistencias.Clear();
        for (int i = 0; i < simulacao.vet_pecas.length; i++) {
            peca_base peca = simulacao.vet_pecas[i] as peca_base;
            bool incluir = true;
            if (testa_conectado && peca.desconectado) incluir = false;
            if (peca.categoria == pecas_categorias.RESISTENCIA && incluir) resistencias.Push(peca);
        }
        return resistencias;
    }

    public static void Update()
    {
    }

    /// <summary>
    /// Numbers nodes through the wires in four passes over vet_fios. Node 0 goes to the battery's
    /// borne 0 side, connectors spread one node to every wire that touches them, any other wire
    /// gets its own node, and each wire's node is finally written into both pieces it joins.
    /// </summary>
    public static void VerificaConectores()
    {
        // The counter starts at 0 so the first new node handed out is 1, leaving 0 for the
        // battery's borne 0.
        simulacao.ID_NOS = 0;
        for (int i = 0; i < simulacao.vet_fios.length; i++) {
            peca_base fio = simulacao.vet_fios[i] as peca_base;
            int ponta = 0;
            peca_base peca;
            // Pass 1: a wire whose end sits on borne 0 of a battery takes node 0. It runs before
            // the connector pass so that node 0 can spread through a connector.
            while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ponta, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fio, "vet_pecas"), "length"))))
            {
                peca = (RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { ponta }) as peca_base);
                if (!ReferenceEquals(peca, null) && peca.categoria == pecas_categorias.BATERIA && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { ponta }), 0))
                    RuntimeServices.SetProperty(fio, "no", 0);
                ponta++;
            }
            ponta = 0;
            // Pass 2, for each connector end: a wire that already has a node gives it to the
            // connector; otherwise a connector without a node takes a new number shared with the
            // wire, and a numbered connector gives its node to the wire. Wires are visited in push
            // order, so the first numbered wire at a connector decides that connector's node.
            while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ponta, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fio, "vet_pecas"), "length"))))
            {
                peca = (RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { ponta }) as peca_base);
                if (!ReferenceEquals(peca, null) && peca.categoria == pecas_categorias.CONECTOR)
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", UnityRuntimeServices.GetProperty(fio, "no"), 0)))
                        RuntimeServices.SetProperty(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] {
							ponta
						}), "no", UnityRuntimeServices.GetProperty(fio, "no"));
                    else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] {
							ponta
						}), "no"), 0)))
                    {
                        simulacao.ID_NOS++;
                        RuntimeServices.SetProperty(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] {
							ponta
						}), "no", simulacao.ID_NOS);
                        RuntimeServices.SetProperty(fio, "no", simulacao.ID_NOS);
                    }
                    else
                        RuntimeServices.SetProperty(fio, "no", UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] {
							ponta
						}), "no"));
                ponta++;
            }
        }
        // Pass 3: every wire still without a node gets a new one. The check repeats per end but
        // can fire only once, since the first assignment makes the node non-negative.
        for (int i = 0; i < simulacao.vet_fios.length; i++) {
            peca_base fio = simulacao.vet_fios[i] as peca_base;
            int ponta = 0;
            peca_base peca;
            while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ponta, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(fio, "vet_pecas"), "length"))))
            {
                peca = (RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { ponta }) as peca_base);
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(fio, "no"), 0)))
                {
                    simulacao.ID_NOS++;
                    RuntimeServices.SetProperty(fio, "no", simulacao.ID_NOS);
                }
                ponta++;
            }
        }
        // Pass 4: the wire's node is stored in each attached piece's vet_nos at the borne index
        // the wire uses, so battery borne 1 joined by a node-3 wire gets vet_nos[1] = 3. A null
        // end is skipped.
        for (int i = 0; i < simulacao.vet_fios.length; i++) {
            peca_base fio = simulacao.vet_fios[i] as peca_base;
            if (!ReferenceEquals(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 0 }), null))
                RuntimeServices.SetSlice(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 0 }), "vet_nos", new object[] {
					RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { 0 }),
					UnityRuntimeServices.GetProperty(fio, "no")
				});
            if (!ReferenceEquals(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 1 }), null))
                RuntimeServices.SetSlice(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 1 }), "vet_nos", new object[] {
					RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { 1 }),
					UnityRuntimeServices.GetProperty(fio, "no")
				});
        }
    }

    /// <summary>
    /// Rebuilds oCircuito from vet_pecas and solves it. Wires are not added themselves; they only
    /// cut the nodes of burnt ends. Pieces whose nodes are missing get fresh numbers, and node
    /// numbers nothing uses are padded with zero resistors. Set multimetroChamou when the
    /// multimeter itself calls, so the display is not redrawn from here.
    /// </summary>
    public static void validaCkt(bool multimetroChamou)
    {
        int ultimoNo = 0;
        UnityScript.Lang.Array nosUsados = new UnityScript.Lang.Array();
        simulacao.ID_PECAS = 0;
        simulacao.ID_NOS = -1;
        simulacao.oCircuito.limpa();
        // With no wires the else branch adds only a 12-unit V element between nodes 0 and 1 with
        // id 0, and no piece is examined.
        if (simulacao.vet_fios.length > 0) {
            // ID_NOS is raised to the highest node any piece already holds, so numbers handed out
            // below never collide with existing ones.
            for (int i = 0; i < simulacao.vet_pecas.length; i++) {
                peca_base peca = simulacao.vet_pecas[i] as peca_base;
                for (int j = 0; j < peca.vet_nos.Length; j++)
                    if (peca.vet_nos[j] > simulacao.ID_NOS) simulacao.ID_NOS = peca.vet_nos[j];
            }
            for (int i = 0; i < simulacao.vet_pecas.length; i++) {
                peca_base peca = simulacao.vet_pecas[i] as peca_base;
                if (peca.categoria != pecas_categorias.FIO) {
                    // The battery's two nodes are recorded only when both are set; otherwise the
                    // pair from an earlier call stays in vet_nos_bateria.
                    if (peca.categoria == pecas_categorias.BATERIA && peca.vet_nos[0] != -1 && peca.vet_nos[1] != -1) {
                        simulacao.vet_nos_bateria[0] = peca.vet_nos[0];
                        simulacao.vet_nos_bateria[1] = peca.vet_nos[1];

                    }
                    // A multimeter is added only while connected, and the battery only while
                    // trocouCkt is false; every other non-wire piece is always examined.
                    if ((peca.categoria == pecas_categorias.MULTIMETRO && !peca.desconectado) || peca.categoria != pecas_categorias.MULTIMETRO) {
                        if ((peca.categoria == pecas_categorias.BATERIA && !simulacao.trocouCkt) || peca.categoria != pecas_categorias.BATERIA) {
                            // Every wire whose verificaQueimado call returns true has both ends
                            // cut: the attached bornes get node -1 and are marked unconnected.
                            // This runs before the connection count, so a piece held only by burnt
                            // wires ends up disconnected.
                            for (int j = 0; j < simulacao.vet_fios.length; j++) {
                                peca_base fio = simulacao.vet_fios[j] as peca_base;
                                if (fio.verificaQueimado()) {
                                    RuntimeServices.SetSlice(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 0 }), "vet_nos", new object[] { RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { 0 }), -1 });
                                    RuntimeServices.SetSlice(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 1 }), "vet_nos", new object[] { RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { 1 }), -1 });
                                    RuntimeServices.SetSlice(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 0 }), "vet_bornes_conectados", new object[] { RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { 0 }), false });
                                    RuntimeServices.SetSlice(RuntimeServices.GetSlice(fio, "vet_pecas", new object[] { 1 }), "vet_bornes_conectados", new object[] { RuntimeServices.GetSlice(fio, "vet_bornes", new object[] { 1 }), false });
                                }
                            }
                            int desconectados = 0;
                            bool semNos = false;
                            int contaNegativo = 0;

                            // Counts unconnected bornes and negative nodes across the piece's
                            // bornes.
                            for (int k = 0; k < peca.vet_nos.Length; k++) {
                                if (!peca.vet_bornes_conectados[k])
                                    desconectados++;
                                if (peca.vet_nos[k] <= -1)
                                    contaNegativo++;
                                if (contaNegativo == peca.vet_nos.Length)
                                    semNos = true;
                                else
                                    semNos = false;

                                // A piece counts as disconnected only when every borne is
                                // unconnected. A two-borne piece with one borne off stays
                                // connected.
                                if (!(desconectados == peca.vet_nos.Length))
                                    peca.desconectado = false;
                                else
                                    peca.desconectado = true;
                            }

                            // Each negative node on a connected piece gets the next number above
                            // ID_NOS, skipping a number equal to either recorded battery node. For
                            // example, with ID_NOS at 2 and battery nodes 0 and 3, the step to 3
                            // is skipped and the borne gets 4.
                            if (!peca.desconectado) {
                                for (int k = 0; k < peca.vet_nos.Length; k++)
                                    if (peca.vet_nos[k] <= -1) {
                                        simulacao.ID_NOS++;

                                        if (simulacao.vet_nos_bateria[0] == simulacao.ID_NOS ||
                                            simulacao.vet_nos_bateria[1] == simulacao.ID_NOS)
                                            simulacao.ID_NOS++;
                                        peca.vet_nos[k] = simulacao.ID_NOS;
                                    }
                                // addCircuito is invoked by name with the current element index.
                                // Only when it returns true is the index advanced and the piece's
                                // nodes recorded for the gap check below.
                                if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(peca, "addCircuito", new object[] { simulacao.ID_PECAS }, typeof(MonoBehaviour)))) {
                                    simulacao.ID_PECAS++;
                                    for (int k = 0; k < peca.vet_nos.Length; k++)
                                        nosUsados.Push(peca.vet_nos[k]);
                                }
                            }
                        }
                    }
                }
            }
            if (nosUsados.length > 0) {
                nosUsados.Sort();
                simulacao.vet_nos_off.Clear();
                for (int i = 0; i < nosUsados.length; i++) {
                    // After sorting, ultimoNo holds the highest node reached without a gap; a
                    // value more than one above it means node ultimoNo + 1 is used by no piece. For
                    // example, with nodes 0, 1, 3 the gap is node 2.
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", ultimoNo + 1, nosUsados[i]))) {
                        ultimoNo = RuntimeServices.UnboxInt32(nosUsados[i]);
                        continue;
                    }
                    // A missing node gets an R element with the next index and R_ZERO resistance
                    // from that node to itself, and is listed in vet_nos_off. The node is pushed
                    // and the list re-sorted. Resetting i to 0 makes the loop resume from index 1
                    // with ultimoNo kept, so later gaps are found the same way.
                    simulacao.ID_PECAS++;
                    simulacao.oCircuito.add(new nodo("R", simulacao.ID_PECAS, ultimoNo + 1, ultimoNo + 1, peca_base.R_ZERO));
                    simulacao.vet_nos_off.Push(ultimoNo + 1);
                    if (nosUsados.length == i)
                        break;

                    nosUsados.Push(ultimoNo + 1);
                    nosUsados.Sort();
                    i = 0;
                }
            } else {
                // When no piece was added, one zero resistor on node 1 is the circuit's only
                // element.
                simulacao.ID_PECAS++;
                simulacao.oCircuito.add(new nodo("R", simulacao.ID_PECAS, 1, 1, peca_base.R_ZERO));
            }
        } else
            simulacao.oCircuito.add(new nodo("V", 0, 0, 1, 12f));

        // A failing solve is logged and ends the validation here, so no stale result is read,
        // marked as validated or shown on the meter.
        try {
            simulacao.oCircuito.executa();
        } catch (System.Exception e) {
            UnityEngine.Debug.LogWarning("Oh mY God if I catch you: " + e);
            return;
        }
        // The three result arrays are copied from the solver only after a successful run, so they
        // keep the previous values when the solve fails.
        simulacao.rCorrentes = simulacao.oCircuito.correntes.rCorrentes;
        simulacao.iCorrentes = simulacao.oCircuito.correntes.iCorrentes;
        simulacao.vCorrentes = simulacao.oCircuito.correntes.vCorrentes;
        simulacao.validouCkt = true;
        // The multimeter display is refreshed only for calls not made by the multimeter and only
        // when at least one probe is set to something other than -1.
        if (!multimetroChamou && (simulacao.multimetro.ponteira[0] != -1 || simulacao.multimetro.ponteira[1] != -1))
            simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
    }

    /// <summary>
    /// Reads back the four values SalvarDados writes, under the same keys. int.Parse throws if a
    /// key holds no integer text, so the saved data must contain all four keys.
    /// </summary>
    public static void CarregarDados()
    {
        string valor = null;
        valor = level_main.geren_arq.GetValue("simtensao", geren_arquivos.json_global);
        simulacao.val_tensao = int.Parse(valor);
        valor = level_main.geren_arq.GetValue("simres1", geren_arquivos.json_global);
        simulacao.val_res_1_sorteio = int.Parse(valor);
        valor = level_main.geren_arq.GetValue("simres2", geren_arquivos.json_global);
        simulacao.val_res_2_sorteio = int.Parse(valor);
        valor = level_main.geren_arq.GetValue("simres3", geren_arquivos.json_global);
        simulacao.val_res_3_sorteio = int.Parse(valor);
    }

    /// <summary>
    /// Stores the voltage and the three resistor draws as decimal strings under the keys
    /// CarregarDados reads.
    /// </summary>
    public static void SalvarDados()
    {
        level_main.geren_arq.SetValue("simtensao", string.Empty + simulacao.val_tensao);
        level_main.geren_arq.SetValue("simres1", string.Empty + simulacao.val_res_1_sorteio);
        level_main.geren_arq.SetValue("simres2", string.Empty + simulacao.val_res_2_sorteio);
        level_main.geren_arq.SetValue("simres3", string.Empty + simulacao.val_res_3_sorteio);
    }

    /// <summary>
    /// Index handed to addCircuito for the next solver element; restarted at 0 by each validaCkt
    /// and also advanced for each zero-resistor pad.
    /// </summary>
    [NonSerialized]
    public static int ID_PECAS;

    /// <summary>
    /// Next piece id and the number in the piece's "obj" name; each layout method restarts it at 0
    /// and advances it once per battery, resistor, connector, wire and re-added resistor.
    /// </summary>
    [NonSerialized]
    public static int ID_PROX_PECA;

    /// <summary>
    /// Node counter. VerificaConectores starts it at 0 and validaCkt at -1 before raising it to the
    /// highest node found.
    /// </summary>
    [NonSerialized]
    public static int ID_NOS = -1;

    [NonSerialized]
    public static int ID_FIOS;

    /// <summary>
    /// Solver instance reused across validations; validaCkt empties it with limpa before adding
    /// elements.
    /// </summary>
    [NonSerialized]
    public static circuito oCircuito = new circuito();

    /// <summary>
    /// Pieces of the current layout, with the multimeter at index 0. The connectors are reached
    /// only through wires, and in exercise 2 the built-in resistors are left out.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array vet_pecas = new UnityScript.Lang.Array();

    /// <summary>
    /// Wires of the current layout only, in push order; every entry is also in vet_pecas, and
    /// VerificaConectores numbers nodes in this order.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array vet_fios = new UnityScript.Lang.Array();

    [NonSerialized]
    public static UnityScript.Lang.Array vet_nos = new UnityScript.Lang.Array();

    /// <summary>
    /// Node numbers that validaCkt padded with zero resistors in the last run.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array vet_nos_off = new UnityScript.Lang.Array();

    /// <summary>
    /// Battery node pair used so that fresh node numbers skip the battery's nodes; kept across
    /// validations.
    /// </summary>
    [NonSerialized]
    public static int[] vet_nos_bateria = new int[2];

    [NonSerialized]
    public static UnityScript.Lang.Array voltNodal;

    /// <summary>
    /// Result arrays copied from the solver after each successful validation.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array rCorrentes;

    [NonSerialized]
    public static UnityScript.Lang.Array iCorrentes;

    [NonSerialized]
    public static UnityScript.Lang.Array vCorrentes;

    /// <summary>
    /// Created once by Load and reused by every layout rebuild.
    /// </summary>
    [NonSerialized]
    public static peca_multimetro multimetro;

    /// <summary>
    /// Recreated by each layout method with val_tensao as its voltage.
    /// </summary>
    [NonSerialized]
    public static peca_bateria bateria;

    /// <summary>
    /// Recreated by each layout; part of the circuit only in exercise 1.
    /// </summary>
    [NonSerialized]
    public static peca_resistencia resistencia_1;

    [NonSerialized]
    public static peca_resistencia resistencia_2;

    [NonSerialized]
    public static peca_resistencia resistencia_3;

    /// <summary>
    /// Resistor draws, 0 or 1 for the first two and 0 to 2 for the third, either loaded or drawn in
    /// Load.
    /// </summary>
    [NonSerialized]
    public static int val_res_1_sorteio;

    [NonSerialized]
    public static int val_res_2_sorteio;

    [NonSerialized]
    public static int val_res_3_sorteio;

    /// <summary>
    /// Source voltage, 120 to 126 or 215 to 219 when drawn, or the saved value.
    /// </summary>
    [NonSerialized]
    public static int val_tensao;

    /// <summary>
    /// Set true after each successful solve in validaCkt; a failing solve leaves it as it was.
    /// </summary>
    [NonSerialized]
    public static bool validouCkt;

    /// <summary>
    /// Scene objects tagged serie, paralelo and misto, found once by Load; the layout methods show
    /// one set and hide the other two.
    /// </summary>
    [NonSerialized]
    public static GameObject[] fios_ckt_serie;

    [NonSerialized]
    public static GameObject[] fios_ckt_paralelo;

    [NonSerialized]
    public static GameObject[] fios_ckt_misto;

    /// <summary>
    /// Set by a visible layout switch; while true, validaCkt skips the battery when filling
    /// oCircuito.
    /// </summary>
    [NonSerialized]
    public static bool trocouCkt;
}
