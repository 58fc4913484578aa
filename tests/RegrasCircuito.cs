using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The netlist solver read through its text output, against Ohm's and Kirchhoff's laws.
/// "V n a b x" holds v(a) - v(b) = x; currents run "a -> b" (inside a source from - to +).
/// </summary>
public class RegrasCircuito
{
	Dictionary<int, double> v;
	Dictionary<string, (double valor, int de, int para)> i;

	public RegrasCircuito()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	circuito Resolve(string netlist)
	{
		var c = new circuito();
		c.textoParaCircuito(netlist);
		c.executa();
		v = new Dictionary<int, double>();
		foreach (Match m in Regex.Matches(c.decLUP.getVoltagensNodaisTxt(), @"^V(\d+) = (\S+)V$", RegexOptions.Multiline))
			v[int.Parse(m.Groups[1].Value)] = double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
		i = new Dictionary<string, (double, int, int)>();
		foreach (Match m in Regex.Matches(c.correntes.getCorrentesTxt(), @"^I([RIV]\d+) = (\S+) A  \( (\d+) -> (\d+) \)$", RegexOptions.Multiline))
			i[m.Groups[1].Value] = (double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value));
		return c;
	}

	static void Perto(double esperado, double real, string oque)
	{
		Assert.True(Math.Abs(esperado - real) <= 1e-4 * Math.Abs(esperado) + 1e-7, oque + ": " + real + " != " + esperado);
	}

	void Tensoes(params double[] esperadas)
	{
		Assert.Equal(esperadas.Length, v.Count);
		for (int n = 0; n < esperadas.Length; n++)
			Perto(esperadas[n], v[n], "V" + n);
	}

	void Corrente(string elemento, double valor, int de, int para)
	{
		Assert.True(i.ContainsKey(elemento), "sem corrente para " + elemento);
		Perto(valor, i[elemento].valor, "I" + elemento);
		Assert.Equal((de, para), (i[elemento].de, i[elemento].para));
	}

	[Fact]
	public void Circuito_SentidoDasCorrentesETexto()
	{
		// One resistor, the + end of the source at ground: node 1 sits at -10 V.
		var c = Resolve("V 1 0 1 10\nR 2 1 0 4.7k");
		Tensoes(0, -10);
		Corrente("R2", 10 / 4700.0, 0, 1);
		Corrente("V1", 10 / 4700.0, 1, 0);
		Assert.Equal("Circuito utilizado:\nV 1 0 1 10\nR 2 0 1 4700\n\n", c.circuitoParaTexto());
		Assert.Contains("O elemento R2 é um resistor, está entre os nós 0 e 1,e possui valor 4700 \u2126.\n", c.traduz());
	}

	[Fact]
	public void Circuito_FonteDeCorrenteEFontesFlutuantes()
	{
		// A current source drives 2 mA from node 0 into node 1: v1 = 2 mA * 1k = 2 V.
		Resolve("I 1 0 1 2m\nR 2 1 0 1k");
		Tensoes(0, 2);
		Corrente("I1", 0.002, 0, 1);
		Corrente("R2", 0.002, 1, 0);

		// A resistor left loose (nodes 1 and 2 float) leaves the rest as it is: 6 mA through 1k + 1k.
		Resolve("R 1 1 2 1k\nI 2 0 3 6m\nR 3 3 4 1k\nR 4 4 0 1k");
		Perto(12, v[3], "V3");
		Perto(6, v[4], "V4");
		// A resistor shorted by a wire (both ends on node 2), listed first, carries nothing: 10 V
		// over 1k + 1k.
		Resolve("R 1 2 2 1k\nV 2 0 1 10\nR 3 1 2 1k\nR 4 2 0 1k");
		Tensoes(0, -10, -5);

		// A floating source stacked on a grounded one: v1 = -10, v2 = v1 - 5 = -15, 15 mA in the loop.
		Resolve("V 1 0 1 10\nV 2 1 2 5\nR 3 2 0 1k");
		Tensoes(0, -10, -15);
		Corrente("R3", 0.015, 0, 2);
		Corrente("V1", 0.015, 1, 0);
		Corrente("V2", 0.015, 2, 1);

		// A floating source alone (supernode), as the ohmmeter joins the circuit:
		// v1 - v2 = 3 and v1/1k + v2/2k = 0 give v1 = 1 V, v2 = -2 V, 1 mA around the loop.
		Resolve("R 1 1 0 1k\nV 2 1 2 3\nR 3 2 0 2k");
		Tensoes(0, 1, -2);
		Corrente("R1", 0.001, 1, 0);
		Corrente("R3", 0.001, 0, 2);
		Corrente("V2", 0.001, 2, 1);

		// Sources in series, the first listed in the middle of the chain: 20 mA through each.
		Resolve("V 1 1 2 5\nV 2 0 1 10\nV 3 2 3 5\nR 4 3 0 1k");
		Tensoes(0, -10, -15, -20);
		Corrente("V1", 0.02, 2, 1);
		Corrente("V2", 0.02, 1, 0);
		Corrente("V3", 0.02, 3, 2);

		// A floating source whose - end is the grounded source's - end: v2 = -10, v1 = v2 + 5.
		Resolve("V 1 0 2 10\nV 2 1 2 5\nR 3 1 0 1k");
		Tensoes(0, -5, -10);
		// The same with the grounded source at the far end of a chain: v3 = -10, v2 = -6, v1 = -1.
		Resolve("V 1 0 3 10\nV 2 1 2 5\nV 3 2 3 4\nR 4 1 0 1k");
		Tensoes(0, -1, -6, -10);

		// Two floating sources meeting at their - end: v1 = v2 = v3 + 5, v1 + v2 + v3 = 0.
		Resolve("V 1 2 3 5\nV 2 1 3 5\nR 3 1 0 1k\nR 4 2 0 1k\nR 5 3 0 1k");
		Tensoes(0, 5 / 3.0, 5 / 3.0, -10 / 3.0);
		// A source with both ends on one node (the ohmmeter's probes together) leaves that node's
		// KCL: 1 mA through 1k + 1k; at ground, 1 mA through 1k.
		Resolve("V 1 2 2 5\nR 2 1 2 1k\nR 3 2 0 1k\nI 4 0 1 1m");
		Tensoes(0, 2, 1);
		Resolve("R 1 1 0 1k\nI 2 0 1 1m\nV 3 0 0 5");
		Tensoes(0, 1);

		// Two supernodes, the third source joining the first: v1 = v2 + 1, v5 = v2 - 3, v1 + v5 = 0;
		// v3 = v4 + 2, v4 = 0.
		Resolve("V 1 1 2 1\nV 2 3 4 2\nV 3 2 5 3\nR 4 1 0 1k\nR 5 5 0 1k\nR 6 4 0 1k");
		Tensoes(0, 2, 1, 2, 0, -2);
		// A third source joining both: v1 = v2 + 1 = v3 + 4 = v4 + 6, v1 + v4 = 0.
		Resolve("V 1 1 2 1\nV 2 3 4 2\nV 3 2 3 3\nR 4 1 0 1k\nR 5 4 0 1k");
		Tensoes(0, 3, 2, -1, -3);

		// Two current sources feed one supernode: v1 = v2 + 5 and (v1 + v2) / 1k = 1 mA + 2 mA.
		Resolve("V 1 1 2 5\nI 2 0 1 1m\nI 3 0 2 2m\nR 4 1 0 1k\nR 5 2 0 1k");
		Tensoes(0, 4, -1);
	}

	[Fact]
	public void Nodo_LeituraComPrefixosEErros()
	{
		var n = new nodo("r 3 0 1 4.7k");
		Assert.Equal(("R", 3, 0, 1), (n.elemento, n.numeracao, n.no1, n.no2));
		Perto(4700, n.valor, "4.7k");

		var prefixos = new Dictionary<string, double> {
			{ "1p", 1e-12 }, { "2n", 2e-9 }, { "3u", 3e-6 }, { "5m", 0.005 }, { "4.7K", 4700 },
			{ "2.2M", 2.2e6 }, { "1G", 1e9 } };
		foreach (var p in prefixos)
			Perto(p.Value, new nodo("R 1 0 1 " + p.Key).valor, p.Key);

		// Runs of spaces around and between the fields are ignored.
		n = new nodo("  V   2  1    0   22  ");
		Assert.Equal(("V", 2, 1, 0, 22f), (n.elemento, n.numeracao, n.no1, n.no2, n.valor));

		Assert.Equal("ERRO: tipo de elemento X inválido", Assert.Throws<Exception>(() => new nodo("X 1 0 1 5")).Message);
		Assert.Throws<FormatException>(() => new nodo("R 1 0 1 4.7x"));
		Assert.Throws<FormatException>(() => new nodo("R a 0 1 5"));

		// Blank lines make no element; an empty netlist is refused by executa.
		var c = new circuito();
		c.textoParaCircuito("V 1 0 1 10\n\n   \nR 2 1 0 10\n\n");
		Assert.Equal(2, c.nodos.length);
		c.textoParaCircuito("  \n");
		Assert.Equal("ERRO: Entrada de dados vazia.", Assert.Throws<Exception>(() => c.executa()).Message);
	}
}
