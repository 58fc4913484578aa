/*
 * Holds one element line: a type letter (I, V or R), an index, two node numbers and a value. It
 * can be copied, built from fields, or parsed from text whose value may carry a scale suffix.
 * Every constructor ends by calling valida, which throws for an unknown type. order puts the
 * smaller node number first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

[System.Serializable]
public class nodo
{
	public string elemento;
	public int numeracao;
	public int no1;
	public int no2;
	public float valor;

	/// <summary>
	/// Suffix letters and powers of ten, matched by position. k and K both mean 3, lowercase m
	/// means -3, and uppercase M means 6, so letter case matters.
	/// </summary>
	public static string dict_str = "pnumKkMG";
	public static int[] dict_val = {-12, -9, -6, -3, 3, 3, 6, 9};
	
	public nodo(nodo no)
	{
		this.elemento = no.elemento;
		this.numeracao = no.numeracao;
		this.no1 = no.no1;
		this.no2 = no.no2;
		this.valor = no.valor;
		
		valida();
	}
	
	public nodo(string elemento, int numeracao, int no1, int no2, float valor)
	{
		this.elemento = elemento.ToUpper();
		
		this.numeracao = numeracao;
		this.no1 = no1;
		this.no2 = no2;
		this.valor = valor;

		valida();
	}

	public nodo(string str)		// recebe string no formato r 3 0 1 4.7k
	{
		int i;
		string str_valor = null;
		char c;
		// Splitting on single spaces leaves empty strings wherever spaces repeat. The loop drops
		// them and steps i back so the shifted entry is still checked.
		var str_vet = new List<string>(str.Trim().Split(" "[0]));
		
		for(i = 0; i < str_vet.Count; i++)
		{
			// limpa os espaços
			str_vet[i] = str_vet[i].Trim();
			
			// elimina os vazios
			if(str_vet[i] == string.Empty)
			{
				str_vet.RemoveAt(i);
				i--;
			}
		}
		
		// verifica se parametros inválidos (menos de 5 elementos)
		if(str_vet.Count < 5)
			throw new System.Exception("ERRO: entrada '" + str + "' inválida");
		
		// extrai parametros do texto
		elemento = str_vet[0].ToUpper();
		// int.Parse throws on a non-numeric token. Tokens after the fifth are ignored.
		numeracao = int.Parse(str_vet[1]);
		no1 = int.Parse(str_vet[2]);
		no2 = int.Parse(str_vet[3]);
		str_valor = str_vet[4];
		
		// If the last character is a suffix, the number before it is scaled by that power of ten.
		// Example: "4.7k" gives 4.7 × 10^3 = 4700, and "2m" gives 0.002. A bare suffix such as "k"
		// leaves an empty string, which float.Parse rejects.
		c = str_valor[str_valor.Length - 1];
		i = dict_str.IndexOf(c);

		if(i < 0)
			valor = float.Parse(str_valor, CultureInfo.InvariantCulture);
		else
		{
			valor = float.Parse(str_valor.Substring(0, str_valor.Length - 1), CultureInfo.InvariantCulture);
			valor *= Mathf.Pow(10, dict_val[i]);
		}
		
		valida();
	}
	
	public virtual void valida()
	{
		// Only I, V and R pass. The string and field constructors uppercase the type first, so "r"
		// is accepted.
		if((elemento != "I") && (elemento != "V") && (elemento != "R"))
			throw new System.Exception("ERRO: tipo de elemento " + elemento + " inválido");
		
		if(float.IsNaN(numeracao))
			throw new System.Exception("ERRO: numeração inválida");
	
		if(float.IsNaN(no1))
			throw new System.Exception("ERRO: nó 1 inválido");
	
		if(float.IsNaN(no2))
			throw new System.Exception("ERRO: nó 2 inválido");

		if(float.IsNaN(valor))
			throw new System.Exception("ERRO: valor inválido");
	}
	
	public virtual void order()			// rearanja os campos de forma que no1 seja menor que no2
	{
		int aux = 0;
		if(no1 > no2)
		{
			aux = no1;
			no1 = no2;
			no2 = aux;
			if(elemento == "V" || elemento == "I")
				valor = -valor;
		}
	}
	
	/// <summary>
	/// valor is printed in its expanded form with the current culture, while the string constructor
	/// parses valor with the invariant culture. 4.7k comes out as 4700.
	/// </summary>
	public virtual string toString()
	{
		return elemento + " " + numeracao + " " + no1 + " " + no2 + " " + valor;
	}
}
