using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The exercise-1 bench as simulacao.Load builds it, without the scene: supply voltage and resistor
/// draws, a fresh multimeter, the three levels solved for the report (salvaRespostas), then the
/// series level solved with the supply on, as after level_main.TrocaCkt.
/// </summary>
static class Bancada
{
	public static void Monta(int tensao, int res1, int res2, int res3)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		level_main.vet_3d = new GameObject[5];
		level_main.id_exercicio = 1;
		level_main.relatorio = string.Empty;
		level_main.geren_arq = new geren_arquivos();
		geren_arquivos.str_arq = string.Empty;
		geren_arquivos.json_global = null;
		simulacao.fios_ckt_serie = simulacao.fios_ckt_misto = simulacao.fios_ckt_paralelo = new GameObject[0];
		simulacao.trocouCkt = false;
		simulacao.vet_nos_bateria = new int[2];
		simulacao.val_tensao = tensao;
		simulacao.val_res_1_sorteio = res1;
		simulacao.val_res_2_sorteio = res2;
		simulacao.val_res_3_sorteio = res3;
		simulacao.multimetro = new peca_multimetro("obj0");
		simulacao.multimetro.desconectado = true;
		peca_multimetro.qtd_queimou = 0;
		peca_resistencia.qtd_queimou = 0;
		Cmsg.vet_msgs.Clear();
		relatorio_medicao.Reinicia();
		relatorio_medicao.salvaRespostas();
		simulacao.cktSerie(true);
	}

	// Resistance of a bench resistor from its rating: R = V²/P (127 V parts up to 127 V).
	public static double R(int tensao, double watts)
	{
		double v = tensao <= 127 ? 127 : 220;
		return v * v / watts;
	}
}
