using System;
using System.Globalization;
using System.IO;
using Xunit;

/// <summary>
/// The session record: built by the form, the bench and the report (SetValue, FechaString), written
/// through Arquivo to the chosen file, read back by LoadArq and restored by each CarregarDados.
/// A subclass of menu, to type the form's protected fields.
/// </summary>
public class RegrasArquivo : menu, IDisposable
{
	readonly string pasta = Path.Combine(Path.GetTempPath(), "regras_" + Guid.NewGuid().ToString("N"));

	public RegrasArquivo()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Directory.CreateDirectory(pasta);
		level_main.geren_arq = geren_arq = new geren_arquivos();
		geren_arq.Inicializa();
		geren_arquivos.arquivo.explorador.pasta_arq = pasta;
		Arquivo.save_name = "sessao.dat";
		level_main.id_exercicio = 1;
	}

	public void Dispose() { Directory.Delete(pasta, true); }

	// A session up to the report: form, bench draws, requested powers, some answers.
	static void Sessao()
	{
		nome = "José da Silva"; cpf = "12345678901"; curso = "Eletrotécnica"; uo = "SP-01";
		turma = "T2"; professor = "Maria"; cidade = "Campinas";
		Assert.False(SalvarDados());
		simulacao.val_tensao = 219; simulacao.val_res_1_sorteio = 1; simulacao.val_res_2_sorteio = 0; simulacao.val_res_3_sorteio = 2;
		simulacao.SalvarDados();
		relatorio_medicao.potencia_eq = new float[] { 14, 58, 240 };
		relatorio_medicao.SalvarDados();
		relatorio_medicao.Reinicia();
		relatorio_medicao.tensao = "219"; relatorio_medicao.r1_v[0] = "91.17"; relatorio_medicao.r2_i[2] = "0.63";
		relatorio_medicao.r_eq[1] = "276.4"; relatorio_medicao.resistencias[2] = "89.6";
		relatorio_medicao.vet_medicoes = new UnityScript.Lang.Array();
	}

	// Back to the main menu: nothing of the session is left in memory.
	static void Esquece()
	{
		geren_arq.Reinicia();
		nome = cpf = curso = uo = turma = professor = cidade = "";
		simulacao.val_tensao = simulacao.val_res_1_sorteio = simulacao.val_res_2_sorteio = simulacao.val_res_3_sorteio = -1;
		relatorio_medicao.potencia_eq = new float[3];
		relatorio_medicao.Reinicia();
		relatorio_medicao.vet_medicoes = new UnityScript.Lang.Array();
	}

	// "Carregar arquivo": the chosen file into json_global, then each module takes its part.
	static void Carrega()
	{
		geren_arq.LoadArq();
		Assert.NotNull(geren_arquivos.json_global);
		simulacao.CarregarDados();
		relatorio_medicao.CarregarDados();
		CarregarDados();
	}

	[Fact]
	public void Arquivo_SalvarECarregarSessao()
	{
		Sessao();
		relatorio_medicao.vet_medicoes.Add(91.17f);
		relatorio_medicao.vet_medicoes.Add(-1f);
		relatorio_medicao.SalvarRelatorio();
		geren_arq.SalvaArquivo();
		// "Não" at the overwrite prompt writes the same record under a numbered name beside it;
		// the HTML report takes no number.
		Arquivo._numSave = 3;
		geren_arq.SalvaArquivo("", "esfsim_", "dat");
		Assert.Equal(File.ReadAllText(Path.Combine(pasta, "sessao.dat")), File.ReadAllText(Path.Combine(pasta, "esfsim_3.dat")));
		geren_arq.SalvaArquivo("<html></html>", "relessim", "html");
		Assert.Equal("<html></html>", File.ReadAllText(Path.Combine(pasta, "relessim.html")));

		Esquece();
		Carrega();
		Assert.Equal(("José da Silva", "12345678901", "Eletrotécnica", "SP-01", "T2", "Maria", "Campinas"), (nome, cpf, curso, uo, turma, professor, cidade));
		Assert.Equal((219, 1, 0, 2), (simulacao.val_tensao, simulacao.val_res_1_sorteio, simulacao.val_res_2_sorteio, simulacao.val_res_3_sorteio));
		Assert.Equal(new float[] { 14, 58, 240 }, relatorio_medicao.potencia_eq);
		Assert.Equal("219", relatorio_medicao.tensao);
		Assert.Equal(new[] { "91.17", "", "" }, relatorio_medicao.r1_v);
		Assert.Equal(new[] { "", "", "0.63" }, relatorio_medicao.r2_i);
		Assert.Equal(new[] { "", "276.4", "" }, relatorio_medicao.r_eq);
		Assert.Equal(new[] { "", "", "89.6" }, relatorio_medicao.resistencias);
		Assert.Equal(2, relatorio_medicao.vet_medicoes.length);
		Assert.Equal(91.17f, (float)relatorio_medicao.vet_medicoes[0]);
		Assert.Equal(-1f, (float)relatorio_medicao.vet_medicoes[1]);
	}

	[Fact]
	public void Arquivo_SalvarDeNovoDepoisDeVoltar()
	{
		Sessao();
		// "Concluir serviço" with no measurement yet, then "Voltar" in the explorer: nothing written.
		relatorio_medicao.SalvarRelatorio();
		// A measurement and an answer more, then "Concluir serviço" again, and the file is saved.
		relatorio_medicao.vet_medicoes.Add(13.02f);
		relatorio_medicao.r3_v[0] = "13.02";
		relatorio_medicao.SalvarRelatorio();
		geren_arq.SalvaArquivo();

		Esquece();
		Carrega();
		Assert.Equal("13.02", relatorio_medicao.r3_v[0]);
		Assert.Equal(1, relatorio_medicao.vet_medicoes.length);
		Assert.Equal(13.02f, (float)relatorio_medicao.vet_medicoes[0]);
	}
}
