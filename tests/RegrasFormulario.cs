using LitJson;
using Xunit;

/// <summary>
/// The registration form's checks (menu.SalvarDados, run by "continuar"). The fields are menu's
/// protected statics, typed here through a subclass. The digits-only filter of the CPF field runs
/// inside menu.DesenhaForm (OnGUI, focused field) and is left to the job tests.
/// </summary>
public class RegrasFormulario : menu
{
	static bool Continua(string nomeForm, string cpfForm)
	{
		nome = nomeForm;
		cpf = cpfForm;
		curso = "curso";
		uo = "SP-01";
		turma = "turma";
		professor = "professor";
		cidade = "cidade";
		geren_arquivos.str_arq = "";
		return SalvarDados();
	}

	[Fact]
	public void Formulario_NomeECpfObrigatorios()
	{
		menu.geren_arq = new geren_arquivos();
		geren_arquivos.json_global = null;

		Assert.True(Continua("Ana", "*cpf"));
		Assert.Equal("Por favor preencher o campo cpf\n", msgForm);
		Assert.True(Continua("*nome", "12345678901"));
		Assert.Equal("Por favor preencher o campo nome\n", msgForm);

		// Both filled: no message, the fields go to the session record, placeholders as empty text.
		Assert.False(Continua("José da Silva", "12345678901"));
		Assert.Equal("", msgForm);
		geren_arq.FechaString();
		JsonData registro = geren_arq.ToJson();
		Assert.Equal("José da Silva", geren_arq.GetValue("nome", registro));
		Assert.Equal("12345678901", geren_arq.GetValue("cpf", registro));
		Assert.Equal("", geren_arq.GetValue("curso", registro));
		Assert.Equal("SP-01", geren_arq.GetValue("uo", registro));
		Assert.Equal("", geren_arq.GetValue("prof", registro));

		// With a loaded session name and CPF skip the checks and are stored as they are.
		geren_arquivos.json_global = new JsonData();
		Assert.False(Continua("", "123"));
		geren_arq.FechaString();
		registro = geren_arq.ToJson();
		Assert.Equal(("", "123"), (geren_arq.GetValue("nome", registro), geren_arq.GetValue("cpf", registro)));
		geren_arquivos.json_global = null;
	}
}
