/*
 * Holds the static state and logic for a report window in a circuit-simulation exercise. In
 * exercise 1 the window has per-level text fields for current, voltage and resistance answers; in
 * exercise 2 it shows a project letter. Update runs calc_mouse_item every frame and, on a left
 * click, switches the level tab, closes the window, or grades the answers with FinalizarOs1 or
 * FinalizarOs2, which both end in finaliza. salvaRespostas must run before grading: it builds the
 * circuit snapshots and expected values, then either loads saved answers through CarregarDados or
 * computes and stores potencia_eq. All state is static, so typed answers persist between openings
 * until Reinicia clears them.
 */
using System;
using UnityEngine;

[Serializable]
public class relatorio_medicao
{
	/// <summary>
	/// Window rectangle that AtualizaRect sets to (20, 130, 680, 477); every hit test in
	/// calc_mouse_item and every drawing offset in Desenha is relative to it.
	/// </summary>
	public static Rect jan_rc;
	/// <summary>
	/// Close button pinned to the window's top-right corner; with the default window it is x = 20 +
	/// 680 - 29 = 671, y = 127, 32x30.
	/// </summary>
	public static Rect btn_close_jan_rc;
	public static string str_report = string.Empty;
	/// <summary>
	/// After FinalizarOs1, str_correc holds the user's entries marked Acertou/Errou and str_resp
	/// holds the computed values and question totals; FinalizarOs2 rebuilds both from scratch.
	/// </summary>
	public static string str_correc = string.Empty;
	public static string str_resp = string.Empty;
	/// <summary>
	/// Status text shown with estado; seta_estado replaces it together with the state.
	/// </summary>
	public static string msg = "Clique no botão Finalizar para entregar a atividade.\n"+"Após a entrega da atividade não será possível continuar.";
	public static finaliza_estados estado = finaliza_estados.INICIO;
	public static bool setou_estado = true;
	/// <summary>
	/// Minutes and seconds since level load, captured by finaliza at the moment of submission.
	/// </summary>
	public static int resp_min, resp_seg;
	/// <summary>
	/// id is the selected level tab (0 series, 1 mixed, 2 parallel) and indexes the per-level
	/// answer arrays in Desenha; id_aux is the tab under the mouse, copied into id only on click.
	/// </summary>
	public static int id=0, id_aux = 0;
	public static enum_ui_itens mouse_item = enum_ui_itens.NADA;
	/// <summary>
	/// Per-level typed text: index j of each array belongs to level j, so r1_i[1] is the current
	/// typed for R1 in the mixed circuit.
	/// </summary>
	public static string[] r1_i = {"","",""}, r2_i = {"","",""}, r3_i = {"","",""};
	public static string[] r1_v = {"","",""}, r2_v = {"","",""}, r3_v = {"","",""};
	public static string[] r_eq = {"","",""}, i_eq = {"","",""};
	/// <summary>
	/// Resistance values typed once for R1..R3, shared by all levels, as is tensao below.
	/// </summary>
	public static string[] resistencias = {"","",""};
	public static string tensao = string.Empty;
	public static GUIStyle styleTxtField = new GUIStyle (); 
	/// <summary>
	/// Set to true when the matching answer falls inside its tolerance in FinalizarOs1; these flags
	/// feed the Acertou/Errou text.
	/// </summary>
	public static bool[] corrige_r1_i = new bool[3];
	public static bool[] corrige_r2_i = new bool[3];
	public static bool[] corrige_r3_i = new bool[3];
	public static bool[] corrige_r1_v = new bool[3];
	public static bool[] corrige_r2_v = new bool[3];
	public static bool[] corrige_r3_v = new bool[3];
	public static bool[] corrige_r_eq = new bool[3];
	public static bool[] corrige_i_eq = new bool[3];
	public static bool[] corrige_resistencias = new bool[3];
	public static bool corrige_tensao;
	/// <summary>
	/// Either 127 or 220, chosen in salvaRespostas from the battery voltage; all power figures are
	/// V squared over R with this value.
	/// </summary>
	public static int tensao_nominal;
	/// <summary>
	/// Filled by PegaResistenciasOS2 at slot pos_resistencia - 1 with each chosen resistor's
	/// voltage, power rating and resistance.
	/// </summary>
	public static float[] tensao_resistencias = new float[3];
	public static float[] potencia_resistencias = new float[3];
	public static float[] resistencias_teste = new float[3];
	/// <summary>
	/// Question counts: voltage is 1 network value plus 3 resistors x 3 levels = 10; current is 3
	/// equivalents plus 9 = 12; resistance is 3 resistors plus 3 equivalents = 6; total 28.
	/// </summary>
	public static int qtd_total_tensao = 10, qtd_total_corrente = 12, qtd_total_resistencia = 6, qtd_total_questoes = qtd_total_tensao + qtd_total_corrente + qtd_total_resistencia;
	public static int qtd_corretas_tensao, qtd_corretas_corrente, qtd_corretas_resistencia;
	public static int qtd_total_respostas;
	public static string avaliacao_tensao = string.Empty;
	public static string avaliacao_corrente = string.Empty;
	public static string avaliacao_resistencia = string.Empty;
	public static string avaliacao_final = string.Empty;
	public static int media_final;
	/// <summary>
	/// Expected equivalent resistance per level: series, mixed (R3 plus R1 parallel R2), parallel.
	/// </summary>
	public static float[] resistencia_eq = new float[3];
	/// <summary>
	/// Target power per level, V squared over resistencia_eq; either computed in salvaRespostas or
	/// read back from saved data.
	/// </summary>
	public static float[] potencia_eq = new float[3];
	public static float[] potencia_individual = new float[3];
	public static circuito relatorioCircuitoSerie;
	public static circuito relatorioCircuitoMisto;
	public static circuito relatorioCircuitoParalelo;
	/// <summary>
	/// Values the user measured during the exercise; verificaMedicao checks typed answers against
	/// them, so it must be non-null before grading.
	/// </summary>
	public static UnityScript.Lang.Array vet_medicoes;
	public static string[] vet_save_medicoes;
	/// <summary>
	/// enviaRect's x does not add jan_rc.x: with the defaults it is (250, 560, 180, 30), and
	/// salvaRect is (460, 560, 140, 30).
	/// </summary>
	public static Rect salvaRect;
	public static Rect enviaRect;
	
	/// <summary>
	/// Sets up the window rectangles and the bold, centered, black style used by every answer text
	/// field.
	/// </summary>
	public static void Load()
	{
		AtualizaRect ();
		styleTxtField.fontSize = 15;
		styleTxtField.normal.textColor = Res.vet_cores[(int)cor_enum.PRETO];
		styleTxtField.border =  new RectOffset(1, 1, 1, 1);
		styleTxtField.stretchWidth = true;
		styleTxtField.alignment = TextAnchor.MiddleCenter;
		styleTxtField.fontStyle = FontStyle.Bold;
		styleTxtField.focused.textColor = Res.vet_cores[(int)cor_enum.PRETO];
	}

	/// <summary>
	/// Returns the UI item under the mouse, checked in priority order: level tabs, send button,
	/// close button, else NADA. It also sets level_main.mouse_gui while inside the window, and
	/// cursor_gui on any hotspot.
	/// </summary>
	public static enum_ui_itens calc_mouse_item()
	{
		// Uses level_main.mouse_y instead of Input.mousePosition.y so the point shares the
		// top-left origin of the GUI rectangles.
		Vector2 ptm = new Vector2 (Input.mousePosition.x, level_main.mouse_y);

		if (ptm.y >= jan_rc.y && ptm.y <= jan_rc.y + jan_rc.height)
			if (ptm.x >= jan_rc.x && ptm.x <= jan_rc.x + jan_rc.width)
				level_main.mouse_gui = true;

		// Tab strip hit test: row jan_rc.y + 70 to + 95 and column 265 + 125 * i, 120 wide, which
		// matches the tabs Desenha draws. With jan_rc.x = 20, tab 1 spans x 410..530.
		if (ptm.y >= (jan_rc.y + 70) && ptm.y <= (jan_rc.y + 70) + 25)
		{
			for(int i = 0; i < 3; i++)
			{
				if (ptm.x >= (jan_rc.x + 265 + (125*i)) && ptm.x <= (jan_rc.x + 265 + (125*i)) + 120)
				{
					level_main.cursor_gui = true;
					id_aux = i;
					return enum_ui_itens.NIVEL;
				}
			}
		}

		// Only the web player build returns ENVIAR; elsewhere the area only sets a hint and falls
		// through, because the save button drawn there handles its own click.
		if (enviaRect.Contains(ptm))
		{
			if (Application.isWebPlayer)
			{
				level_main.cursor_gui = true;
				return enum_ui_itens.ENVIAR;
			}
			else
			{
				gui.hint = "Concluir Serviço";
				level_main.cursor_gui = true;
			}
		}
		
		if (ptm.y >= btn_close_jan_rc.y && ptm.y <= btn_close_jan_rc.y + btn_close_jan_rc.height)
			if (ptm.x >= btn_close_jan_rc.x && ptm.x <= btn_close_jan_rc.x + btn_close_jan_rc.width)
			{
				level_main.cursor_gui = true;
				return enum_ui_itens.FECHAR;
			}
		
		return enum_ui_itens.NADA;
	}
	
	/// <summary>
	/// Stores the new state and message and raises setou_estado. In the web player, reaching
	/// FINALIZADO or ENVIO_ERRO calls the page's JavaScript function "fecha" through
	/// Application.ExternalCall.
	/// </summary>
	public static void seta_estado(finaliza_estados estado, string msg)
	{
		relatorio_medicao.estado = estado;
		relatorio_medicao.msg = msg;
		setou_estado = true;
		
		if (estado == finaliza_estados.FINALIZADO || estado == finaliza_estados.ENVIO_ERRO)
			if (Application.isWebPlayer)
				Application.ExternalCall("fecha", "teste");
	}
	
	/// <summary>
	/// Records elapsed time and starts the data-sending state; for example, 135.7 s gives resp_min
	/// 2 and resp_seg 15.
	/// </summary>
	public static void finaliza()
	{
		resp_min = (int)(Time.timeSinceLevelLoad/60);
		resp_seg = (int)(Time.timeSinceLevelLoad%60);
		estado = finaliza_estados.DADOS_ENVIO_INI;
	}

	/// <summary>
	/// Must run before FinalizarOs1: it fills the circuit snapshots, resistencia_eq, tensao_nominal
	/// and potencia_individual, and it resets vet_medicoes.
	/// </summary>
	public static void salvaRespostas()
	{
		
		// Each ckt call reconfigures the shared simulacao.oCircuito, so each configuration is
		// copied into its own circuito right after it is built. The simulation is left in the
		// parallel configuration.
		simulacao.DesativaTodosFios();
		simulacao.cktSerie (true);
		relatorioCircuitoSerie = new circuito(simulacao.oCircuito);
		simulacao.cktMisto (true);
		relatorioCircuitoMisto = new circuito(simulacao.oCircuito);
		simulacao.cktParalelo (true);
		relatorioCircuitoParalelo = new circuito(simulacao.oCircuito);
		
		// parte de respostas da serializacao
		resistencia_eq [0] = simulacao.resistencia_3.setaResistencia (false) + simulacao.resistencia_2.setaResistencia (false) + simulacao.resistencia_1.setaResistencia (false);
		// Series is R1+R2+R3, mixed is R3 + 1/(1/R2 + 1/R1), and parallel is 1/(1/R1 + 1/R2 +
		// 1/R3). With R1 = R2 = 100 and R3 = 50 they are 250, 100 and 25 ohms.
		resistencia_eq [1] = simulacao.resistencia_3.setaResistencia (false) + 1 / (1 / simulacao.resistencia_2.setaResistencia (false) + 1 / simulacao.resistencia_1.setaResistencia (false));
		resistencia_eq [2] = 1 / (1 / simulacao.resistencia_3.setaResistencia (false) + 1 / simulacao.resistencia_2.setaResistencia (false) + 1 / simulacao.resistencia_1.setaResistencia (false));
		// The network is classed as 127 V for any battery voltage up to 127, otherwise as 220 V.
		if (simulacao.bateria.tensao <= 127)
			tensao_nominal = 127;
		else
			tensao_nominal = 220;
		// Rated power of each resistor at nominal voltage, rounded: 127 squared = 16129, and 16129
		// / 100 ohms = 161.29, giving 161 W.
		potencia_individual [0] = Mathf.Round (Mathf.Pow (tensao_nominal, 2) / simulacao.resistencia_1.setaResistencia (false));
		potencia_individual [1] = Mathf.Round (Mathf.Pow (tensao_nominal, 2) / simulacao.resistencia_2.setaResistencia (false));
		potencia_individual [2] = Mathf.Round (Mathf.Pow (tensao_nominal, 2) / simulacao.resistencia_3.setaResistencia (false));

		// Emptied here so CarregarDados can refill it; grading then sees only saved or newly added
		// measurements.
		vet_medicoes = new UnityScript.Lang.Array ();
		
		// With saved data, potencia_eq and the typed answers come from it. Otherwise the targets
		// are computed and written: with the example above, 16129/250 = 64.5 rounds to 65 W,
		// 16129/100 gives 161 W, and 16129/25 gives 645 W.
		if (geren_arquivos.json_global != null)
				CarregarDados ();
		else 
		{
			potencia_eq [0] = Mathf.Round (Mathf.Pow (tensao_nominal, 2) / resistencia_eq [0]);
			potencia_eq [1] = Mathf.Round (Mathf.Pow (tensao_nominal, 2) / resistencia_eq [1]);
			potencia_eq [2] = Mathf.Round (Mathf.Pow (tensao_nominal, 2) / resistencia_eq [2]);
			
			SalvarDados ();
		}
	
	}
		
	/// <summary>
	/// Fixed layout that does not depend on screen size; Load calls it, and it can be called again
	/// to reset positions.
	/// </summary>
	public static void AtualizaRect()
	{		
		jan_rc = new Rect(20, 130, 680, 477);
		btn_close_jan_rc = new Rect(jan_rc.x + jan_rc.width - 29, jan_rc.y - 3, 32, 30);
		salvaRect = new Rect(jan_rc.width/2 + 120, jan_rc.y + 430, 140, 30);
		enviaRect = new Rect(jan_rc.width * 0.5f - 90, jan_rc.y + 430, 180, 30);
	}

	/// <summary>
	/// Grades exercise 1. Each answer is parsed, compared with a value derived from the simulation
	/// within a fixed tolerance, and checked against recorded measurements; the results go into
	/// str_correc, str_resp and the qtd_corretas counters, and then into per-category letters and
	/// media_final.
	/// </summary>
	public static void FinalizarOs1()
	{
		float val = 0;
		bool usou_medicao = false;
		
		float u = 0;
		float v = 0;
		float i = 0;
		
		string str_resp_i1, str_corr_i1;
		string str_resp_i2, str_corr_i2;
		string str_resp_i3, str_corr_i3;

		int j;
	
		// Counters and report strings are reset here, but corrige_* flags keep any true value from
		// an earlier grading.
		str_resp = string.Empty;
		str_correc = string.Empty;
		str_resp_i1 = string.Empty;
		str_corr_i1 = string.Empty;
		str_resp_i2 = string.Empty;
		str_corr_i2 = string.Empty;
		str_resp_i3 = string.Empty;
		str_corr_i3 = string.Empty;
		
		// Each correct answer adds to one of these three counters, and those counts drive the
		// letter grades and the percentage.
		qtd_corretas_tensao = 0;
		qtd_corretas_corrente = 0;
		qtd_corretas_resistencia = 0;
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Iniciando Correção Geral!");
		
		str_resp += "Informações Gerais:\n\n";
		str_resp += "Tensão: - Nominal:" + tensao_nominal + " V;";
		
		str_correc += "Informações Gerais:\n\n";
		str_correc += "Tensão: - Nominal: " + tensao_nominal + " V; ";
		
		// Parsing convention used for every field: an empty field gives -1 (reported as "Nulo" and
		// never matched to a measurement), unparsable text gives 0, and anything else gives its
		// numeric value.
		if (tensao != string.Empty)
		{
			float tmp;
			
			if (float.TryParse(tensao, out tmp))
				val = Convert.ToSingle(tensao);
			else
				val = 0;
		}
		else
			val = -1;

		// The battery voltage is truncated to six characters and made positive, then stored back
		// as an int; the network answer must equal it exactly, with no tolerance.
		simulacao.bateria.tensao = (int)validaCampos(simulacao.bateria.tensao);
		
		if(val == simulacao.bateria.tensao)
		{
			corrige_tensao = true;
			qtd_corretas_tensao++;
		}
		
		// True when the typed value equals a recorded measurement, or that measurement times 10,
		// 100 or 1000; it only changes the "Utilizou" note, not the score.
		usou_medicao = verificaMedicao(val);
		
		str_resp += "- Rede: " + simulacao.bateria.tensao + " V \n";
		str_correc += "- Rede: " + (val <= -1 ? "Nulo -" : (val + " V -")) + (corrige_tensao ? " Acertou" : " Errou");
		str_correc += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
		
		// Resistência 1
		
		if (resistencias[0] != string.Empty)
		{
			// Same parsing rule as the voltage field; R1 is accepted within ±0.5 ohm of its
			// simulated value after six-character truncation.
			float tmp;
			
			if (float.TryParse(resistencias[0], out tmp))
				val = Convert.ToSingle(resistencias[0]);
			else
				val = 0;
		}
		else
			val = -1;
		
		float va = simulacao.resistencia_1.setaResistencia (false);
		
		va = validaCampos(va);
		
		if (val >= va - 0.5f && val <= va + 0.5f)
		{
			corrige_resistencias[0] = true;
			qtd_corretas_resistencia++;
		}
		
		usou_medicao = verificaMedicao(val);
		
		// The label pulls the resistor's rated value from peca_resistencia.vet_val by the
		// resistor's tipo and val.
		str_resp += "R1 " + peca_resistencia.vet_val[simulacao.resistencia_1.tipo][simulacao.resistencia_1.val] + "W :" + va + " ohms.\n";
		str_correc += "R1 " + peca_resistencia.vet_val[simulacao.resistencia_1.tipo][simulacao.resistencia_1.val] + "W :" + (val <= -1 ? "Nulo -" : (val + " ohms -")) + (corrige_resistencias[0] ? " Acertou" : " Errou");
		str_correc += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
		
		// Resistência 2
		
		if (resistencias[1] != string.Empty)
		{
			float tmp;
			
			// R2 is accepted within ±1.5 ohm, wider than the ±0.5 used for R1 and R3.
			if (float.TryParse(resistencias[1], out tmp))
				val = Convert.ToSingle(resistencias[1]);
			else
				val = 0;
		}
		else
			val = -1;
		
		va = simulacao.resistencia_2.setaResistencia (false);
		
		va = validaCampos(va);
		
		if (val >= va - 1.5f && val <= va + 1.5f)
		{
			corrige_resistencias[1] = true;
			qtd_corretas_resistencia++;
		}
		
		usou_medicao = verificaMedicao(val);
		
		str_resp += "R2 " + peca_resistencia.vet_val[simulacao.resistencia_2.tipo][simulacao.resistencia_2.val] + "W :" + va + " ohms.\n";
		str_correc += "R2 " + peca_resistencia.vet_val[simulacao.resistencia_2.tipo][simulacao.resistencia_2.val] + "W :" + (val <= -1 ? "Nulo -" : (val + " ohms -")) + (corrige_resistencias[1] ? " Acertou" : " Errou");
		str_correc += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
		
		// Resistência 3
		
		if (resistencias[2] != string.Empty)
		{
			float tmp;
			
			if (float.TryParse(resistencias[2], out tmp))
				val = Convert.ToSingle(resistencias[2]);
			else
				val = 0;
		}
		else
			val = -1;
		
		va = simulacao.resistencia_3.setaResistencia (false);
		
		va = validaCampos(va);
		
		if (val >= va - 0.5f && val <= va + 0.5f)
		{
			corrige_resistencias[2] = true;
			qtd_corretas_resistencia++;
		}
		
		usou_medicao = verificaMedicao(val);
		
		str_resp += "R3 " + peca_resistencia.vet_val[simulacao.resistencia_3.tipo][simulacao.resistencia_3.val] + "W :" + va + " ohms.\n";
		str_correc += "R3 " + peca_resistencia.vet_val[simulacao.resistencia_3.tipo][simulacao.resistencia_3.val] + "W :" + (val <= -1 ? "Nulo -" : (val + " ohms -")) + (corrige_resistencias[2] ? " Acertou" : " Errou");
		str_correc += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
		
		// Resistência Equivalente / Corrente Equivalente
		
		string resp_circ = string.Empty, corr_circ = string.Empty;
		
		// One pass per level j (0 series, 1 mixed, 2 parallel) grades the equivalent resistance
		// and equivalent current. The lines go to the per-level buffers and are assembled after
		// all three loops.
		for (j = 0; j < 3; j++)
		{
			resp_circ = string.Empty;
			corr_circ = string.Empty;
			
			// Resistência Equivalente 
			
			if (r_eq[j] != string.Empty)
			{
				// Equivalent resistance is accepted within ±12 ohms. resistencia_eq[j] is
				// overwritten with its truncated form, so that value is also what the report
				// prints.
				float tmp;
				
				if (float.TryParse(r_eq[j], out tmp))
					val = Convert.ToSingle(r_eq[j]);
				else
					val = 0;
			}
			else
				val = -1;

			resistencia_eq[j] = validaCampos(resistencia_eq[j]);

			if (val >= resistencia_eq[j] - 12 && val <= resistencia_eq[j] + 12)
			{
				corrige_r_eq[j] = true;
				qtd_corretas_resistencia++;
			}
			
			usou_medicao = verificaMedicao(val);
			
			corr_circ += "Resistência Equivalente: " + resistencia_eq[j] + " ohms \n";
			resp_circ += "Resistência Equivalente: " + (val <= -1 ? "Nulo -" : (val + " ohms -")) + (corrige_r_eq[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			// Corrente Equivalente 
			
			if (i_eq[j] != string.Empty)
			{
				// Expected current is the actual battery voltage over the equivalent resistance,
				// truncated to six characters. For example, 127/250 = 0.508 A, which accepts
				// answers from 0.458 to 0.558 A with the ±0.05 tolerance.
				float tmp;
				
				if (float.TryParse(i_eq[j], out tmp))
					val = Convert.ToSingle(i_eq[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			i = simulacao.bateria.tensao / resistencia_eq[j];

			i = validaCampos(i);

			if (val >= i - 0.05f && val <= i + 0.05f)
			{
				corrige_i_eq[j] = true;
				qtd_corretas_corrente++;
			}
			
			usou_medicao = verificaMedicao(val);
			
			corr_circ += "Corrente Equivalente: " + i + " A \n";
			resp_circ += "Corrente Equivalente: " + (val <= -1 ? "Nulo -" : (val + " A -")) + (corrige_i_eq[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			// resp_circ (user entries with verdicts) and corr_circ (expected values) are appended
			// to the buffers for level j; each level's buffers collect equivalents, then voltages,
			// then currents.
			if (j == 0)
			{
				str_resp_i1 += resp_circ;
				str_corr_i1 += corr_circ;
			}
			else if (j == 1)
			{
				str_resp_i2 += resp_circ;
				str_corr_i2 += corr_circ;
			}
			else if (j == 2)
			{
				str_resp_i3 += resp_circ;
				str_corr_i3 += corr_circ;
			}
		}
		
		// Tensão em cada resistência
		
		for (j = 0; j < 3; j++)
		{
			resp_circ = string.Empty;
			corr_circ = string.Empty;
			
			// In this loop, u, v and i hold the voltage across R1, R2 and R3, taken from the
			// snapshot's node voltages. Series: R1 = node 1, R2 = node 2 - node 1, R3 = node 3 -
			// node 2. Mixed: R1 and R2 both node 1, R3 = node 2 - node 1. Parallel: all node 1.
			if (j == 0)
			{
				str_resp_i1 += "\nTensão:\n";
				str_corr_i1 += "\nTensão:\n";
				
				u = Convert.ToSingle(relatorioCircuitoSerie.decLUP.getVoltagensNodais()[1]);
				v = Convert.ToSingle(relatorioCircuitoSerie.decLUP.getVoltagensNodais()[2] - relatorioCircuitoSerie.decLUP.getVoltagensNodais()[1]);
				i = Convert.ToSingle(relatorioCircuitoSerie.decLUP.getVoltagensNodais()[3] - relatorioCircuitoSerie.decLUP.getVoltagensNodais()[2]);
			}
			else if (j == 1)
			{
				str_resp_i2 += "\nTensão:\n";
				str_corr_i2 += "\nTensão:\n";
				
				u = Convert.ToSingle(relatorioCircuitoMisto.decLUP.getVoltagensNodais()[1]);
				v = Convert.ToSingle(relatorioCircuitoMisto.decLUP.getVoltagensNodais()[1]);
				i = Convert.ToSingle(relatorioCircuitoMisto.decLUP.getVoltagensNodais()[2] - relatorioCircuitoMisto.decLUP.getVoltagensNodais()[1]);
			}
			else if (j == 2)
			{
				str_resp_i3 += "\nTensão:\n";
				str_corr_i3 += "\nTensão:\n";
				
				u = Convert.ToSingle(relatorioCircuitoParalelo.decLUP.getVoltagensNodais()[1]);
				v = Convert.ToSingle(relatorioCircuitoParalelo.decLUP.getVoltagensNodais()[1]);
				i = Convert.ToSingle(relatorioCircuitoParalelo.decLUP.getVoltagensNodais()[1]);
			}
			
			if (r1_v[j] != string.Empty)
			{
				float tmp;
				
				if (float.TryParse(r1_v[j], out tmp))
					val = Convert.ToSingle(r1_v[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			// Node differences can be negative depending on orientation, so magnitudes are
			// compared; each resistor voltage is accepted within ±0.5 V.
			u = validaCampos(u);
			
			if (u < 0)
				u *= -1;
			
			if (val >= u - 0.5f && val <= u + 0.5f)
			{
				corrige_r1_v[j] = true;
				qtd_corretas_tensao++;
			}
			
			corr_circ += "R1: " + u + " V\n";
			
			usou_medicao = verificaMedicao(val);
			
			resp_circ += "R1: " + (val <= -1 ? "Nulo -" : (val + " V -")) + (corrige_r1_v[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			if (r2_v[j] != string.Empty)
			{
				float tmp;
				
				if (float.TryParse(r2_v[j], out tmp))
					val = Convert.ToSingle(r2_v[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			v = validaCampos(v);
			
			if (v < 0)
				v *= -1;
			
			if (val >= v - 0.5f && val <= v + 0.5f)
			{
				corrige_r2_v[j] = true;
				qtd_corretas_tensao++;
			}
			
			corr_circ += "R2: " + v + " V\n";
			
			usou_medicao = verificaMedicao(val);
			
			resp_circ += "R2: " + (val <= -1 ? "Nulo -" : (val + " V -")) + (corrige_r2_v[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			if (r3_v[j] != string.Empty)
			{
				float tmp;
				
				if (float.TryParse(r3_v[j], out tmp))
					val = Convert.ToSingle(r3_v[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			i = validaCampos(i);
			
			if (i < 0)
				i *= -1;
			
			if (val >= i - 0.5f && val <= i + 0.5f)
			{
				corrige_r3_v[j] = true;
				qtd_corretas_tensao++;
			}
			
			corr_circ += "R3: " + i + " V\n";
			
			usou_medicao = verificaMedicao(val);
			
			resp_circ += "R3: " + (val <= -1 ? "Nulo -" : (val + " V -")) + (corrige_r3_v[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			if (j == 0)
			{
				str_resp_i1 += resp_circ;
				str_corr_i1 += corr_circ;
			}
			else if (j == 1)
			{
				str_resp_i2 += resp_circ;
				str_corr_i2 += corr_circ;
			}
			else if (j == 2)
			{
				str_resp_i3 += resp_circ;
				str_corr_i3 += corr_circ;
			}
		}
		
		// Correntes em cada resistência
		
		for (j = 0; j < 3; j++)
		{
			resp_circ = string.Empty;
			corr_circ = string.Empty;
			
			if (j == 0)
			{
				str_resp_i1 += "\nCorrente:\n";
				str_corr_i1 += "\nCorrente:\n";
				
				u = Convert.ToSingle(relatorioCircuitoSerie.decLUP.getVoltagensNodais()[1]);
				v = Convert.ToSingle(relatorioCircuitoSerie.decLUP.getVoltagensNodais()[2] - relatorioCircuitoSerie.decLUP.getVoltagensNodais()[1]);
				i = Convert.ToSingle(relatorioCircuitoSerie.decLUP.getVoltagensNodais()[3] - relatorioCircuitoSerie.decLUP.getVoltagensNodais()[2]);
			}
			else if (j == 1)
			{
				str_resp_i2 += "\nCorrente:\n";
				str_corr_i2 += "\nCorrente:\n";
				
				u = Convert.ToSingle(relatorioCircuitoMisto.decLUP.getVoltagensNodais()[1]);
				v = Convert.ToSingle(relatorioCircuitoMisto.decLUP.getVoltagensNodais()[1]);
				i = Convert.ToSingle(relatorioCircuitoMisto.decLUP.getVoltagensNodais()[2] - relatorioCircuitoMisto.decLUP.getVoltagensNodais()[1]);
			}
			else if (j == 2)
			{
				str_resp_i3 += "\nCorrente:\n";
				str_corr_i3 += "\nCorrente:\n";
				
				u = Convert.ToSingle(relatorioCircuitoParalelo.decLUP.getVoltagensNodais()[1]);
				v = Convert.ToSingle(relatorioCircuitoParalelo.decLUP.getVoltagensNodais()[1]);
				i = Convert.ToSingle(relatorioCircuitoParalelo.decLUP.getVoltagensNodais()[1]);
			}
			
			if (r1_i[j] != string.Empty)
			{
				float tmp;
				
				if (float.TryParse(r1_i[j], out tmp))
					val = Convert.ToSingle(r1_i[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			// u, v and i are reloaded at the top of each pass, so this in-place division cannot
			// compound across levels.
			u /= simulacao.resistencia_1.setaResistencia(false);
			
			u = validaCampos(u);
			
			if (u < 0)
				u *= -1;
			
			if (val >= u - 0.03f && val <= u + 0.03f)
			{
				corrige_r1_i[j] = true;
				qtd_corretas_corrente++;
			}
			
			corr_circ += "R1: " + u + " A\n";
			
			usou_medicao = verificaMedicao(val);
			
			resp_circ += "R1: " + (val <= -1 ? "Nulo -" : (val + " A -")) + (corrige_r1_i[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			if (r2_i[j] != string.Empty)
			{
				float tmp;
				
				if (float.TryParse(r2_i[j], out tmp))
					val = Convert.ToSingle(r2_i[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			v /= simulacao.resistencia_2.setaResistencia(false);
			
			v = validaCampos(v);
			
			if (v < 0)
				v *= -1;
			
			if (val >= v - 0.03f && val <= v + 0.03f)
			{
				corrige_r2_i[j] = true;
				qtd_corretas_corrente++;
			}
			
			corr_circ += "R2: " + v + " A\n";
			
			usou_medicao = verificaMedicao(val);
			
			resp_circ += "R2: " + (val <= -1 ? "Nulo -" : (val + " A -")) + (corrige_r2_i[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			if (r3_i[j] != string.Empty)
			{
				float tmp;
				
				if (float.TryParse(r3_i[j], out tmp))
					val = Convert.ToSingle(r3_i[j]);
				else
					val = 0;
			}
			else
				val = -1;
			
			i /= simulacao.resistencia_3.setaResistencia(false);
			
			i = validaCampos(i);
			
			if (i < 0)
				i *= -1;
			
			if (val >= i - 0.03f && val <= i + 0.03f)
			{
				corrige_r3_i[j] = true;
				qtd_corretas_corrente++;
			}
			
			corr_circ += "R3:" + i + " A\n";
			
			usou_medicao = verificaMedicao(val);
			
			resp_circ += "R3: " + (val <= -1 ? "Nulo -" : (val + " A -")) + (corrige_r3_i[j] ? " Acertou" : " Errou");
			resp_circ += " (" + (usou_medicao ? "Utilizou" : "Não utilizou") + ")\n";
			
			if (j == 0)
			{
				str_resp_i1 += resp_circ;
				str_corr_i1 += corr_circ;
			}
			else if (j == 1)
			{
				str_resp_i2 += resp_circ;
				str_corr_i2 += corr_circ;
			}
			else if (j == 2)
			{
				str_resp_i3 += resp_circ;
				str_corr_i3 += corr_circ;
			}
		}
		
		// The Cmsg.AddCheck calls only post progress messages; the report text is assembled in
		// level order, series, mixed and parallel.
		Cmsg.AddCheck(img_enum.SETA_DICA, "Iniciando Correção Série!");
		
		str_resp += "\n";
		str_resp += "NÍVEL 1 - Série\n\n";
		
		str_correc += "\n";
		str_correc += "NÍVEL 1 - Série\n\n";
		// str_correc gets the user's graded entries and str_resp gets the expected values for the
		// same level.
		str_correc += str_resp_i1;
		
		str_resp += str_corr_i1;
	
		Cmsg.AddCheck(img_enum.SETA_DICA, "Iniciando Correção Misto!");		
		
		str_resp += "\n";
		str_resp += "NÍVEL 2 - Misto\n\n";
		
		str_correc += "\n";
		str_correc += "NÍVEL 2 - Misto\n\n";
		str_correc += str_resp_i2;

		str_resp += str_corr_i2;
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Iniciando Correção Paralelo!");		
		
		str_resp += "\n";
		str_resp += "NÍVEL 3 - Paralelo\n\n";

		str_correc += "\n";
		str_correc += "NÍVEL 3 - Paralelo\n\n";
		str_correc += str_resp_i3;
		
		str_resp += str_corr_i3;

		str_resp += "\n";
		str_resp += "Nº DE MEDIÇÕES\n\n";

		str_correc += "\n";
		str_correc += "ACERTOS NAS MEDIÇÕES\n\n";
		
		// Letter rule, repeated per category: all correct gives A; below half gives D; otherwise B
		// when correct reaches round(80% of total), else C. For voltage (10): 10 A, 8-9 B, 5-7 C,
		// 0-4 D. The "< round(50%)" branch cannot hold once correct is at least half of these
		// totals.
		if (qtd_total_tensao != qtd_corretas_tensao)
		{
			if (qtd_corretas_tensao >= qtd_total_tensao * 0.5f)
			{
				if (Mathf.Round(qtd_total_tensao * 0.8f) <= qtd_corretas_tensao || qtd_corretas_tensao < Mathf.Round(qtd_total_tensao * 0.5f))
					avaliacao_tensao =  "B"; 
				else
					avaliacao_tensao =  "C"; 
			}
			else
				avaliacao_tensao =  "D"; 
		}
		else
			avaliacao_tensao =  "A"; 
		
		str_resp += "Tensão: " + qtd_total_tensao + "\n";
		str_correc += "Tensão: " + qtd_corretas_tensao + " Nota: " + avaliacao_tensao + "\n";
		
		// Current, total 12: 12 gives A, 10-11 gives B (round(9.6) = 10), 6-9 gives C, and below 6
		// gives D.
		if (qtd_total_corrente != qtd_corretas_corrente)
		{
			if (qtd_corretas_corrente >= qtd_total_corrente * 0.5f)
			{
				if (Mathf.Round(qtd_total_corrente * 0.8f) <= qtd_corretas_corrente || qtd_corretas_corrente < Mathf.Round(qtd_total_corrente * 0.5f))
					avaliacao_corrente =  "B"; 
				else
					avaliacao_corrente =  "C"; 
			}
			else
				avaliacao_corrente =  "D"; 
		}
		else
			avaliacao_corrente =  "A"; 
		
		str_resp += "Corrente: " + qtd_total_corrente + "\n";
		str_correc += "Corrente: " + qtd_corretas_corrente + " Nota: " + avaliacao_corrente + "\n";
		
		// Resistance, total 6: 6 gives A, 5 gives B (round(4.8) = 5), 3-4 gives C, and below 3
		// gives D.
		if (qtd_total_resistencia != qtd_corretas_resistencia)
		{
			if (qtd_corretas_resistencia >= qtd_total_resistencia * 0.5f)
			{
				if (Mathf.Round(qtd_total_resistencia * 0.8f) <= qtd_corretas_resistencia || qtd_corretas_resistencia < Mathf.Round(qtd_total_resistencia * 0.5f))
					avaliacao_resistencia =  "B"; 
				else
					avaliacao_resistencia =  "C"; 
			}
			else
				avaliacao_resistencia =  "D"; 
		}
		else
			avaliacao_resistencia =  "A";
		
		str_resp += "Resistência: " + qtd_total_resistencia + "\n";
		str_correc += "Resistência: " + qtd_corretas_resistencia + " Nota: " + avaliacao_resistencia + "\n";
		
		// The final letter is the worst of the three category letters. After that, one multimeter
		// burn replaces it with C and more than one with D, whatever the answers gave.
		if (avaliacao_tensao == "D" || avaliacao_corrente == "D" || avaliacao_resistencia == "D")
			avaliacao_final = "D";
		else if (avaliacao_tensao == "C" || avaliacao_corrente == "C" || avaliacao_resistencia == "C")
			avaliacao_final = "C";
		else if (avaliacao_tensao == "B" || avaliacao_corrente == "B" || avaliacao_resistencia == "B")
			avaliacao_final = "B";
		else
			avaliacao_final = "A";
		
		// Avaliação Parcial
		
		if (peca_multimetro.qtd_queimou == 1)
			avaliacao_final = "C";
		else if (peca_multimetro.qtd_queimou > 1)
			avaliacao_final = "D";
		
		// Correct answers summed across categories; this is the numerator of the percentage below.
		qtd_total_respostas = qtd_corretas_tensao + qtd_corretas_corrente + qtd_corretas_resistencia;
		
		str_resp += "Total: " + qtd_total_questoes + "\n";
		str_correc += "Total de acertos: " + qtd_total_respostas + " Nota: " + avaliacao_final;
		
		str_correc += "\nDanificou o multímetro: " + peca_multimetro.qtd_queimou + " vezes Nota: " + (peca_multimetro.qtd_queimou == 1 ? "C" : (peca_multimetro.qtd_queimou > 1 ? "D" : "A"));
		
		str_correc += "\n\nDESEMPENHO FINAL \n\n";
		
		// Only A or B counts as APTO; C and D are reported as still developing.
		str_correc += "Resultado: " + ((avaliacao_final == "A" || avaliacao_final == "B") ? "APTO" : "EM DESENVOLVIMENTO") + "\n";
		
		// Integer percentage of the 28 questions; for example, 20 correct gives 2000 / 28 = 71.
		media_final = (qtd_total_respostas * 100) / qtd_total_questoes;
		
		// Caps the percentage so it stays consistent with the letter: a D never shows 50 or more,
		// and a C never shows 80 or more.
		if (media_final >= 50 && avaliacao_final == "D")
			media_final = 49;
		else if (media_final >= 80 && avaliacao_final == "C")
			media_final = 79;
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "TOTAL");
		
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade Tensão: " + qtd_corretas_tensao + " = " + avaliacao_tensao);
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade Corrente: " + qtd_corretas_corrente + " = " + avaliacao_corrente);
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade Resistência: " + qtd_corretas_resistencia + " = " + avaliacao_resistencia);
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade Total: " + (qtd_corretas_tensao + qtd_corretas_corrente + qtd_corretas_resistencia));
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade multímetro danificado: " + peca_multimetro.qtd_queimou);
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Resultado Final: " + avaliacao_final + " Média Final:" + media_final);
		
		// Timestamps the submission and moves estado to DADOS_ENVIO_INI.
		finaliza();
	}
	
	/// <summary>
	/// Fills the exercise 2 arrays from the resistors placed in the simulation. Only the first
	/// three entries returned are used, each stored at slot pos_resistencia - 1, so positions are
	/// expected to be 1..3.
	/// </summary>
	public static void PegaResistenciasOS2()
	{	
		UnityScript.Lang.Array reses = new UnityScript.Lang.Array ();
		reses = simulacao.VerificaResistencias (true);
		
		for (int i = 0; i < reses.length; i++)
		{	
			if (i < 3)
			{
				peca_resistencia res = (peca_resistencia)reses[i];
				
				resistencias_teste[res.pos_resistencia - 1] = res.setaResistencia (false);
				tensao_resistencias[res.pos_resistencia - 1] = res.tensao;
				// Rated power comes from vet_almoxarifado[tipo] with val clamped to the last
				// index; with val 5 and a 4-entry row, index 3 is used.
				potencia_resistencias[res.pos_resistencia - 1] = peca_resistencia.vet_almoxarifado[res.tipo][res.val <= (peca_resistencia.vet_almoxarifado[res.tipo].Length - 1) ? res.val : (peca_resistencia.vet_almoxarifado[res.tipo].Length - 1)];
			}
		}
	}
	
	/// <summary>
	/// Grades exercise 2. The power each level would deliver with the chosen resistors is compared
	/// with potencia_eq within 12%, and each resistor slot's voltage must equal the nominal
	/// voltage; the result gives the letter, media_final and the report text.
	/// </summary>
	public static void FinalizarOs2()
	{
		float[] resp_equivalente = new float[3];
		float[] resp_potencia_individual = new float[3];
		float[] potencia_entregue = new float[3];
	
		
		// Same snapshot sequence as salvaRespostas, rebuilt here because grading may run without
		// it in this exercise.
		simulacao.DesativaTodosFios();
		simulacao.cktSerie (true);
		relatorioCircuitoSerie = new circuito(simulacao.oCircuito);
		simulacao.cktMisto (true);
		relatorioCircuitoMisto = new circuito(simulacao.oCircuito);
		simulacao.cktParalelo (true);
		relatorioCircuitoParalelo = new circuito(simulacao.oCircuito);
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Iniciando Correção Geral!");	
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Resistencias: 1-" + resistencias_teste[0] + ";  2-" + resistencias_teste[1] + ";  3-" + resistencias_teste[2]);	
		
		// Equivalent resistance of the chosen resistors for series, mixed (R3 plus R1 parallel R2)
		// and parallel, using the same formulas as salvaRespestas.
		resp_equivalente [0] = resistencias_teste [2] + resistencias_teste [1] + resistencias_teste [0];
		resp_equivalente[1] = resistencias_teste [2] + 1 / (1 / resistencias_teste [1] + 1 / resistencias_teste [0]);
		resp_equivalente[2] = 1 / (1 / resistencias_teste [2] + 1 / resistencias_teste [1] + 1 / resistencias_teste [0]);
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Equivalente: 1-" + resp_equivalente[0] + ";  2-" + resp_equivalente[1] + ";  3-" + resp_equivalente[2]);	
		
		// A zero resistance gives a power of 0 instead of dividing by zero; otherwise the power is
		// V squared over R, rounded.
		for (int i = 0; i < resistencias_teste.Length; i++)
		{		
			if (resistencias_teste[i] == 0)
				resp_potencia_individual[i] = resistencias_teste[i];
			else
				resp_potencia_individual[i] = Mathf.Round(tensao_nominal * tensao_nominal / resistencias_teste[i]);
		}
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Potência Individual: 1-" + resp_potencia_individual[0] + ";  2-" + resp_potencia_individual[1] + ";  3-" + resp_potencia_individual[2]);	
		
		// Power delivered per level with the chosen resistors, with the same zero guard, compared
		// below with the targets.
		for (int i = 0; i < resp_equivalente.Length; i++)
		{	
			if (resp_equivalente[i] == 0)
				potencia_entregue[i] = resp_equivalente[i];
			else
				potencia_entregue[i] = Mathf.Round(tensao_nominal * tensao_nominal / resp_equivalente[i]);
		}
		
		// Each tolerance is 12% of the target, rounded: for 645 W, 77.4 rounds to 77, so 568..722
		// W is accepted.
		float tolerancia_1 = Mathf.Round(potencia_eq[0] * (12/100f));
		float tolerancia_2 = Mathf.Round(potencia_eq[1] * (12/100f));
		float tolerancia_3 = Mathf.Round(potencia_eq[2] * (12/100f));
		
		bool[] resposta = new bool[3];
		int qtd_acertos = 0;
		
		// Level k also requires resistor slot k's rated voltage to equal tensao_nominal exactly,
		// so the right power with the wrong voltage rating still counts as wrong.
		if (potencia_entregue[0] >= (potencia_eq[0] - tolerancia_1) && potencia_entregue[0] <= (potencia_eq[0] + tolerancia_1) && tensao_resistencias[0] == tensao_nominal)
		{
			resposta[0] = true;
			qtd_acertos++;
		}
		
		if (potencia_entregue[1] >= (potencia_eq[1] - tolerancia_2) && potencia_entregue[1] <= (potencia_eq[1] + tolerancia_2) && tensao_resistencias[1] == tensao_nominal)
		{
			resposta[1] = true;
			qtd_acertos++;
		}
		
		if (potencia_entregue[2] >= (potencia_eq[2] - tolerancia_3) && potencia_entregue[2] <= (potencia_eq[2] + tolerancia_3) && tensao_resistencias[2] == tensao_nominal)
		{
			resposta[2] = true;
			qtd_acertos++;
		}
		
		// Three levels correct give A, two give C, and one or none gives D; there is no B in this
		// exercise.
		if (qtd_acertos == 3)
			avaliacao_final = "A";
		else if (qtd_acertos == 2)
			avaliacao_final = "C";
		else if (qtd_acertos <= 1)
			avaliacao_final = "D";
		
		// avaliacao_resistencia keeps the answer-only letter for the report, before the burn
		// overrides change avaliacao_final.
		avaliacao_resistencia = avaliacao_final;
		
		// The percentage depends only on correct levels: 1 and D gives 49, 0 gives 0, C gives 70,
		// and A gives 100. The overrides below change the letter but not this number.
		if (avaliacao_final == "D" && qtd_acertos == 1)
			media_final = 49;
		else if (avaliacao_final == "D" && qtd_acertos == 0)
			media_final = 0;
		else if (avaliacao_final == "C")
			media_final = 70;
		else
			media_final = 100;
		
		if (peca_multimetro.qtd_queimou == 1)
			avaliacao_final = "C";
		else if (peca_multimetro.qtd_queimou > 1)
			avaliacao_final = "D";
		
		// Resistor burns are checked after multimeter burns, so any nonzero resistor count sets
		// the final letter: one gives C, more than one gives D.
		if (peca_resistencia.qtd_queimou == 1)
			avaliacao_final = "C";
		else if (peca_resistencia.qtd_queimou > 1)
			avaliacao_final = "D";
		
		Cmsg.AddCheck(img_enum.SETA_DICA, "Potência Equivalente: 1-" + potencia_entregue[0] + ";  2-" + potencia_entregue[1] + ";  3-" + potencia_entregue[2]);	
		Cmsg.AddCheck(img_enum.SETA_DICA, "Potência Tolerância: " + " 1 para mais-" +(potencia_eq[0] + tolerancia_1) + " 1 para menos-" + (potencia_eq[0] - tolerancia_1) + " 2 para mais-" + (potencia_eq[1] + tolerancia_2) + " 2 para menos-" + (potencia_eq[1] - tolerancia_2) + " 3 para mais-" + (potencia_eq[2] + tolerancia_3) + " 3 para menos-" + (potencia_eq[2] - tolerancia_3));	
		Cmsg.AddCheck(img_enum.SETA_DICA, "Potências Acertou: 1-" + resposta[0] + ";  2-" + resposta[1] + ";  3-" + resposta[2]);	
		
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade multímetro danificado: " + peca_multimetro.qtd_queimou);
		Cmsg.AddCheck(img_enum.SETA_ALERTA, "Quantidade Resistências queimadas: " + peca_resistencia.qtd_queimou);
		
		// The report strings are rebuilt only after the debug messages; the three category
		// counters are zeroed because this exercise does not use them.
		str_resp = string.Empty;
		str_correc = string.Empty;
		
		qtd_corretas_tensao = 0;
		qtd_corretas_corrente = 0;
		qtd_corretas_resistencia = 0;
		
		str_resp += "\n______\n";
		str_resp += "Informações Gerais:\n\n";
		str_resp += "Tensão: -Nominal:" + tensao_nominal + " V;";
		
		str_correc += "\n______\n";
		str_correc += "Informações Gerais:\n\n";
		str_correc += "Tensão:-Nominal: " + tensao_nominal + " V;";

		str_resp += "\nNíveis de Potência solicitados da estufa:\n" +
			"1º - " + potencia_eq[0] + " W;\n" +
			"2º - " + potencia_eq[1] + " W;\n" +
			"3º - " + potencia_eq[2] + " W.\n";
		
		str_correc += "\n______\n";
		str_correc += "Níveis de Potência entregues da estufa:\n\n";
		str_correc += "\n1º - " + potencia_entregue[0] + " W; " + (resposta[0] ? " Acertou" : " Errou");
		str_correc += "\n2º - " + potencia_entregue[1] + " W; " + (resposta[1] ? " Acertou" : " Errou");
		str_correc += "\n3º - " + potencia_entregue[2] + " W; " + (resposta[2] ? " Acertou" : " Errou");
		
		str_correc += "\n______\n";
		
		str_correc += "Resistores Selecionados:\n\n";
		str_correc += "\nR1 - " + potencia_resistencias[0] + " W para uma tensão de " + tensao_resistencias[0] + " V com " + resistencias_teste[0] + " ohms;";
		str_correc += "\nR2 - " + potencia_resistencias[1] + " W para uma tensão de " + tensao_resistencias[1] + " V com " + resistencias_teste[1] + " ohms;";
		str_correc += "\nR3 - " + potencia_resistencias[2] + " W para uma tensão de " + tensao_resistencias[2] + " V com " + resistencias_teste[2] + " ohms;";
		// tensão que a resistência recebeu, potência utilizada e a resistência aplicada
		
		str_correc += "\n______\n";
		str_correc += "Nº DE ACERTOS E ERROS\n\n";
		
		str_correc += "Total de acertos: " + qtd_acertos + " - Nota: " + avaliacao_resistencia;
		
		str_correc += "\nMultímetro danificado: " + peca_multimetro.qtd_queimou + " vezes - Nota: " + (peca_multimetro.qtd_queimou == 1 ? "C" : (peca_multimetro.qtd_queimou > 1 ? "D" : "A"));
		
		str_correc += "\nResistências queimadas: " + peca_resistencia.qtd_queimou + " vezes - Nota: " + (peca_resistencia.qtd_queimou == 1 ? "C" : (peca_resistencia.qtd_queimou > 1 ? "D" : "A"));
		
		str_correc += "\n______\n";
		
		str_correc += "DESEMPENHO FINAL \n\n";
		
		str_correc += "Resultado: " + ((avaliacao_final == "A" || avaliacao_final == "B") ? "APTO" : "EM DESENVOLVIMENTO") + "\n";
		
		// Restores the simulation to the series circuit before finaliza starts the sending state.
		simulacao.cktSerie (false);
		finaliza();
	}
	
	/// <summary>
	/// Runs once per frame while the report is open. Clicks act only on the item found this frame,
	/// and on ENVIAR the grader is chosen by exercise id.
	/// </summary>
	public static void Update()
	{
		mouse_item = calc_mouse_item();
		
		// The hint text is taken from gui.vet_hints at the enum's numeric value, so the enum order
		// must match that array.
		if (mouse_item != enum_ui_itens.NADA)
			gui.hint = gui.vet_hints[(int)mouse_item];
		
		if (Input.GetMouseButtonDown(0))
		{
			if (mouse_item == enum_ui_itens.NIVEL)
			{
				Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
				id = id_aux;
			}
			
			if (mouse_item == enum_ui_itens.FECHAR)
			{
				Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
				gui.mostra_relatorio = false;
			}
			
			if (mouse_item == enum_ui_itens.ENVIAR)
			{
				Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
				if (level_main.id_exercicio == 1)
					FinalizarOs1();
				else
					FinalizarOs2();
			}
		}
	}
	
	/// <summary>
	/// Sanitizes a text field on every GUI pass. Newlines and '$' are removed, commas become dots,
	/// and one trailing character is dropped if the text is not a number, contains a space, or is
	/// over 6 characters.
	/// </summary>
	public static string validaCampos(string campo)
	{
		float tmp = 0;
		
		campo = campo.Replace ("\n", string.Empty);
		campo = campo.Replace (",", ".");
		campo = campo.Replace ("$", string.Empty);
	
		// Only one character is removed per call, but Desenha calls this every frame, so longer
		// input shrinks until it passes. "12,5a" becomes "12.5a" and then "12.5". A lone "-" or
		// "." fails to parse and is removed, so entries must begin with a digit.
		if ((campo.Length > 0 && (!float.TryParse(campo, out tmp) || campo.Contains(" "))) || campo.Length > 6)
			campo = campo.Substring (0, campo.Length - 1);

		return campo;
	}
	
	/// <summary>
	/// Shortens a number to the first six characters of its string form, then returns its
	/// magnitude. For example, 161.29032 becomes 161.29, and -0.508 becomes "-0.508", which is cut
	/// to "-0.50" and returned as 0.5.
	/// </summary>
	public static float validaCampos(float campo)
	{
		string tmp = string.Empty + campo;
		
		while (tmp.Length > 6)
			tmp = tmp.Substring (0, tmp.Length - 1);
		
		campo = float.Parse (tmp);
		
		if (campo < 0)
			campo *= -1;
		
		return campo;
	}
	
	/// <summary>
	/// Exact float comparison against each stored measurement and its ×10, ×100 and ×1000
	/// multiples. The valor &gt; -1 test keeps empty fields (-1) from ever matching.
	/// </summary>
	public static bool verificaMedicao(float valor)
	{
		if (vet_medicoes.length > 0)
			for (int i = 0; i < vet_medicoes.length; i++)
				if (valor > -1 && (valor == Convert.ToSingle(vet_medicoes [i]) 
					|| valor == Convert.ToSingle(vet_medicoes [i]) * 10 || valor == Convert.ToSingle(vet_medicoes [i]) * 100 || valor == Convert.ToSingle(vet_medicoes [i]) * 1000))
					return true;
		
		return false;
	}
	
	/// <summary>
	/// Writes the three target powers as strings under relweq1..3; CarregarDados reads them back
	/// with the same keys.
	/// </summary>
	public static void SalvarDados()
	{
		level_main.geren_arq.SetValue ("relweq1", string.Empty + potencia_eq[0]);
		level_main.geren_arq.SetValue ("relweq2", string.Empty + potencia_eq[1]);
		level_main.geren_arq.SetValue ("relweq3", string.Empty + potencia_eq[2]);
	}
	
	/// <summary>
	/// When saved data exists, the menu, service order, simulation and target powers are saved
	/// first. Then every typed field and the measurement list are written, and FechaString and
	/// ToJson finish the output.
	/// </summary>
	public static void SalvarRelatorio()
	{
		if (geren_arquivos.json_global != null)
		{
			menu.SalvarDados();
			ordem_serv.SalvarDados();
			simulacao.SalvarDados();
			SalvarDados();
		}

		level_main.geren_arq.SetValue ("relr1I", r1_i);
		level_main.geren_arq.SetValue ("relr2I", r2_i);
		level_main.geren_arq.SetValue ("relr3I", r3_i);
		
		level_main.geren_arq.SetValue ("relr1V", r1_v);
		level_main.geren_arq.SetValue ("relr2V", r2_v);
		level_main.geren_arq.SetValue ("relr3V", r3_v);
		
		level_main.geren_arq.SetValue ("relrEq", r_eq);
		level_main.geren_arq.SetValue ("reliEq", i_eq);
		
		level_main.geren_arq.SetValue ("relr1", resistencias[0]);
		level_main.geren_arq.SetValue ("relr2", resistencias[1]);
		level_main.geren_arq.SetValue ("relr3", resistencias[2]);
		
		level_main.geren_arq.SetValue ("reltensao", tensao);
		
		// The measurement count goes under medindex so CarregarDados knows how many vetmed entries
		// to read. An empty list writes neither key.
		if (vet_medicoes != null && vet_medicoes.length > 0)
		{
			vet_save_medicoes = new string[vet_medicoes.length];
			
			for (int i = 0; i < vet_medicoes.length; i++)
				vet_save_medicoes[i] = string.Empty + vet_medicoes[i];
			
			level_main.geren_arq.SetValue ("vetmed", vet_save_medicoes);
			level_main.geren_arq.SetValue ("medindex", string.Empty + vet_save_medicoes.Length);
			
		}
		
		level_main.geren_arq.FechaString ();
		level_main.geren_arq.ToJson ();	
	}
	
	/// <summary>
	/// Runs the same steps and keys as SalvarRelatorio.
	/// </summary>
	public static void SalvarTudoRelatorio()
	{
		if (geren_arquivos.json_global != null)
		{
			menu.SalvarDados();
			ordem_serv.SalvarDados();
			simulacao.SalvarDados();
			SalvarDados();
		}
		
		level_main.geren_arq.SetValue ("relr1I", r1_i);
		level_main.geren_arq.SetValue ("relr2I", r2_i);
		level_main.geren_arq.SetValue ("relr3I", r3_i);
		
		level_main.geren_arq.SetValue ("relr1V", r1_v);
		level_main.geren_arq.SetValue ("relr2V", r2_v);
		level_main.geren_arq.SetValue ("relr3V", r3_v);
		
		level_main.geren_arq.SetValue ("relrEq", r_eq);
		level_main.geren_arq.SetValue ("reliEq", i_eq);
		
		level_main.geren_arq.SetValue ("relr1", resistencias[0]);
		level_main.geren_arq.SetValue ("relr2", resistencias[1]);
		level_main.geren_arq.SetValue ("relr3", resistencias[2]);
		
		level_main.geren_arq.SetValue ("reltensao", tensao);
		
		if (vet_medicoes != null && vet_medicoes.length > 0)
		{
			vet_save_medicoes = new string[vet_medicoes.length];
			
			for (int i = 0; i < vet_medicoes.length; i++)
				vet_save_medicoes[i] = string.Empty + vet_medicoes[i];
			
			level_main.geren_arq.SetValue ("vetmed", vet_save_medicoes);
			level_main.geren_arq.SetValue ("medindex", string.Empty + vet_save_medicoes.Length);
			
		}

		level_main.geren_arq.FechaString ();
		level_main.geren_arq.ToJson ();	
	}


	/// <summary>
	/// Restores the target powers, typed answers and measurement list from
	/// geren_arquivos.json_global, using the keys written by SalvarDados and SalvarRelatorio.
	/// </summary>
	public static void CarregarDados()
	{
		string resgate = null ;
		int valor = 0;
		
		for (int i = 0; i < potencia_eq.Length; i++)
		{
			resgate = level_main.geren_arq.GetValue ("relweq" + (i+1), geren_arquivos.json_global);
			// The target power is parsed directly, so each relweq key has to hold a number here.
			potencia_eq[i] = float.Parse (resgate);
			
			resistencias[i] = level_main.geren_arq.GetValue ("relr" + (i+1), geren_arquivos.json_global);
		}
		
		// Each answer array has three entries, one per level, read back by index.
		for (int i = 0; i < r1_i.Length; i++) 
		{
			r1_i[i] = level_main.geren_arq.GetValue ("relr1I", i, geren_arquivos.json_global);
			r2_i[i] = level_main.geren_arq.GetValue ("relr2I", i, geren_arquivos.json_global);
			r3_i[i] = level_main.geren_arq.GetValue ("relr3I", i, geren_arquivos.json_global);				
			r1_v[i] = level_main.geren_arq.GetValue ("relr1V", i, geren_arquivos.json_global);
			r2_v[i] = level_main.geren_arq.GetValue ("relr2V", i, geren_arquivos.json_global);
			r3_v[i] = level_main.geren_arq.GetValue ("relr3V", i, geren_arquivos.json_global);
			r_eq[i] = level_main.geren_arq.GetValue ("relrEq", i, geren_arquivos.json_global);
			i_eq[i] = level_main.geren_arq.GetValue ("reliEq", i, geren_arquivos.json_global);		
		}
		
		tensao = level_main.geren_arq.GetValue ("reltensao", geren_arquivos.json_global);
		
		resgate = level_main.geren_arq.GetValue ("medindex", geren_arquivos.json_global);
		
		// The measurement list is rebuilt only when medindex is an integer. Entries that do not
		// parse become -1, which verificaMedicao can never match.
		if (int.TryParse (resgate, out valor))
		{
			valor = int.Parse (resgate);
			vet_medicoes = new UnityScript.Lang.Array();
		
			float v_tmp = -1;
			
			if (valor > 0)
			{
				for (int i = 0; i < valor; i++)
				{
					resgate = level_main.geren_arq.GetValue ("vetmed", i, geren_arquivos.json_global);
					
					v_tmp = float.TryParse (resgate, out v_tmp) == false ? -1 : float.Parse (resgate);
					vet_medicoes.Add (v_tmp);
				}
			}
		}
	} 
	
	/// <summary>
	/// Draws the report every GUI pass: a dimmed backdrop, close icon and frame, then either the
	/// exercise 1 answer grid for the selected level or the exercise 2 letter, and finally the send
	/// or save button.
	/// </summary>
	public static void Desenha()
	{		
		float sx = jan_rc.x;
		float sy = jan_rc.y;		
		
		Res.mat_ui.SetPass(0);
		
		myGL.desenhaQuad (0,0, Screen.width, Screen.height, 3, Res.vet_cores[(int)cor_enum.PRETO_A0]);
		
		Res.vet_img[(int)img_enum.BTN_CLOSE].Draw((int)btn_close_jan_rc.x, (int)btn_close_jan_rc.y);
		myGL.desenhaJanela(jan_rc.x, jan_rc.y, jan_rc.width, jan_rc.height);
		
		// These settings change the shared GUI.skin label style; the alignment changed for the
		// button is restored at the end.
		GUI.skin.label.fontStyle = FontStyle.Bold;
		GUI.skin.label.fontSize = 18;
		GUI.skin.label.normal.textColor = Res.vet_cores[(int)cor_enum.BRANCO];
		
		Res.vet_img[(int)img_enum.ORDEM_SERV_ICO_JAN].Draw((int)(sx + 25), (int)(sy + 15));

		if (level_main.id_exercicio == 1)
			GUI.Label (new Rect(sx + 60, sy + 10, 500, 50), "RELATÓRIO DE MEDIÇÃO DA ESTUFA");
		else
			GUI.Label (new Rect(sx + 60, sy + 10, 500, 50), "ENTREGA DO PROJETO");

		myGL.desenhaQuad (sx, sy + 45, jan_rc.width, 1, 3, Res.vet_cores[(int)cor_enum.BRANCO]);

		if (level_main.id_exercicio == 1)
		{
			Res.mat_ui.SetPass(0);
			
			// The selected tab is filled with its level color (red, green, blue), and the others
			// get a half-transparent black overlay. Positions 265/390/515, 120 wide, match the hit
			// test in calc_mouse_item.
			if (id == 0)
				myGL.desenhaQuad (sx + 265, sy + 70, 120, 50, 0, Res.vet_cores[(int)cor_enum.VERMELHO]);
			
			if (id == 1)
				myGL.desenhaQuad (sx + 390, sy + 70, 120, 50, 0, Res.vet_cores[(int)cor_enum.VERDE_MEIO]);
			
			if (id == 2)
				myGL.desenhaQuad (sx + 515, sy + 70, 120, 50, 0, Res.vet_cores[(int)cor_enum.AZUL]);
			
			if (id != 0) myGL.desenhaQuad (sx + 265, sy + 70, 120, 50, 0, Res.vet_cores[(int)cor_enum.PRETO_A50]);
			if (id != 1) myGL.desenhaQuad (sx + 390, sy + 70, 120, 50, 0, Res.vet_cores[(int)cor_enum.PRETO_A50]);
			if (id != 2) myGL.desenhaQuad (sx + 515, sy + 70, 120, 50, 0, Res.vet_cores[(int)cor_enum.PRETO_A50]);
			
			Res.mat_ui.SetPass(0);
			
			// PARTE MAÍS LARGA
			myGL.desenhaQuad (sx + 30, sy + 100, jan_rc.width - 60, jan_rc.height - 260, 0, Res.vet_cores[(int)cor_enum.VERMELHO]);
			
			// The body panel takes the selected level's color, so the red base drawn just above
			// only shows for id 0.
			if (id == 0)
				myGL.desenhaQuad (sx + 30, sy + 100, jan_rc.width - 60, jan_rc.height - 260, 0, Res.vet_cores[(int)cor_enum.VERMELHO]);
			
			if (id == 1)
				myGL.desenhaQuad (sx + 30, sy + 100, jan_rc.width - 60, jan_rc.height - 260, 0, Res.vet_cores[(int)cor_enum.VERDE_MEIO]);
			
			if (id == 2)
				myGL.desenhaQuad (sx + 30, sy + 100, jan_rc.width - 60, jan_rc.height - 260, 0, Res.vet_cores[(int)cor_enum.AZUL]);
			
			myGL.desenhaQuad(sx + 30, sy + 140, jan_rc.width - 60, 1, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			myGL.desenhaQuad(sx + 30, sy + 180, jan_rc.width - 60, 1, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			myGL.desenhaQuad(sx + 30, sy + 220, jan_rc.width - 60, 1, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			
			myGL.desenhaQuad (sx + 263, sy + 100, 1, jan_rc.height - 357, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			myGL.desenhaQuad (sx + 387, sy + 100, 1, jan_rc.height - 357, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			myGL.desenhaQuad (sx + 513, sy + 100, 1, jan_rc.height - 357, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			
			GUI.skin.label.fontSize = 13;
			
			GUI.Label (new Rect(sx + 30, sy + 70, 500, 50), "NÍVEL DE POTÊNCIA DA ESTUFA");
			GUI.Label (new Rect(sx + 300, sy + 70, 200, 50), "NÍVEL 1");
			GUI.Label (new Rect(sx + 420, sy + 70, 200, 50), "NÍVEL 2");
			GUI.Label (new Rect(sx + 550, sy + 70, 200, 50), "NÍVEL 3");
			
			GUI.skin.label.fontSize = 15;
			
			GUI.Label (new Rect(sx + 60, sy + 110, 500, 50), "Resistências do sistema");
			GUI.Label(new Rect(sx + 290, sy + 110, 100, 50), "R1 (" + potencia_individual[0] + " W)"); 
			GUI.Label(new Rect(sx + 410, sy + 110, 100, 50), "R2 (" + potencia_individual[1] + " W)");
			GUI.Label(new Rect(sx + 550, sy + 110, 100, 50), "R3 (" + potencia_individual[2] + " W)");
			
			GUI.Label (new Rect(sx + 130, sy + 150, 500, 50), "I(A)");
			
			GUI.skin.settings.cursorColor = Res.vet_cores[(int)cor_enum.PRETO];
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 275, sy + 150, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			// Each field's text is passed through validaCampos as soon as GUI.TextField returns
			// it, so the stored string is already sanitized every frame. The 25-character limit is
			// then cut back to 6.
			r1_i[id] = GUI.TextField (new Rect(sx + 275, sy + 150, 100, 25), r1_i[id], 25, styleTxtField);
			
			r1_i[id] = validaCampos (r1_i[id]);
			
			Res.mat_ui.SetPass(0);
			GUI.SetNextControlName(r2_i[id]);
			
			myGL.desenhaQuad (sx + 395, sy + 150, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			r2_i[id] = GUI.TextField (new Rect(sx + 395, sy + 150, 100, 25), r2_i[id], 25, styleTxtField);
			r2_i[id] = validaCampos (r2_i[id]);
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 535, sy + 150, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			r3_i[id] = GUI.TextField (new Rect(sx + 535, sy + 150, 100, 25), r3_i[id], 25, styleTxtField);
			r3_i[id] = validaCampos (r3_i[id]);
			
			GUI.Label (new Rect(sx + 130, sy + 190, 500, 50), "U(V)");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 275, sy + 190, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			r1_v[id] = GUI.TextField (new Rect(sx + 275, sy + 190, 100, 25), r1_v[id], 25, styleTxtField);
			r1_v[id] = validaCampos (r1_v[id]);
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 395, sy + 190, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			r2_v[id] = GUI.TextField (new Rect(sx + 395, sy + 190, 100, 25), r2_v[id], 25, styleTxtField);
			r2_v[id] = validaCampos (r2_v[id]);
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 535, sy + 190, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			r3_v[id] = GUI.TextField (new Rect(sx + 535, sy + 190, 100, 25), r3_v[id], 25, styleTxtField);
			r3_v[id] = validaCampos (r3_v[id]);
			
			GUI.Label (new Rect(sx + 60, sy + 240, 500, 50), "Resistência equivalente no circuito (ohms):");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 350, sy + 240, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			// r_eq and i_eq are indexed by the selected tab, so each level keeps its own
			// equivalent answers.
			r_eq[id] = GUI.TextField (new Rect(sx + 350, sy + 240, 100, 25), r_eq[id], 25, styleTxtField);
			r_eq[id] = validaCampos (r_eq[id]);
			
			GUI.Label (new Rect(sx + 60, sy + 280, 500, 50), "Corrente equivalente no circuito (A):");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 310, sy + 280, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			i_eq[id] = GUI.TextField (new Rect(sx + 310, sy + 280, 100, 25), i_eq[id], 25, styleTxtField);
			i_eq[id] = validaCampos (i_eq[id]);
			
			GUI.Label (new Rect(sx + 30, sy + 320, 500, 50), "Valores das resistências (ohms):");
			
			GUI.Label (new Rect(sx + 30, sy + 355, 500, 50), "R de " + potencia_individual[0] + " W:");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 120, sy + 355, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			// The resistance and voltage fields are outside the per-level arrays, so they show the
			// same values on every tab.
			resistencias[0] = GUI.TextField (new Rect(sx + 120, sy + 355, 100, 25), resistencias[0], 25, styleTxtField);
			resistencias[0] = validaCampos (resistencias[0]);
			
			GUI.Label (new Rect(sx + 240, sy + 355, 500, 50), "R de " + potencia_individual[1] + " W:");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 330, sy + 355, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			resistencias[1] = GUI.TextField (new Rect(sx + 330, sy + 355, 100, 25), resistencias[1], 25, styleTxtField);
			resistencias[1] = validaCampos (resistencias[1]);
			
			GUI.Label (new Rect(sx + 460, sy + 355, 500, 50), "R de " + potencia_individual[2] + " W:");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 550, sy + 355, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			resistencias[2] = GUI.TextField (new Rect(sx + 550, sy + 355, 100, 25), resistencias[2], 25, styleTxtField);
			resistencias[2] = validaCampos (resistencias[2]);
			
			GUI.Label (new Rect(sx + 30, sy + 390, 500, 50), "Tensão aplicada no sistema (V):");
			
			Res.mat_ui.SetPass(0);
			myGL.desenhaQuad (sx + 250, sy + 390, 100, 25, 3, Res.vet_cores[(int)cor_enum.BRANCO]);
			tensao = GUI.TextField (new Rect(sx + 250, sy + 390, 100, 25), tensao, 25, styleTxtField);
			tensao = validaCampos (tensao);
		}
		else
		{
			GUI.skin.label.fontSize = 13;
			
			// The exercise 2 letter fills in the target powers, 220 or 127 V from
			// simulacao.val_tensao, the chosen resistors' ratings and ava_dados.nome_aluno.
			GUI.Label (new Rect(sx + 100, sy + 70, 500, 350), "Conforme solicitado na ordem de serviço 2, estou encaminhando o projeto de readequação do Protótipo da Estufa MX1 " +
				"com níveis de potência de " +  potencia_eq[0] + " W (1); " + 
				potencia_eq[1] + " W(2); " + 
				potencia_eq[2] + " W(3) para a tensão de " + (simulacao.val_tensao > 127 ? "220" : "127") + " V, utilizando as resistências " + 
				"dos modelos X1, X2 e X3 disponíveis no almoxarifado.\n\n" +
				"Este projeto utilizará as seguintes resistências:\n\n" +
				"-R1: " + potencia_resistencias[0] + " W;\n" +
				"-R2: " + potencia_resistencias[1] + " W;\n" +
				"-R3: " + potencia_resistencias[2] + " W;\n\n" +
				"Estas resistências fornecerão as potências especificadas para o Protótipo da Estufa MX1 " +
				"com variação máxima de 12% de diferença, para mais ou para menos.\n\n" +
				"Para sua aprovação.\n\n" + 
				"Atenciosamente,\n\n" +
				ava_dados.nome_aluno);
		}
		
		Res.mat_ui.SetPass(0);
		
		// The web player gets a plain red send button whose click is handled by Update through
		// calc_mouse_item. Other builds get the file manager's save button, which calls
		// SalvarRelatorio.
		if (Application.isWebPlayer)
		{
			myGL.desenhaQuad(enviaRect.x, enviaRect.y, enviaRect.width, enviaRect.height, 0, Res.vet_cores[(int)cor_enum.VERMELHO]);
			GUI.skin.label.fontSize = 15;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			
			if (level_main.id_exercicio == 1)
				GUI.Label (enviaRect, "Enviar Relatório");
			else
				GUI.Label(enviaRect, "Enviar Projeto");
			
		}
		else
			level_main.geren_arq.DesenhaBotaoSalvar(enviaRect, SalvarRelatorio);
	
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
	}
	
	/// <summary>
	/// Clears every typed answer for all three levels plus the voltage field; resistencias.Length
	/// (3) is also the length of the per-level arrays.
	/// </summary>
	public static void Reinicia()
	{
		for (int i = 0; i < resistencias.Length; i++)
		{
			r1_i[i] = string.Empty;
			r2_i[i] = string.Empty;
			r3_i[i] = string.Empty;
			
			r1_v[i] = string.Empty;
			r2_v[i] = string.Empty;
			r3_v[i] = string.Empty;
			
			r_eq[i]	= string.Empty;
			i_eq[i] = string.Empty;
			
			resistencias[i] = string.Empty;
		}
		
		tensao = string.Empty;
	}
}
