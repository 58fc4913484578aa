using System;
using System.Globalization;
using System.IO;
using Xunit;

/// <summary>
/// The session record: built by the report (SetValue, FechaString), written through Arquivo to the
/// chosen file, read back by LoadArq and restored by CarregarDados.
/// </summary>
public class RegrasArquivo : IDisposable
{
	readonly string pasta = Path.Combine(Path.GetTempPath(), "regras_" + Guid.NewGuid().ToString("N"));
	readonly geren_arquivos geren_arq = new geren_arquivos();

	public RegrasArquivo()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Directory.CreateDirectory(pasta);
		level_main.geren_arq = geren_arq;
		geren_arq.Inicializa();
		geren_arquivos.arquivo.explorador.pasta_arq = pasta;
		Arquivo.save_name = "sessao.dat";
		level_main.id_exercicio = 1;
	}

	public void Dispose() { Directory.Delete(pasta, true); }

	[Fact]
	public void Arquivo_SalvarDeNovoDepoisDeVoltar()
	{
		geren_arq.Reinicia();
		relatorio_medicao.potencia_eq = new float[] { 14, 58, 240 };
		relatorio_medicao.SalvarDados();
		relatorio_medicao.Reinicia();
		relatorio_medicao.vet_medicoes = new UnityScript.Lang.Array();
		// "Concluir serviço" with no measurement yet closes the record (then "Voltar" in the explorer).
		relatorio_medicao.SalvarRelatorio();
		// A measurement and an answer more, then "Concluir serviço" again, and the file is saved.
		relatorio_medicao.vet_medicoes.Add(13.02f);
		relatorio_medicao.r3_v[0] = "13.02";
		relatorio_medicao.SalvarRelatorio();
		geren_arq.SalvaArquivo();

		// Back to the menu, then "Carregar arquivo" with that file.
		geren_arq.Reinicia();
		relatorio_medicao.Reinicia();
		relatorio_medicao.vet_medicoes = new UnityScript.Lang.Array();
		geren_arq.LoadArq();
		relatorio_medicao.CarregarDados();
		Assert.Equal("13.02", relatorio_medicao.r3_v[0]);
		Assert.Equal(1, relatorio_medicao.vet_medicoes.length);
		Assert.Equal(13.02f, (float)relatorio_medicao.vet_medicoes[0]);
	}

	[Fact]
	public void Arquivo_ChaveQueJaApareceComoValor()
	{
		// The form's Curso typed as "uo", then the UO field.
		geren_arq.Reinicia();
		geren_arq.SetValue("curso", "uo");
		geren_arq.SetValue("uo", "UO-1");
		Assert.Equal("UO-1", geren_arq.GetValue("uo", false));
	}
}
