/*
 * Turns circuit text into a list of element lines, solves the circuit and derives the current in
 * each element. executa first calls order() on every element. It then builds the nodal system with
 * analiseNodal, solves it with decomposicaoLUP, and passes the node voltages to correntes, so each
 * step needs the one before it. correntes finds resistor currents from voltage differences and
 * flips current sources to positive values. It then places voltage sources in an order where each
 * source's current can be found by a node balance over the currents already known.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
[System.Serializable]
public class circuito
	{
	public UnityScript.Lang.Array nodos;
	public analiseNodal analise;
	public decomposicaoLUP decLUP;
	public correntes correntes;
	/// <summary>
	/// Starts at 1 and grows by one for each added element whose elemento is "V", so after two
	/// voltage sources it is 3; limpa resets it.
	/// </summary>
	public int prox_id_v;
	public circuito()
		{
		this.nodos = new UnityScript.Lang.Array();
		this.prox_id_v = 1;
		}
	/// <summary>
	/// Copies references, not contents: both circuits share the same nodos array, so adding an
	/// element to one shows up in the other.
	/// </summary>
	public circuito(circuito oCircuito)
		{
		this.nodos = oCircuito.nodos;
		this.analise = oCircuito.analise;
		this.decLUP = oCircuito.decLUP;
		this.correntes = oCircuito.correntes;
		this.prox_id_v = oCircuito.prox_id_v;
		}
	public virtual void add(nodo oNodo)
		{
		this.nodos.Push(oNodo);
		if (oNodo.elemento == "V")
			this.prox_id_v++;
		return;
		}
	public virtual void limpa()
		{
		((System.Collections.CollectionBase)this.nodos).Clear();
		this.prox_id_v = 1;
		return;
		}
	/// <summary>
	/// Trims the text, splits it on '\n' and clears the previous elements before parsing; blank
	/// lines are skipped, and every other line is handed to the nodo constructor.
	/// </summary>
	public virtual void textoParaCircuito(string text)
		{
		int i;
		i = default(int);
		string[] lines = text.Trim().Split(new char[]
				{
				'\n'
				});
		this.limpa();
		i = 0;
		for (; i < lines.Length; i++)
			{
			if (lines[i].Trim() != string.Empty)
				{
				this.add(new nodo(lines[i]));
				}
			}
		return;
		}
	public virtual string circuitoParaTexto()
		{
		int i;
		i = default(int);
		string text = "Circuito utilizado:\n";
		i = 0;
		for (; i < this.nodos.length; i++)
			{
			text = text + (((nodo)this.nodos[i]).toString() + "\n");
			}
		return text + "\n";
		}
	/// <summary>
	/// Fails on an empty element list before any analysis runs; a one-element list still goes
	/// through the full pipeline.
	/// </summary>
	public virtual void executa()
		{
		int i;
		if (this.nodos.length == 0)
			{
			throw new System.Exception("ERRO: Entrada de dados vazia.");
			}
		i = 0;
		for (; i < this.nodos.length; i++)
			{
			((nodo)this.nodos[i]).order();
			}
		this.analise = new analiseNodal(this.nodos);
		this.decLUP = new decomposicaoLUP(this.analise.aMatrix,this.analise.bVector);
		this.correntes = new correntes(this.nodos,this.decLUP.getVoltagensNodais());
		return;
		}
	/// <summary>
	/// Looks up each element's letter in unitMap to get a description (index 0) and a unit (index
	/// 1) for its sentence.
	/// </summary>
	public virtual string traduz()
		{
		int i;
		i = default(int);
		string translated;
		translated = System.String.Empty;
		IDictionary unitMap;
		unitMap = new Boo.Lang.Hash();
		unitMap.Add("R",new string[]
			{
			"um resistor",
			"\u2126"
			});
		unitMap.Add("I",new string[]
			{
			"uma fonte de corrente",
			"ampere(s)"
			});
		unitMap.Add("V",new string[]
			{
			"uma fonte de tensão",
			"volt(s)"
			});
		i = 0;
		for (; i < this.nodos.length; i++)
			{
			nodo atual = (nodo)this.nodos[i];
			translated = translated + ("O elemento " + atual.elemento + atual.numeracao + " é " + ((string[])unitMap[atual.elemento])[0] + ", está entre os nós " + atual.no1 + " e " + atual.no2 + ",e possui valor " + atual.valor + " " + ((string[])unitMap[atual.elemento])[1] + ".\n");
			}
		return translated + "\n";
		}
	}
/// <summary>
/// Result holder for executa: resistor, current-source and voltage-source currents, each stored as
/// a nodo whose no1 -&gt; no2 gives the flow direction and whose valor is the magnitude.
/// </summary>
[System.Serializable]
public class correntes
	{
	public UnityScript.Lang.Array rCorrentes;
	public UnityScript.Lang.Array iCorrentes;
	public UnityScript.Lang.Array vCorrentes;
	/// <summary>
	/// voltagens is indexed by node number, so a resistor's no1 and no2 pick its end voltages
	/// directly.
	/// </summary>
	public correntes(UnityScript.Lang.Array nodos, UnityScript.Lang.Array voltagens)
		{
		int i;
		i = default(int);
		int j;
		j = default(int);
		float value;
		value = default(float);
		UnityScript.Lang.Array orderedV = default(UnityScript.Lang.Array);
		this.rCorrentes = new UnityScript.Lang.Array();
		this.iCorrentes = new UnityScript.Lang.Array();
		i = 0;
		for (; i < nodos.length; i++)
			{
			nodo atual = (nodo)nodos[i];
			if (atual.elemento==("R"))
				{
				// Resistors with a node outside the voltage array are skipped. The entry runs from
				// the higher to the lower voltage: with V[1]=5, V[2]=3 and valor 2, the result is
				// 1 -> 2 with 1. Equal voltages add no entry.
				if (atual.no1 >= 0 && atual.no1 < voltagens.length && atual.no2 >= 0 && atual.no2 < voltagens.length)
					{
					if (Convert.ToSingle(voltagens[atual.no1]) > Convert.ToSingle(voltagens[atual.no2]))
						{
						this.rCorrentes.Push(new nodo("R",atual.numeracao,atual.no1,atual.no2,(Convert.ToSingle(voltagens[atual.no1]) - Convert.ToSingle(voltagens[atual.no2])) / atual.valor));
						}
					else
						{
						if (Convert.ToSingle(voltagens[atual.no2]) > Convert.ToSingle(voltagens[atual.no1]))
							{
							this.rCorrentes.Push(new nodo("R",atual.numeracao,atual.no2,atual.no1,(Convert.ToSingle(voltagens[atual.no2]) - Convert.ToSingle(voltagens[atual.no1])) / atual.valor));
							}
						}
					}
				}
			else
				{
				if (atual.elemento==("I"))
					{
					if (atual.valor > 0)
						{
						this.iCorrentes.Push(new nodo(atual));
						}
					else
						{
						this.iCorrentes.Push(new nodo("I",atual.numeracao,atual.no2,atual.no1,-atual.valor));
						}
					}
				}
			}
		this.vCorrentes = new UnityScript.Lang.Array();
		// setVOrder returns an empty array when the sources cannot all be placed, and in that case
		// no voltage-source currents are produced.
		orderedV = this.setVOrder(nodos);
		i = 0;
		for (; i < orderedV.length; i++)
			{
			nodo fonte = (nodo)orderedV[i];
			// value is the net current leaving fonte.no1 through the known elements: entries that
			// start at no1 add to it, and entries that end there subtract from it.
			value = 0;
			j = 0;
			for (; j < this.rCorrentes.length; j++)
				{
				if (fonte.no1==(((nodo)this.rCorrentes[j]).no1))
					{
					value = value + ((nodo)this.rCorrentes[j]).valor;
					}
				else
					{
					if (fonte.no1==(((nodo)this.rCorrentes[j]).no2))
						{
						value = value - ((nodo)this.rCorrentes[j]).valor;
						}
					}
				}
			j = 0;
			for (; j < this.iCorrentes.length; j++)
				{
				if (fonte.no1==(((nodo)this.iCorrentes[j]).no1))
					{
					value = value + ((nodo)this.iCorrentes[j]).valor;
					}
				else
					{
					if (fonte.no1==(((nodo)this.iCorrentes[j]).no2))
						{
						value = value - ((nodo)this.iCorrentes[j]).valor;
						}
					}
				}
			j = 0;
			// Includes sources already solved earlier in this loop, which is why the order from
			// setVOrder matters.
			for (; j < this.vCorrentes.length; j++)
				{
				if (fonte.no1==(((nodo)this.vCorrentes[j]).no1))
					{
					value = value + ((nodo)this.vCorrentes[j]).valor;
					}
				else
					{
					if (fonte.no1==(((nodo)this.vCorrentes[j]).no2))
						{
						value = value - ((nodo)this.vCorrentes[j]).valor;
						}
					}
				}
			// A negative net outflow means the source carries current from no1 to no2. A positive
			// one, for example 0.5, gives no2 -> no1 with 0.5. A zero value adds no entry.
			if ((!(0<=value)))
				{
				this.vCorrentes.Push(new nodo("V",fonte.numeracao,fonte.no1,fonte.no2,-value));
				}
			else
				{
				if ((!(value<=0)))
					{
					this.vCorrentes.Push(new nodo("V",fonte.numeracao,fonte.no2,fonte.no1,value));
					}
				}
			}
		return;
		}
	/// <summary>
	/// Produces one line per element, for example "IR1 = 1 A  ( 1 -&gt; 2 )", listing resistors,
	/// then current sources, then voltage sources.
	/// </summary>
	public virtual string getCorrentesTxt()
		{
		int i;
		i = default(int);
		string text = "Corrente nos Elementos:\n";
		i = 0;
		for (; i < this.rCorrentes.length; i++)
			{
			text = text + ("IR" + ((nodo)this.rCorrentes[i]).numeracao + " = " + ((nodo)this.rCorrentes[i]).valor + " A  ( " + ((nodo)this.rCorrentes[i]).no1 + " -> " + ((nodo)this.rCorrentes[i]).no2 + " )\n");
			}
		i = 0;
		for (; i < this.iCorrentes.length; i++)
			{
			text = text + ("II" + ((nodo)this.iCorrentes[i]).numeracao + " = " + ((nodo)this.iCorrentes[i]).valor + " A  ( " + ((nodo)this.iCorrentes[i]).no1 + " -> " + ((nodo)this.iCorrentes[i]).no2 + " )\n");
			}
		i = 0;
		for (; i < this.vCorrentes.length; i++)
			{
			text = text + ("IV" + ((nodo)this.vCorrentes[i]).numeracao + " = " + ((nodo)this.vCorrentes[i]).valor + " A  ( " + ((nodo)this.vCorrentes[i]).no1 + " -> " + ((nodo)this.vCorrentes[i]).no2 + " )\n");
			}
		return text + "\n";
		}
	/// <summary>
	/// Returns true if any other element in the list touches the chosen end node of the element at
	/// index counter, through either its no1 or its no2.
	/// </summary>
	public virtual bool temFonteTensaoAdjacente(object list, object counter, object extremidade)
		{
		int i;
		i = default(int);
		UnityScript.Lang.Array items = (UnityScript.Lang.Array)list;
		int index = Convert.ToInt32(counter);
		// extremidade equal to 1 selects no1 as the end to test; any other value selects no2.
		int noExtremidade = ((!object.Equals(extremidade,1))) ? (((nodo)items[index]).no2) : (((nodo)items[index]).no1);
		i = 0;
		for (; i < items.length; i++)
			{
			if (i!=(index))
				{
				if (((nodo)items[i]).no1==(noExtremidade) || ((nodo)items[i]).no2==(noExtremidade))
					{
					return true;
					}
				}
			}
		return false;
		}
	/// <summary>
	/// Works on copies of the voltage sources. It repeatedly removes a source whose no1 end touches
	/// no other remaining source. Failing that, it removes one whose no2 end is free, swapping its
	/// ends and negating its value so the free end becomes no1. This way each source's no1 balance
	/// involves only sources placed before it.
	/// </summary>
	public virtual UnityScript.Lang.Array setVOrder(object nodos)
		{
		int i;
		i = default(int);
		int toBreak;
		toBreak = 0;
		UnityScript.Lang.Array src;
		src = new UnityScript.Lang.Array();
		UnityScript.Lang.Array orderedV;
		orderedV = new UnityScript.Lang.Array();
		UnityScript.Lang.Array circuitoNodos = (UnityScript.Lang.Array)nodos;
		i = 0;
		for (; i < circuitoNodos.length; i++)
			{
			if (((nodo)circuitoNodos[i]).elemento == "V")
				{
				src.Push(new nodo((nodo)circuitoNodos[i]));
				}
			}
		i = 0;
		// Each pass starts at index 0 with toBreak set to 1. Removing a source resets i and
		// toBreak, so a new pass starts; a pass that places no source wraps i back to 0 with
		// toBreak still 1, and the loop ends.
		while (src.length > 0 && ((i!=(0)) || (toBreak==(0))))
			{
			if (i == 0 && toBreak == 0)
				{
				toBreak = 1;
				}
			if ((!this.temFonteTensaoAdjacente(src,i,1)))
				{
				orderedV.Push(new nodo((nodo)src[i]));
				src.Splice(i,1,new object[]{});
				toBreak = 0;
				i = 0;
				}
			else
				{
				if ((!this.temFonteTensaoAdjacente(src,i,2)))
					{
					orderedV.Push(new nodo(((nodo)src[i]).elemento,((nodo)src[i]).numeracao,((nodo)src[i]).no2,((nodo)src[i]).no1,-((nodo)src[i]).valor));
					src.Splice(i,1,new object[]{});
					toBreak = 0;
					i = 0;
					}
				else
					{
					// Wraps to the start of the list; with toBreak still 1 this ends the search.
					if (i==(src.length-1))
						{
						i = 0;
						}
					else
						{
						i += 1;
						}
					}
				}
			}
		// Any source left over, such as in a ring of sources that all share nodes, makes the whole
		// result empty.
		return (src.length <= 0) ? (orderedV) : (new UnityScript.Lang.Array());
		}
	}
