using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The multimeter display and burn rules on the exercise-1 series bench (Bancada), driven as gui
/// (dial, jacks) and the probe triggers do: set the fields, then imprimeLcd. Series nodes: supply
/// 0-3, R1 1-0, R2 2-1, R3 3-2. Jacks 0 COM, 1 VΩmA, 2 10A. Ranges: AC V {750, 200};
/// A {200µ, 2000µ, 20m, 200m, 10}; Ω {200, 2k, 20k, 200k, 2M}.
/// </summary>
public class RegrasMultimetro
{
	const enum_seletor_tipo V = enum_seletor_tipo.TENSAO_ALTERNADA, A = enum_seletor_tipo.CORRENTE, O = enum_seletor_tipo.RESISTENCIA;
	static peca_multimetro M { get { return simulacao.multimetro; } }
	static peca_base R1 { get { return simulacao.resistencia_1; } }
	static peca_base R2 { get { return simulacao.resistencia_2; } }
	static peca_base R3 { get { return simulacao.resistencia_3; } }
	static peca_base B { get { return simulacao.bateria; } }

	static string Mede(enum_seletor_tipo tipo, int pos, int plugPreto, int plugVerm, peca_base p0, int b0, peca_base p1, int b1)
	{
		M.seletor_tipo = tipo; M.seletor_pos = pos;
		M.plug_preto_pos = plugPreto; M.plug_verm_pos = plugVerm;
		M.peca_ponteira[0] = p0; M.id_bornes[0] = b0;
		M.peca_ponteira[1] = p1; M.id_bornes[1] = b1;
		M.imprimeLcd(simulacao.oCircuito);
		return M.lcd;
	}

	// The probes leave their terminals (testa_ponteira_multimetro.OnTriggerExit).
	static void Solta()
	{
		M.peca_ponteira[0] = M.peca_ponteira[1] = null;
		M.id_bornes[0] = M.id_bornes[1] = M.ponteira[0] = M.ponteira[1] = -1;
	}

	// A wire end leaves a part's terminal, as the part's Update marks it on the simulation copy.
	static void Desliga(peca_base peca, int borne)
	{
		peca.vet_nos[borne] = -1;
		peca.vet_bornes_conectados[borne] = false;
		simulacao.validaCkt(false);
	}

	static bool Mensagem(string texto) { return Cmsg.vet_msgs.Cast<Cmsg>().Any(m => m.msg == texto); }

	static void Perto(double esperado, string lcd, double tolerancia)
	{
		Assert.True(Math.Abs(double.Parse(lcd, CultureInfo.InvariantCulture) - esperado) < tolerancia, lcd + " vs " + esperado);
	}

	[Fact]
	public void Multimetro_VoltimetroFaixasELeitura()
	{
		Bancada.Monta(127, 0, 0, 0);

		// Across R1: logged as a measurement.
		string lcd = Mede(V, 0, 0, 1, R1, 0, R1, 1);
		Assert.Contains("Resultado da medida: " + lcd, level_main.relatorio);
		Assert.Equal(float.Parse(lcd, CultureInfo.InvariantCulture), (float)relatorio_medicao.vet_medicoes[relatorio_medicao.vet_medicoes.length - 1]);

		// Across the supply, on both ranges, either plug order: three digits get ".0".
		Assert.Equal("127.0", Mede(V, 0, 0, 1, B, 0, B, 1));
		Assert.Equal("127.0", Mede(V, 1, 1, 0, B, 0, B, 1));
		// Red plug in the 10 A jack, or both probes on one node: nothing.
		Assert.Equal("0.00", Mede(V, 0, 0, 2, B, 0, B, 1));
		Assert.Equal("0.00", Mede(V, 0, 0, 1, R1, 0, R2, 1));

		// 220 V is above the 200 V range and within the 750 V range.
		Bancada.Monta(220, 0, 0, 0);
		Assert.Equal("0.00", Mede(V, 1, 0, 1, B, 0, B, 1));
		Assert.False(M.verificaQueimado());
	}

	[Fact]
	public void Multimetro_AmperimetroFaixasEBornes()
	{
		Bancada.Monta(127, 0, 0, 0);
		double i = 127 / (Bancada.R(127, 20) + Bancada.R(127, 80) + Bancada.R(127, 140) + peca_base.R_ZERO);

		// The wire leaves R2's terminal 0 and the meter closes the gap between R2 and R3.
		// 10 A range in the 10 A jack: A with two decimals.
		Desliga(R2, 0);
		string lcd = Mede(A, 4, 0, 2, R2, 0, R3, 1);
		Assert.Matches(@"^0\.\d\d$", lcd);
		Perto(i, lcd, 0.011);
		Assert.True(peca_multimetro.teste_corrente);
		// Plugs the other way round, black in the 10 A or mA jack and red in COM: a reading.
		Assert.Equal(lcd, Mede(A, 4, 2, 0, R2, 0, R3, 1));
		Perto(1000 * i, Mede(A, 3, 1, 0, R2, 0, R3, 1), 1);
		// Above the 20 mA range: overrange.
		Assert.Equal("1   .", Mede(A, 2, 0, 1, R2, 0, R3, 1));
		// 10 A range with the red plug in the mA jack, mA range in the 10 A jack: no reading.
		Assert.Equal("0.00", Mede(A, 4, 0, 1, R2, 0, R3, 1));
		Assert.Equal("0.00", Mede(A, 3, 0, 2, R2, 0, R3, 1));
		Assert.False(M.verificaQueimado());
	}

	[Fact]
	public void Multimetro_OhmimetroFaixas()
	{
		Bancada.Monta(127, 0, 0, 2);
		// Both probes on one resistor read its value: R3 = 127²/180 W = 89.6 Ω on the 200 Ω range;
		// R1 = 127²/20 W = 806.45 Ω is over it, and in kΩ on the next ranges.
		Assert.Equal("89.60", Mede(O, 0, 0, 1, R3, 0, R3, 1));
		Assert.Equal("1   .", Mede(O, 0, 0, 1, R1, 0, R1, 1));
		Assert.Equal("0.806", Mede(O, 1, 0, 1, R1, 0, R1, 1));
		Assert.Equal("0.80", Mede(O, 2, 0, 1, R1, 0, R1, 1));
		Assert.Equal("0.8", Mede(O, 3, 0, 1, R1, 0, R1, 1));
		// A probe off its terminal: open circuit.
		Assert.Equal("1   .", Mede(O, 1, 0, 1, R1, 0, null, -1));

		// Supply off (peca_bateria.Update): across R1 + R2 the meter's 1 V test source is solved.
		Solta();
		B.vet_nos[0] = -1;
		B.vet_bornes_conectados[0] = false;
		Desliga(B, 1);
		double r12 = (Bancada.R(127, 20) + Bancada.R(127, 80)) / 1000;
		Assert.Equal((Math.Floor(r12 * 1000) / 1000).ToString("0.000", CultureInfo.InvariantCulture), Mede(O, 1, 0, 1, R1, 1, R2, 0));
		Assert.Equal("1   .", Mede(O, 0, 0, 1, R1, 1, R2, 0));
		// R2 lifted: no current through the gap R3-R1 is an open circuit, not 0 Ω.
		Desliga(R2, 0);
		Assert.Equal("1   .", Mede(O, 4, 0, 1, R3, 0, R1, 1));
		Assert.False(M.verificaQueimado());
	}

	[Fact]
	public void Multimetro_RegrasDeQueimaEMensagens()
	{
		Bancada.Monta(127, 0, 0, 2);

		// Ohmmeter on the terminals of the connected supply.
		simulacao.bateria.pai_desconectado = false;
		M.obj_ponteira[0] = M.obj_ponteira[1] = new GameObject("obj1");
		Assert.Equal("", Mede(O, 1, 0, 1, B, 0, B, 1));
		Assert.True(M.verificaQueimado());
		Assert.True(Mensagem("Ohmímetro perdeu precisão de leitura!"));
		Assert.True(Mensagem("Tentar medir resistência da fonte pode danificar o Ohmímetro!"));
		Assert.Contains("Queimou multímetro", level_main.relatorio);
		Assert.Equal(1, peca_multimetro.qtd_queimou);
		// A burnt meter shows and counts nothing until replaced ("Trocar Multímetro").
		Assert.Equal("", Mede(O, 0, 0, 1, R3, 0, R3, 1));
		Assert.Equal(1, peca_multimetro.qtd_queimou);
		M.setaQueimado(false);
		Solta();

		// The meter closes a loop with R3 alone: 127 V / 89.6 Ω = 1.42 A, over the 0.25 A of the mA jack.
		Desliga(R3, 1);
		Assert.Equal("", Mede(A, 3, 0, 1, R3, 1, R1, 1));
		Assert.True(Mensagem("Corrente excedeu o limite da escala."));
		Assert.Equal(2, peca_multimetro.qtd_queimou);
	}
}
