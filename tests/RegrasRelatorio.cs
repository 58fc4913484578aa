using System.Globalization;
using Xunit;
using static relatorio_medicao;

/// <summary>
/// The report: field cleaning (both validaCampos) and grading (FinalizarOs1, FinalizarOs2) on the
/// Bancada bench. Answers by Ohm's law: levels R1+R2+R3, R3 + R1||R2, and all in parallel.
/// </summary>
public class RegrasRelatorio
{
	const int T = 127;

	static string F(double x) { return x.ToString("0.###", CultureInfo.InvariantCulture); }

	// Every answer right, as the trainee types them (bench 127 V, resistor draws 0, 0, 0).
	static void RespondeCerto()
	{
		double r1 = Bancada.R(T, 20), r2 = Bancada.R(T, 80), r3 = Bancada.R(T, 140);
		double rp = r1 * r2 / (r1 + r2);
		double[] req = { r1 + r2 + r3, r3 + rp, 1 / (1 / r1 + 1 / r2 + 1 / r3) };
		double[][] vR = {
			new[] { T * r1 / req[0], T * r2 / req[0], T * r3 / req[0] },
			new[] { T * rp / req[1], T * rp / req[1], T * r3 / req[1] },
			new double[] { T, T, T } };
		tensao = F(T);
		resistencias = new[] { F(r1), F(r2), F(r3) };
		for (int j = 0; j < 3; j++)
		{
			r_eq[j] = F(req[j]);
			i_eq[j] = F(T / req[j]);
			r1_v[j] = F(vR[j][0]);
			r2_v[j] = F(vR[j][1]);
			r3_v[j] = F(vR[j][2]);
			r1_i[j] = F(vR[j][0] / r1);
			r2_i[j] = F(vR[j][1] / r2);
			r3_i[j] = F(vR[j][2] / r3);
		}
	}

	// Empties the first n answers of a group, array after array.
	static void Apaga(int n, params string[][] campos)
	{
		foreach (var c in campos)
			for (int j = 0; j < 3 && n > 0; j++, n--) c[j] = "";
	}

	static void Corrige(int erradasT, int erradasC, int erradasR, int queimas = 0)
	{
		RespondeCerto();
		Apaga(erradasT, r1_v, r2_v, r3_v);
		Apaga(erradasC, i_eq, r1_i, r2_i, r3_i);
		Apaga(erradasR, resistencias, r_eq);
		peca_multimetro.qtd_queimou = queimas;
		FinalizarOs1();
	}

	[Fact]
	public void Relatorio_LimpezaDosCampos()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Text fields: newline and '$' out, and one character cut per pass when the text holds a
		// space or is over 6 characters.
		Assert.Equal("34", validaCampos("3\n4$"));
		Assert.Equal("123456", validaCampos("1234567"));
		Assert.Equal("1", validaCampos("1 "));
		Assert.Equal("0.0123", validaCampos("0.0123"));
		// Expected values: cut to 6 characters (not rounded), sign dropped.
		Assert.Equal(12.345f, validaCampos(12.345678f));
		Assert.Equal(2.5f, validaCampos(-2.5f));
	}

	[Fact]
	public void Relatorio_NotasPorFaixaDeAcertos()
	{
		Bancada.Monta(T, 0, 0, 0);
		// (wrong voltage, current, resistance answers) -> correct counts, letters, final letter, percentage
		var casos = new (int t, int c, int r, string notas, string final, int media)[] {
			(0, 0, 0, "AAA", "A", 100),   // 10, 12, 6 of 10, 12, 6: 28 * 100 / 28
			(2, 2, 1, "BBB", "B", 82),    // 8, 10, 5: round(80 %) or more; 23 * 100 / 28
			(3, 3, 2, "CCC", "C", 71),    // 7, 9, 4: under 80 %; 20 * 100 / 28
			(5, 6, 3, "CCC", "C", 50),    // 5, 6, 3: half
			(6, 0, 0, "DAA", "D", 49),    // 4 voltages: under half; 22 -> 78 capped to 49
			(0, 7, 0, "ADA", "D", 49),    // 5 currents
			(0, 0, 4, "AAD", "D", 49) };  // 2 resistances
		foreach (var k in casos)
		{
			Corrige(k.t, k.c, k.r);
			string caso = k.t + "/" + k.c + "/" + k.r;
			Assert.True((10 - k.t, 12 - k.c, 6 - k.r) == (qtd_corretas_tensao, qtd_corretas_corrente, qtd_corretas_resistencia),
				caso + ": acertos " + qtd_corretas_tensao + "/" + qtd_corretas_corrente + "/" + qtd_corretas_resistencia);
			Assert.Equal(k.notas, avaliacao_tensao + avaliacao_corrente + avaliacao_resistencia);
			Assert.Equal(k.final, avaliacao_final);
			Assert.Equal(k.media, media_final);
			Assert.Contains("Resultado: " + (k.final == "A" || k.final == "B" ? "APTO" : "EM DESENVOLVIMENTO"), str_correc);
		}
	}

	[Fact]
	public void Relatorio_QueimaDoMultimetroELimitesDaMedia()
	{
		Bancada.Monta(T, 0, 0, 0);
		// All right but the meter burnt once: C, kept under 80 %.
		Corrige(0, 0, 0, 1);
		Assert.Equal(("C", 79), (avaliacao_final, media_final));
		Assert.Contains("Danificou o multímetro: 1 vezes Nota: C", str_correc);
		// Twice: D, under 50 %.
		Corrige(0, 0, 0, 2);
		Assert.Equal(("D", 49), (avaliacao_final, media_final));
		// 14 of 28 right (4 voltages: D): 50 % is not under 50 %, a D stays at most 49.
		Corrige(6, 4, 4);
		Assert.Equal(14, qtd_total_respostas);
		Assert.Equal(("D", 49), (avaliacao_final, media_final));
	}

	[Fact]
	public void Relatorio_Exercicio2PotenciasEQueimas()
	{
		Bancada.Monta(T, 0, 0, 0);
		// Three 100 Ω resistors rated 127 V: levels 300 Ω, 150 Ω, 33.3 Ω deliver
		// round(127²/R) = 54, 108 and 484 W.
		resistencias_teste = new float[] { 100, 100, 100 };
		tensao_resistencias = new float[] { 127, 127, 127 };
		// 48 W ± round(5.76) = 6 reaches 54: all three levels right.
		potencia_eq = new float[] { 48, 108, 484 };
		FinalizarOs2();
		Assert.Equal(("A", 100), (avaliacao_final, media_final));
		Assert.Contains("Resultado: APTO", str_correc);
		// 47 W ± 6 stops at 53: two levels right.
		potencia_eq[0] = 47;
		FinalizarOs2();
		Assert.Equal(("C", 70), (avaliacao_final, media_final));
		// A 220 V resistor at position 2 fails its level even with the right power.
		tensao_resistencias[1] = 220;
		FinalizarOs2();
		Assert.Equal(("D", 49), (avaliacao_final, media_final));
		potencia_eq[2] = 300;
		FinalizarOs2();
		Assert.Equal(("D", 0), (avaliacao_final, media_final));

		// Burns lower the letter of a right design: meter once C, twice D; a resistor once C, twice D.
		potencia_eq = new float[] { 48, 108, 484 };
		tensao_resistencias = new float[] { 127, 127, 127 };
		var queimas = new (int multimetro, int resistencia, string nota)[] { (1, 0, "C"), (2, 0, "D"), (0, 1, "C"), (0, 2, "D") };
		foreach (var q in queimas)
		{
			peca_multimetro.qtd_queimou = q.multimetro;
			peca_resistencia.qtd_queimou = q.resistencia;
			FinalizarOs2();
			Assert.Equal(q.nota, avaliacao_final);
		}
	}
}
