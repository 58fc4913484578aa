using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test per job of the program, run as the program runs it: the start program (example/'s
/// Inicio) builds the scenes and runs the player loop on the commands it reads (";" between them
/// here). Expected numbers come from the drawn supply and the parts' ratings (R = Vn²/P).
/// </summary>
public class Trabalhos
{
	const string W = "http://lms.example/estufa/estufa.html?id=";
	// Exercise 1 from the menu: the form with name and CPF, then level_main (work order open).
	const string FORM = "click Iniciar simulador;frames 1;click 559 347;type Maria Silva;click 559 377;type 12345678901";
	const string CADASTRO = FORM + ";click continuar;frames 2";
	const string FECHA = "click img/btn_close;frames 1";
	// Power on at the front panel, lid open, zoom on the resistors.
	const string LIGADA = FECHA + ";click zoom_frente_estufa;frames 1;click tomada_liga;frames 3;click img/bt_zoom_on;frames 1;click estufa_superior;frames 15;click zoom_resistencias;frames 1";
	// The multimeter's plugs into COM and V, its probes onto R3's terminals; the voltmeter at 200 V AC.
	const string PLUGS = "down 960 545;move 980 483;up 980 483;down 960 590;move 980 448;up 980 448";
	const string PONTAS_R3 = "down 800 545;move 545 270;up 545 270;frames 6;down 800 590;move 675 270;up 675 270;frames 6";
	const string VOLT_R3 = "click img/btn_multimetro_off;frames 1;" + PLUGS + ";click 931 276;" + PONTAS_R3;
	// "Concluir serviço" in the report: the explorer, a name, Salvar.
	const string SALVA = "click Concluir serviço;frames 1;click 554 539;type sessao1;click Salvar;frames 100";
	// Parts from the bench (slots 1 to 9) into the resistor slots 1 to 3.
	const string INSTALA = "down 117 703;move 210 320;up 210 320;frames 3;down 117 703;move 410 320;up 410 320;frames 3;down 117 703;move 610 320;up 610 320;frames 3";

	// The start program with its own draws, in a fresh folder (--dir) left when done.
	sealed class Sessao : IDisposable
	{
		readonly string origem = Directory.GetCurrentDirectory();
		public readonly string pasta = Directory.CreateTempSubdirectory("trabalhos_").FullName;
		readonly StringWriter saida = new StringWriter();

		public Sessao(int semente, params string[] args) { Inicia(semente, args); }

		public void Inicia(int semente, params string[] args)
		{
			UnityEngine.Random.seed = semente;
			Inicio.Inicia(args.Concat(new[] { "--dir", pasta }).ToArray());
		}

		// Each command must be understood and find what it names.
		public void Roda(string roteiro)
		{
			foreach (string l in roteiro.Split(';'))
				Assert.True(Inicio.Executa(l, saida), l + "\n" + saida);
		}

		// What the last frame drew and the log since the last screen; no script threw.
		public string Tela()
		{
			var w = new StringWriter();
			Inicio.Executa("screen", w);
			Assert.DoesNotContain("Exception:", w.ToString());
			return w.ToString();
		}

		public string Arquivo(string nome) { return File.ReadAllText(Path.Combine(pasta, nome)); }

		public void Dispose()
		{
			Directory.SetCurrentDirectory(origem);
			Directory.Delete(pasta, true);
		}
	}

	// The registration form's fields, which menu keeps protected.
	class Ficha : menu { public static string Campos { get { return nome + "|" + cpf + "|" + curso; } } }

	static double Vn { get { return simulacao.val_tensao <= 127 ? 127 : 220; } }

	// Ratings (W) of the exercise-1 resistors drawn.
	static double[] P
	{
		get
		{
			return new double[] { peca_resistencia.vet_val[0][simulacao.val_res_1_sorteio],
				peca_resistencia.vet_val[1][simulacao.val_res_2_sorteio], peca_resistencia.vet_val[2][simulacao.val_res_3_sorteio] };
		}
	}

	static double R(double watts) { return Vn * Vn / watts; }

	// Power levels of three parts rated p at the nominal voltage: series, mixed (R3 + R1||R2), parallel.
	static double[] Niveis(double[] p) { return new[] { 1 / (1 / p[0] + 1 / p[1] + 1 / p[2]), 1 / (1 / p[2] + 1 / (p[0] + p[1])), p[0] + p[1] + p[2] }; }

	static void Perto(double esperado, double real, double tol, string oque)
	{
		Assert.True(Math.Abs(real - esperado) <= tol, oque + ": " + real + " != " + esperado);
	}

	static double Visor() { return double.Parse(simulacao.multimetro.lcd, CultureInfo.InvariantCulture); }

	static string Num(double x, string formato) { return x.ToString(formato, CultureInfo.InvariantCulture); }

	[Fact]
	public void T01_MenuPrincipal()
	{
		using var s = new Sessao(1);
		string t = s.Tela();
		Assert.StartsWith("== level_load", t);
		foreach (string b in new[] { "Iniciar simulador", "Carregar arquivo", "Sair do simulador" })
			Assert.Contains("Button \"" + b + "\"", t);
		Assert.False(Player.quit);
		s.Roda("click Sair do simulador");
		Assert.True(Player.quit);
	}

	[Fact]
	public void T02_Cadastro()
	{
		using var s = new Sessao(2);
		s.Roda("click Iniciar simulador;frames 1;click continuar;frames 1");
		Assert.Contains("Label \"Por favor preencher o campo nome\\nPor favor preencher o campo cpf\\n\"", s.Tela());
		// A letter is dropped, the CPF stops at 11 digits; two deleted are too few.
		s.Roda("click 559 347;type Maria Silva;click 559 377;type 12a;frames 2;type 3456789012345;frames 1");
		Assert.Contains("TextField \"12345678901\"", s.Tela());
		s.Roda(@"type \b\b;click continuar;frames 1");
		Assert.Contains("Label \"Por favor preencher o campo cpf\\n\"", s.Tela());
		Assert.Equal("level_load", Application.loadedLevelName);
		s.Roda("click voltar;frames 1");
		Assert.Contains("Button \"Iniciar simulador\"", s.Tela());
		s.Roda("click Iniciar simulador;frames 1;click 559 377;type 01;click 559 407;type Eletrotécnica;click 559 437;type UO-1;"
			+ "click 559 467;type T1;click 559 497;type Prof. Souza;click 559 527;type Recife;click continuar;frames 2");
		Assert.Equal("level_main", Application.loadedLevelName);
		foreach (string campo in new[] { "\"nome\":\"Maria Silva\"", "\"cpf\":\"12345678901\"", "\"curso\":\"Eletrotécnica\"", "\"uo\":\"UO-1\"",
			"\"turma\":\"T1\"", "\"prof\":\"Prof. Souza\"", "\"cidade\":\"Recife\"" })
			Assert.Contains(campo, geren_arquivos.str_arq);
	}

	[Fact]
	public void T03_InicioDoExercicio()
	{
		using var s = new Sessao(3);
		s.Roda(CADASTRO);
		string t = s.Tela();
		Assert.Contains("Label \"Bem Vindo ao simulador de Protótipo Estufa MX1!\"", t);
		Assert.Contains("Label \"ORDEM DE SERVIÇO\"", t);
		Assert.InRange(simulacao.val_tensao, 120, 126);
		Assert.InRange(simulacao.val_res_1_sorteio, 0, 1);
		Assert.InRange(simulacao.val_res_2_sorteio, 0, 1);
		Assert.InRange(simulacao.val_res_3_sorteio, 0, 2);
		// The three levels solved: the currents through R1, R2 and R3.
		double v = simulacao.val_tensao;
		double[] r = P.Select(R).ToArray();
		double i = v / r.Sum(), im = v / (r[2] + r[0] * r[1] / (r[0] + r[1]));
		Correntes(relatorio_medicao.relatorioCircuitoSerie, i, i, i);
		Correntes(relatorio_medicao.relatorioCircuitoMisto, im * r[1] / (r[0] + r[1]), im * r[0] / (r[0] + r[1]), im);
		Correntes(relatorio_medicao.relatorioCircuitoParalelo, v / r[0], v / r[1], v / r[2]);
	}

	static void Correntes(circuito c, params double[] i)
	{
		string txt = c.correntes.getCorrentesTxt();
		for (int k = 0; k < 3; k++) {
			Match m = Regex.Match(txt, "IR" + (k + 1) + " = (\\S+) A");
			Assert.True(m.Success, txt);
			Perto(i[k], double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), 1e-4 * i[k], "IR" + (k + 1));
		}
	}

	[Fact]
	public void T04_OrdemDeServico()
	{
		using var s = new Sessao(4);
		s.Roda(CADASTRO);
		double[] n = Niveis(P);
		string t = s.Tela();
		Assert.Contains("Medir os parâmetros elétricos do protótipo do Modelo MX1", t);
		Assert.Contains("\"Tensão: 127 V \\n Níveis de potência da estufa:    1º - " + Math.Round(n[0]) + " W;    2º - " + Math.Round(n[1])
			+ " W;    3º - " + Math.Round(n[2]) + " W, ", t);
		s.Roda(FECHA);
		Assert.DoesNotContain("ORDEM DE SERVIÇO", s.Tela());
		s.Roda("click img/btn_ordem_serv_off;frames 1");
		Assert.Contains("Label \"ORDEM DE SERVIÇO\"", s.Tela());
	}

	[Fact]
	public void T05_Ajuda()
	{
		using var s = new Sessao(5);
		s.Roda(CADASTRO + ";" + FECHA + ";click img/btn_ajuda_off;frames 1");
		string t = s.Tela();
		Assert.Contains("Label \"AJUDA\"", t);
		Assert.Contains("Label \"Procure o manual em PDF na pasta de instalação.\"", t);
		s.Roda(FECHA);
		Assert.DoesNotContain("AJUDA", s.Tela());
		// In the web build the link runs the page script that opens the tutorial.
		s.Inicia(5, "--web", W + "1");
		s.Roda(FECHA + ";click img/btn_ajuda_off;frames 1;click Clique aqui para acessar o manual.;frames 1");
		Assert.Contains("log: ExternalEval var jan=window.open('../ue1/tutorial1.html'", s.Tela());
	}

	[Fact]
	public void T06_ControlesDaBancada()
	{
		using var s = new Sessao(6);
		// The resistor zoom is reachable only with the lid open.
		s.Roda(CADASTRO + ";" + FECHA + ";click zoom_resistencias;frames 1");
		Assert.StartsWith("== level_main (camera_main)", s.Tela());
		s.Roda("click estufa_superior;frames 15;click zoom_resistencias;frames 1");
		Assert.StartsWith("== level_main (camera_estufa)", s.Tela());
		// The pointer straight from R1 (obj2) onto R2 (obj3): the part under it follows.
		s.Roda("move 200 270;move 400 270");
		Assert.Equal(3, barra_superior.peca.id);
		s.Roda("click img/bt_zoom_on;frames 1;click tomada;frames 1");
		Assert.StartsWith("== level_main (camera_tomada)", s.Tela());
		// A voltmeter across R3: R3's share of the supply in series and mixed, all of it in parallel.
		s.Roda("click img/bt_zoom_on;frames 1;click zoom_resistencias;frames 1;" + VOLT_R3
			+ ";click img/bt_zoom_on;frames 1;click zoom_frente_estufa;frames 1;click tomada_liga;frames 6");
		string t = s.Tela();
		Assert.StartsWith("== level_main (camera_frente_estufa)", t);
		Assert.Contains("Label \"" + simulacao.multimetro.lcd + "\"", t);
		double v = simulacao.val_tensao;
		double[] p = P;
		Perto(v / p[2] / (1 / p[0] + 1 / p[1] + 1 / p[2]), Visor(), 0.011, "série");
		s.Roda("click seletor_misto;frames 10");
		Perto(v / p[2] / (1 / p[2] + 1 / (p[0] + p[1])), Visor(), 0.011, "misto");
		s.Roda("click seletor_paralelo;frames 10");
		Perto(v, Visor(), 0.11, "paralelo");
		s.Roda("click tomada_desliga;frames 6");
		Assert.Equal("0.00", simulacao.multimetro.lcd);
		s.Roda("click tomada_liga;frames 6");
		Perto(v, Visor(), 0.11, "religada");
		s.Roda("click img/bt_zoom_on;frames 1;click estufa_superior;frames 15");
		Assert.False(barra_superior.retirou_estufa);
		Assert.StartsWith("== level_main (camera_main)", s.Tela());
	}

	[Fact]
	public void T07_Multimetro()
	{
		using var s = new Sessao(7);
		s.Roda(CADASTRO + ";" + LIGADA + ";" + VOLT_R3);
		double v = simulacao.val_tensao, r3 = R(P[2]), soma = P.Sum(R);
		// Current: the wire end on R3 lifted, the black probe onto it (the meter bridges the gap), 200 mA.
		s.Roda("click fio_7_0;frames 15;down 800 545;move 675 235;up 675 235;frames 6;click 950 349;frames 1");
		Perto(1000 * v / soma, Visor(), 0.005 * 1000 * v / soma, "corrente (mA)");
		// Resistance: dial off, the wire back, the black probe back on R3, 2 kΩ.
		s.Roda("click 889 261;click fio_7_0;frames 15;down 800 545;move 545 270;up 545 270;frames 6;click 871 388;frames 1");
		Perto(r3 / 1000, Visor(), 0.0011, "R3 (kΩ)");
		// Across R2 and R3 of the live circuit the ohmmeter is damaged; "Trocar Multímetro" replaces it.
		s.Roda("down 800 545;move 475 270;up 475 270;frames 6");
		Assert.Contains("Label \"Ohmímetro perdeu precisão de leitura.\"", s.Tela());
		Assert.Equal(1, peca_multimetro.qtd_queimou);
		s.Roda("click Trocar Multímetro;frames 2");
		Assert.False(simulacao.multimetro.verificaQueimado());
		// The ammeter across R3 of the closed circuit burns.
		s.Roda(PLUGS + ";click 950 349;" + PONTAS_R3);
		Assert.Contains("Label \"Amperímetro Queimou!\"", s.Tela());
		Assert.Equal(2, peca_multimetro.qtd_queimou);
	}

	[Fact]
	public void T08_RelatorioEEntrega()
	{
		using var s = new Sessao(8);
		s.Roda(CADASTRO + ";" + FECHA + ";click img/bt_finaliza_on;frames 1");
		double v = simulacao.val_tensao;
		double[] r = P.Select(R).ToArray();
		double r12 = r[0] * r[1] / (r[0] + r[1]);
		// Right answers: the series current (typed "0,123a", cleaned), the supply, R3, and on the
		// level-2 tab R1's voltage.
		string i = Num(v / r.Sum(), "0.000"), u = Num(v * r12 / (r12 + r[2]), "0.00");
		s.Roda("click 345 292;type " + i.Replace('.', ',') + "a;frames 3;click 320 532;type " + v + ";click 620 497;type " + Num(r[2], "0.0")
			+ ";click 480 212;frames 1;click 345 332;type " + u + ";click 355 212;frames 1");
		Assert.Contains("TextField \"" + i + "\"", s.Tela());
		Assert.Equal(u, relatorio_medicao.r1_v[1]);
		s.Roda("click Concluir serviço;frames 1");
		Assert.Contains("Label \"SALVAR ARQUIVO\"", s.Tela());
		s.Roda("click 554 539;type sessao1;click Salvar;frames 100");
		// 4 of 28 right: D, 14 %.
		string t = s.Tela();
		Assert.Contains("Label \"Quantidade Tensão: 2 = D\"", t);
		Assert.Contains("Label \"Quantidade Corrente: 1 = D\"", t);
		Assert.Contains("Label \"Quantidade Resistência: 1 = D\"", t);
		Assert.Contains("Label \"Resultado Final: D Média Final:14\"", t);
		Assert.Contains("\"relr1I\":[\"" + i + "\",\"\",\"\"]", s.Arquivo("sessao1.dat"));
		Assert.Contains("- Rede: " + v + " V - Acertou", relatorio_medicao.str_correc);
		Assert.Contains("<title>Relatório - Estufa: Medição Multímetro</title>", s.Arquivo("relessim.html"));
		// Again with R1 answered, over the same name: Não saves beside it, Cancelar nothing, Sim over it.
		s.Roda("click img/bt_finaliza_on;frames 1;click 190 497;type " + Num(r[0], "0.0") + ";click Concluir serviço;frames 1;click sessao1.dat;click Salvar;frames 2");
		Assert.Contains("Você deseja substituir o arquivo \"sessao1.dat\"?", s.Tela());
		s.Roda("click Não;frames 2");
		Assert.Contains("log: Error: Não salve por cima", s.Tela());
		Assert.Contains("\"relr1\":\"" + Num(r[0], "0.0") + "\"", s.Arquivo("esfsim_1.dat"));
		Assert.Contains("\"relr1\":\"\"", s.Arquivo("sessao1.dat"));
		s.Roda("click Salvar;frames 2;click Cancelar;frames 2");
		Assert.Equal(new[] { "esfsim_1.dat", "relessim.html", "sessao1.dat" }, Directory.GetFiles(s.pasta).Select(Path.GetFileName).OrderBy(n => n));
		Assert.Contains("\"relr1\":\"\"", s.Arquivo("sessao1.dat"));
		s.Roda("click Salvar;frames 2;click Sim;frames 100");
		Assert.Contains("\"relr1\":\"" + Num(r[0], "0.0") + "\"", s.Arquivo("sessao1.dat"));
		Assert.Contains("Label \"Resultado Final: D Média Final:17\"", s.Tela());
	}

	[Fact]
	public void T09_CarregarSessao()
	{
		using var s = new Sessao(9);
		s.Roda(FORM + ";click 559 407;type Eletrotécnica;click continuar;frames 2;" + LIGADA + ";" + VOLT_R3);
		float lido = (float)Visor();
		s.Roda("click img/bt_finaliza_on;frames 1;click 345 292;type 0.1;" + SALVA);
		var sorteio = (simulacao.val_tensao, simulacao.val_res_1_sorteio, simulacao.val_res_2_sorteio, simulacao.val_res_3_sorteio);
		float[] niveis = relatorio_medicao.potencia_eq.ToArray();
		float[] medidas = relatorio_medicao.vet_medicoes.Cast<object>().Select(Convert.ToSingle).ToArray();
		Assert.Contains(lido, medidas);
		// A new start with other draws; the saved file is listed and chosen.
		s.Inicia(90);
		s.Roda("click Carregar arquivo;frames 1");
		Assert.Contains("Button \"sessao1.dat\"", s.Tela());
		s.Roda("click sessao1.dat;click Carregar;frames 2");
		Assert.Equal("level_main", Application.loadedLevelName);
		Assert.Equal(sorteio, (simulacao.val_tensao, simulacao.val_res_1_sorteio, simulacao.val_res_2_sorteio, simulacao.val_res_3_sorteio));
		Assert.Equal(niveis, relatorio_medicao.potencia_eq);
		Assert.Equal("0.1", relatorio_medicao.r1_i[0]);
		Assert.Equal(medidas, relatorio_medicao.vet_medicoes.Cast<object>().Select(Convert.ToSingle));
		Assert.Equal("Maria Silva|12345678901|Eletrotécnica", Ficha.Campos);
	}

	[Fact]
	public void T10_Sair()
	{
		using var s = new Sessao(10);
		s.Roda(CADASTRO + ";" + FECHA + ";click img/bt_finaliza_on;frames 1;click 320 532;type 127");
		Assert.NotEqual("", geren_arquivos.str_arq);
		geren_arquivos geren = menu.geren_arq;
		s.Roda("click img/bt_sair_off;frames 2");
		Assert.Contains("Button \"Iniciar simulador\"", s.Tela());
		// The menu scene's second menu object, destroyed at once, leaves the file manager in place.
		Assert.Same(geren, menu.geren_arq);
		Assert.Equal("level_load", Application.loadedLevelName);
		Assert.Equal(("", null, ""), (geren_arquivos.str_arq, geren_arquivos.json_global, relatorio_medicao.tensao));
		// In the web build the exit icon grades and sends the work instead.
		s.Inicia(10, "--web", W + "1");
		s.Roda(FECHA + ";click img/bt_sair_off;frames 100");
		string t = s.Tela();
		Assert.Equal("level_main", Application.loadedLevelName);
		Assert.Contains("Label \"Resultado Final: D Média Final:0\"", t);
		Assert.Contains("log: ExternalCall api.LMSCommit(\"\")", t);
		Assert.Contains("log: ExternalCall fecha(\"teste\")", t);
	}

	[Fact]
	public void T11_DespejoDepuracao()
	{
		using var s = new Sessao(11);
		s.Roda(CADASTRO);
		Assert.DoesNotContain("str_arq", s.Tela());
		s.Roda("key D");
		string t = s.Tela();
		Assert.Contains("\"simtensao\":\"" + simulacao.val_tensao + "\",\"simres1\":\"" + simulacao.val_res_1_sorteio + "\",\"simres2\":\""
			+ simulacao.val_res_2_sorteio + "\",\"simres3\":\"" + simulacao.val_res_3_sorteio + "\"", t);
	}

	[Fact]
	public void T12_WebERelatorioAoLms()
	{
		using var s = new Sessao(12, "--web", W + "1");
		string t = s.Tela();
		Assert.StartsWith("== level_main", t);
		Assert.Contains("log: ExternalCall api.LMSInitialize(\"\")", t);
		Assert.Contains("log: ExternalEval GetUnity().SendMessage('/camera_main','setRelHasLinebreaks'", t);
		Assert.Contains("=='estufa_1'", t);
		Assert.Contains("Label \"Bem Vindo ao simulador de Eletrotécnica!\"", t);
		// Two right answers (the series current and the supply) of 28: 7 %, under the mastery of 80.
		double v = simulacao.val_tensao;
		s.Roda(FECHA + ";click img/bt_finaliza_on;frames 1;click 345 292;type " + Num(v / P.Sum(R), "0.000") + ";click 320 532;type " + v
			+ ";click Enviar Relatório;frames 100");
		t = s.Tela();
		Assert.Contains("log: ExternalCall api.LMSSetValue(\"cmi.core.session_time\", \"00:00:", t);
		Assert.Contains("log: ExternalCall api.LMSSetValue(\"cmi.objectives.0.score.raw\", \"7.00\")", t);
		Assert.Contains("log: ExternalCall api.LMSSetValue(\"cmi.objectives.0.status\", \"failed\")", t);
		Assert.Contains("log: ExternalCall api.LMSSetValue(\"cmi.comments\", \"<div", t);
		Assert.Contains("Rede: " + v + " V - <font color=\"green\">&radic;</font>", t);
		Assert.Contains("log: ExternalCall api.LMSCommit(\"\")", t);
	}

	[Fact]
	public void T13_JanelaDePecas()
	{
		using var s = new Sessao(13, "--web", W + "2");
		s.Roda(FECHA + ";click img/btn_peca_off;frames 1");
		string t = s.Tela();
		foreach (string x in new[] { "PEÇAS", "X1", "X2", "X3", "127 V", "220 V", "25 W", "50 W", "X1: RESISTENCIA 25 W 127 V" })
			Assert.Contains("Label \"" + x + "\"", t);
		s.Roda("click Adicionar à bancada;frames 1;click X2;click 220 V;click 100 W;frames 1");
		t = s.Tela();
		Assert.Contains("Label \"75 W\"", t);
		Assert.Contains("Label \"X2: RESISTENCIA 100 W 220 V\"", t);
		s.Roda("click Adicionar à bancada;frames 1");
		var itens = bancada.vet_itens.Cast<peca_resistencia>().ToArray();
		Assert.Equal(new[] { "RESISTENCIA 25 W 127 V", "RESISTENCIA 100 W 220 V" }, itens.Select(p => p.to_str()));
		Perto(127 * 127 / 25.0, itens[0].val_resistencia, 0.01, "X1");
		Perto(220 * 220 / 100.0, itens[1].val_resistencia, 0.01, "X2");
	}

	[Fact]
	public void T14_BancadaEPosicoes()
	{
		using var s = new Sessao(14);
		// An exercise-2 session on a 218 V supply.
		File.WriteAllText(Path.Combine(s.pasta, "ex2.dat"), "{\"nome\":\"Maria Silva\",\"cpf\":\"12345678901\",\"curso\":\"\",\"uo\":\"\",\"turma\":\"\",\"prof\":\"\",\"cidade\":\"\","
			+ "\"dt_ini\":\"14/12/2026 09:36:01\",\"simtensao\":\"218\",\"simres1\":\"0\",\"simres2\":\"0\",\"simres3\":\"0\",\"relweq1\":\"23\",\"relweq2\":\"69\",\"relweq3\":\"280\","
			+ "\"id\":\"2\",\"relr1I\":[\"\",\"\",\"\"],\"relr2I\":[\"\",\"\",\"\"],\"relr3I\":[\"\",\"\",\"\"],\"relr1V\":[\"\",\"\",\"\"],\"relr2V\":[\"\",\"\",\"\"],\"relr3V\":[\"\",\"\",\"\"],"
			+ "\"relrEq\":[\"\",\"\",\"\"],\"reliEq\":[\"\",\"\",\"\"],\"relr1\":\"\",\"relr2\":\"\",\"relr3\":\"\",\"reltensao\":\"\"}");
		s.Roda("click Carregar arquivo;frames 1;click ex2.dat;click Carregar;frames 2;" + FECHA + ";click img/btn_peca_off;frames 1;"
			+ "click X1;click 127 V;click 25 W;click Adicionar à bancada;frames 1;click X2;click 220 V;click 100 W;click Adicionar à bancada;frames 1;"
			+ "click X3;click 200 W;click Adicionar à bancada;frames 1;" + FECHA + ";click estufa_superior;frames 15;click zoom_resistencias;frames 1;" + INSTALA);
		Assert.Equal(0, bancada.vet_itens.length);
		Assert.Contains("-Instalou uma resistencia de " + 127 * 127 / 25f + " Ω", level_main.relatorio);
		for (int k = 1; k <= 3; k++) {
			Assert.Equal(1, GameObject.Find("pos_resistencia_" + k).transform.childCount);
			Assert.Contains("-Instalou uma resistencia de ", level_main.relatorio.Split('\n').First(l => l.EndsWith("na posição pos_resistencia_" + k)));
		}
		// Power on: current flows and the 127 V part on 218 V burns.
		s.Roda("click img/bt_zoom_on;frames 1;click zoom_frente_estufa;frames 1;click tomada_liga;frames 5");
		string t = s.Tela();
		Assert.Contains("Label \"Resistência Queimou!\"", t);
		Assert.Contains("Label \"Instalar uma resisência de 127V em uma rede de 220V danifica a resistência.\"", t);
		Assert.Equal(1, peca_resistencia.qtd_queimou);
		// Slots 1 (burnt: dropped) and 2 (back to the bench) emptied.
		s.Roda("click img/bt_zoom_on;frames 1;click zoom_resistencias;frames 1;down 210 270;move 150 500;move 117 703;up 117 703;frames 3;"
			+ "down 410 270;move 150 500;move 117 703;up 117 703;frames 3");
		Assert.Equal(new[] { "RESISTENCIA 100 W 220 V" }, bancada.vet_itens.Cast<peca_base>().Select(p => p.to_str()));
		Assert.Contains("-Removeu a peça RESISTENCIA que estava na posição pos_resistencia_2\n", level_main.relatorio);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { 1, 2, 3 }.Select(k => GameObject.Find("pos_resistencia_" + k).transform.childCount));
		// A drag from an empty bench slot installs nothing.
		s.Roda("down 183 703;move 210 320;up 210 320;frames 3");
		Assert.Equal(0, GameObject.Find("pos_resistencia_1").transform.childCount);
		s.Tela();
	}

	[Fact]
	public void T15_EntregaDoProjeto()
	{
		using var s = new Sessao(15, "--web", W + "2");
		double[] pedido = Niveis(P).Select(x => Math.Round(x)).ToArray();
		// The warehouse choice (one rating per model) that meets the most levels within 12 %.
		double[][] almox = { new double[] { 25, 50 }, new double[] { 75, 100 }, new double[] { 150, 200 } };
		Func<double[], bool[]> acerta = p => Niveis(p).Select((n, k) => Math.Abs(Math.Round(n) - pedido[k]) <= Math.Round(0.12 * pedido[k])).ToArray();
		double[] c = (from a in almox[0] from b in almox[1] from d in almox[2] select new[] { a, b, d }).OrderBy(p => -acerta(p).Count(x => x)).First();
		bool[] ok = acerta(c);
		int vn = (int)Vn;
		s.Roda(FECHA + ";click img/btn_peca_off;frames 1;click X1;click " + vn + " V;click " + c[0] + " W;click Adicionar à bancada;frames 1;click X2;click "
			+ c[1] + " W;click Adicionar à bancada;frames 1;click X3;click " + c[2] + " W;click Adicionar à bancada;frames 1;" + FECHA
			+ ";click estufa_superior;frames 15;click zoom_resistencias;frames 1;" + INSTALA + ";click img/bt_finaliza_on;frames 1");
		string t = s.Tela();
		Assert.Contains("Label \"ENTREGA DO PROJETO\"", t);
		Assert.Contains("níveis de potência de " + pedido[0] + " W (1); " + pedido[1] + " W(2); " + pedido[2] + " W(3) para a tensão de " + vn + " V", t);
		Assert.Contains("-R1: " + c[0] + " W;\\n-R2: " + c[1] + " W;\\n-R3: " + c[2] + " W;", t);
		s.Roda("click Enviar Projeto;frames 100");
		t = s.Tela();
		Assert.Contains("Label \"Potências Acertou: 1-" + ok[0] + ";  2-" + ok[1] + ";  3-" + ok[2] + "\"", t);
		int nota = new[] { 0, 49, 70, 100 }[ok.Count(x => x)];
		Assert.Contains("log: ExternalCall api.LMSSetValue(\"cmi.objectives.0.score.raw\", \"" + nota + ".00\")", t);
		Assert.Contains("log: ExternalCall api.LMSSetValue(\"cmi.objectives.0.status\", \"" + (nota >= 80 ? "passed" : "failed") + "\")", t);
		Assert.Contains("log: ExternalCall api.LMSCommit(\"\")", t);
	}

	[Fact]
	public void T16_Circuito()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var w = new StringWriter();
		Inicio.Executa("circuito V 1 0 1 12 | R 2 1 2 1k | R 3 2 0 2k | R 4 2 0 2k", w);
		string t = w.ToString();
		Assert.Contains("\nR 2 1 2 1000\n", t);
		Assert.Contains("O elemento R3 é um resistor, está entre os nós 2 e 0,e possui valor 2000 Ω.", t);
		// 12 V across 1k in series with 2k || 2k (+ end at ground): node 1 at -12 V, node 2 at -6 V,
		// 6 mA through R2 and 3 mA through R3 and R4.
		Func<string, double> le = x => double.Parse(Regex.Match(t, "\n" + x + " = (\\S+?) ?[VA]").Groups[1].Value, CultureInfo.InvariantCulture);
		Perto(-12, le("V1"), 1e-4, "V1");
		Perto(-6, le("V2"), 1e-4, "V2");
		Perto(0.006, le("IR2"), 1e-7, "IR2");
		Perto(0.003, le("IR3"), 1e-7, "IR3");
		Perto(0.003, le("IR4"), 1e-7, "IR4");
		w = new StringWriter();
		Inicio.Executa("circuito X 1 0", w);
		Assert.Equal("erro: ERRO: entrada 'X 1 0' inválida\n", w.ToString());
	}
}
