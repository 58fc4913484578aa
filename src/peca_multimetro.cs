/*
 * Simulates a multimeter piece: imprimeLcd finds the circuit node under each probe from the piece
 * and terminal it touches, copies those nodes into vet_nos, then reads the solved circuit for the
 * selector mode and writes the display text into lcd. It uses nodal voltages from decLUP and
 * branch currents from correntes. testaTensao, testaTensaoParaCorrente and testaCktAberto read
 * vet_nos, so their results follow the nodes imprimeLcd last set. Misuse marks the meter with
 * setaQueimado(true), posts alerts and clears its terminal flags, and while verificaQueimado is
 * true imprimeLcd does nothing. addCircuito and setaResistencia add the meter to the netlist as
 * R_INFINITO, as R_ZERO, or as a test voltage source for resistance, and the static fields are
 * shared by every instance.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class peca_multimetro : peca_base
{
	/// <summary>
	/// Jack each test lead is plugged into, -1 when unplugged. Voltage and resistance readings need
	/// jacks 0 and 1 in either order; current also accepts jacks 0 and 2, with jack 1 paired to the
	/// 0.25 limit and jack 2 to the 10 limit.
	/// </summary>
	public int plug_preto_pos;
	public int plug_verm_pos;
	/// <summary>
	/// Circuit node under each probe, -1 when it touches nothing; imprimeLcd recomputes it from
	/// peca_ponteira and id_bornes and copies it into vet_nos.
	/// </summary>
	public int[] ponteira;
	/// <summary>
	/// Terminal index on the touched piece for each probe, -1 for none; it indexes that piece's
	/// vet_nos.
	/// </summary>
	public int[] id_bornes;
	/// <summary>
	/// Piece each probe touches, or null. The copy constructor shares these references rather than
	/// cloning the pieces.
	/// </summary>
	public peca_base[] peca_ponteira;
	/// <summary>
	/// Scene object under each probe; imprimeLcd checks it for a peca_bateria component.
	/// </summary>
	public GameObject[] obj_ponteira;
	/// <summary>
	/// Display text. Over-range current and resistance show "1   .", a burned meter shows empty
	/// text, and imprimeLcd cuts it to at most five characters.
	/// </summary>
	public string lcd;
	/// <summary>
	/// Together with seletor_pos this picks the entry of seletor_valor that val_escala returns, so
	/// seletor_pos must stay below the length of the array for the current mode.
	/// </summary>
	public enum_seletor_tipo seletor_tipo;
	public int seletor_pos;
	[NonSerialized]
	public static object[] seletor_valor = new object[]{new int[1], new float[]{0.2f, 2f, 20f, 200f, 1000f}, new int[]{750, 200}, new float[]{0.0002f, 0.002f, 0.02f, 0.2f, 10f}, new int[]{200, 2000, 20000, 200000, 2000000}};
	[NonSerialized]
	public static bool teste_corrente;
	[NonSerialized]
	public static int qtd_queimou;
	[NonSerialized]
	public static int tensao_med_resistencia = 1;

	public peca_multimetro ( string nome ) : base (pecas_categorias.MULTIMETRO, nome, 2)
	{
		// Probe and plug fields start at -1 or null, so imprimeLcd treats a new meter as
		// unconnected; the selector starts OFF.
		plug_preto_pos = -1;
		plug_verm_pos = -1;
		ponteira = new int[2];
		ponteira[0] = -1;
		ponteira[1] = -1;
		id_bornes = new int[2];
		id_bornes[0] = -1;
		id_bornes[1] = -1;
		peca_ponteira = new peca_base[2];
		peca_ponteira[0] = null;
		peca_ponteira[1] = null;
		obj_ponteira = new GameObject[2];
		obj_ponteira[0] = null;
		obj_ponteira[1] = null;
		lcd = string.Empty;
		seletor_tipo = enum_seletor_tipo.OFF;
		seletor_pos = 0;
	}

	public peca_multimetro ( peca_multimetro peca ) : base (peca)
	{
		// Only elements 0 and 1 are copied, so each source array needs at least two entries.
		plug_preto_pos = peca.plug_preto_pos;
		plug_verm_pos = peca.plug_verm_pos;
		ponteira = new int[peca.ponteira.Length];
		ponteira[0] = peca.ponteira[0];
		ponteira[1] = peca.ponteira[1];
		id_bornes = new int[peca.id_bornes.Length];
		id_bornes[0] = peca.id_bornes[0];
		id_bornes[1] = peca.id_bornes[1];
		peca_ponteira = new peca_base[peca.peca_ponteira.Length];
		peca_ponteira[0] = peca.peca_ponteira[0];
		peca_ponteira[1] = peca.peca_ponteira[1];
		obj_ponteira = new GameObject[peca.obj_ponteira.Length];
		obj_ponteira[0] = peca.obj_ponteira[0];
		obj_ponteira[1] = peca.obj_ponteira[1];
		lcd = peca.lcd;
		seletor_tipo = peca.seletor_tipo;
		seletor_pos = peca.seletor_pos;
	}

	public override bool val_cores_plugs ( )
	{
		return false;
	}

	public override float val_escala ( )
	{
		// Convert.ToSingle accepts both int and float arrays. For example, with the mode's array
		// {200, 2000, 20000, 200000, 2000000} and seletor_pos 2 the scale is 20000f. A seletor_pos
		// past the array's end makes GetValue throw.
		return Convert.ToSingle(((System.Array) peca_multimetro.seletor_valor[(int) this.seletor_tipo]).GetValue(this.seletor_pos));
	}

	public override void AtualizaTrocaCkt ( )
	{
		int i = 0;
		// Runs only when at least one probe rests on a piece.
		if (this.peca_ponteira[0] != null || this.peca_ponteira[1] != null)
		{
			i = 0;
			while (i < simulacao.vet_pecas.length)
			{
				// Matches pieces by id, not by reference, and copies the node now at the probed
				// terminal of the listed piece into the probe's piece, so the next reading uses
				// current node numbers; if several pieces share the id, the last one wins.
				peca_base peca = simulacao.vet_pecas[i] as peca_base;
				if (this.peca_ponteira[0] != null && peca.id == this.peca_ponteira[0].id)
				{
					this.peca_ponteira[0].vet_nos[this.id_bornes[0]] = peca.vet_nos[this.id_bornes[0]];
				}
				if (this.peca_ponteira[1] != null && peca.id == this.peca_ponteira[1].id)
				{
					this.peca_ponteira[1].vet_nos[this.id_bornes[1]] = peca.vet_nos[this.id_bornes[1]];
				}
				++i;
			}
			// Redraws the display against simulacao.oCircuito with the refreshed nodes.
			this.imprimeLcd(simulacao.oCircuito);
		}
	}

	public override float testaTensao ( circuito oCircuito, bool voltimetro )
	{
		float tensao = 0;
		int i = 0;
		peca_base peca = null;
		// Node 0 of the last battery in vet_pecas; stays 0 if there is none.
		int noBateria = 0;
		while (i < simulacao.vet_pecas.length)
		{
			peca = simulacao.vet_pecas[i] as peca_base;
			if (peca.categoria == pecas_categorias.BATERIA)
			{
				noBateria = peca.vet_nos[0];
			}
			++i;
		}
		i = 0;
		// Nullable, so a probe node outside the voltage array stays null, never compares equal to
		// 0, and makes the difference below fall back to 0. When both probes share a node, only
		// tensaoNo0 is set because of the else.
		double? tensaoNo0 = null;
		double? tensaoNo1 = null;
		while (i < oCircuito.decLUP.getVoltagensNodais().length)
		{
			if (i == this.vet_nos[0])
			{
				tensaoNo0 = Convert.ToDouble(oCircuito.decLUP.getVoltagensNodais()[i]);
			}
			else if (i == this.vet_nos[1])
			{
				tensaoNo1 = Convert.ToDouble(oCircuito.decLUP.getVoltagensNodais()[i]);
			}
			++i;
		}
		int noAtual = 0;
		int noAnterior = 0;
		int passos = 0;
		bool chegouBateria = false;
		// In voltmeter mode the walk starts from a probe node at 0 V, the second probe winning
		// when both are, with the other probe node as the one just left.
		if (voltimetro)
		{
			if (tensaoNo0 == 0 && tensaoNo1 == 0)
			{
				noAtual = -1;
				noAnterior = -1;
			}
			if (tensaoNo0 == 0)
			{
				noAtual = this.vet_nos[0];
				noAnterior = this.vet_nos[1];
			}
			if (tensaoNo1 == 0)
			{
				noAtual = this.vet_nos[1];
				noAnterior = this.vet_nos[0];
			}
			if (noAtual != -1)
			{
				i = 0;
				// Follows elements from the current node to a neighbour other than the one just
				// left, restarting the scan after each step. The reading counts only when this
				// chain reaches the battery node; a chain that takes more steps than there are
				// elements goes round a loop and gives up.
				while (i < oCircuito.nodos.length && passos <= oCircuito.nodos.length)
				{
					nodo elemento = oCircuito.nodos[i] as nodo;
					if (noAtual == noBateria)
					{
						chegouBateria = true;
						break;
					}
					if (noAtual == elemento.no1 && noAnterior != elemento.no2)
					{
						noAtual = elemento.no2;
						noAnterior = elemento.no1;
						i = 0;
						passos++;
					}
					else if (noAtual == elemento.no2 && noAnterior != elemento.no1)
					{
						noAtual = elemento.no1;
						noAnterior = elemento.no2;
						i = 0;
						passos++;
					}
					if (noAtual == noBateria)
					{
						chegouBateria = true;
						break;
					}
					chegouBateria = false;
					++i;
				}
			}
			// Example: probe nodes at 5 V and 0 V, with the walk from the 0 V node reaching the
			// battery, give 5; if the walk fails the result is 0.
			if (tensaoNo0 != null && tensaoNo1 != null && chegouBateria)
			{
				tensao = (float) (tensaoNo0.Value - tensaoNo1.Value);
			}
			else
			{
				tensao = 0;
			}
		}
		else
		{
			// Without voltimetro no walk is done; the result is the voltage of the last probe node
			// that is known and nonzero, e.g. 0 V and 3 V give 3.
			if (tensaoNo0 != 0 && tensaoNo0 != null)
			{
				tensao = (float) tensaoNo0.Value;
			}
			if (tensaoNo1 != 0 && tensaoNo1 != null)
			{
				tensao = (float) tensaoNo1.Value;
			}
		}
		// A negative result is flipped: nodes at 2 V and 5 V give -3, returned as 3.
		if (!(tensao >= 0))
		{
			tensao *= -1;
		}
		return tensao;
	}

	/// <summary>
	/// Same walk as testaTensao with three differences: voltages are plain floats parsed from their
	/// text, so a node missing from the array counts as 0 V; a probe on terminal 0 of a battery
	/// counts as reaching it; and the signed difference is returned.
	/// </summary>
	public override float testaTensaoParaCorrente ( circuito oCircuito, bool voltimetro )
	{
		float tensao = 0;
		float tensaoNo0 = 0;
		float tensaoNo1 = 0;
		int i = 0;
		int noBateria = 0;
		int noAtual = 0;
		int noAnterior = 0;
		peca_base peca = null;
		bool chegouBateria = false;
		int passos = 0;
		nodo elemento = null;
		i = 0;
		while (i < simulacao.vet_pecas.length)
		{
			peca = simulacao.vet_pecas[i] as peca_base;
			if (peca.categoria == pecas_categorias.BATERIA)
			{
				noBateria = peca.vet_nos[0];
			}
			++i;
		}
		i = 0;
		while (i < oCircuito.decLUP.getVoltagensNodais().length)
		{
			if (i == this.vet_nos[0])
			{
				tensaoNo0 = float.Parse(((object) oCircuito.decLUP.getVoltagensNodais()[i]).ToString());
			}
			else if (i == this.vet_nos[1])
			{
				tensaoNo1 = float.Parse(((object) oCircuito.decLUP.getVoltagensNodais()[i]).ToString());
			}
			++i;
		}
		if (voltimetro)
		{
			if (tensaoNo0 == 0 && tensaoNo1 == 0)
			{
				noAtual = -1;
				noAnterior = -1;
			}
			if (tensaoNo0 == 0)
			{
				noAtual = this.vet_nos[0];
				noAnterior = this.vet_nos[1];
			}
			if (tensaoNo1 == 0)
			{
				noAtual = this.vet_nos[1];
				noAnterior = this.vet_nos[0];
			}
			if (noAtual != -1)
			{
				i = 0;
				while (i < oCircuito.nodos.length && passos <= oCircuito.nodos.length)
				{
					elemento = oCircuito.nodos[i] as nodo;
					if (noAtual == noBateria)
					{
						chegouBateria = true;
						break;
					}
					if (noAtual == elemento.no1 && noAnterior != elemento.no2)
					{
						noAtual = elemento.no2;
						noAnterior = elemento.no1;
						i = 0;
						passos++;
					}
					else if (noAtual == elemento.no2 && noAnterior != elemento.no1)
					{
						noAtual = elemento.no1;
						noAnterior = elemento.no2;
						i = 0;
						passos++;
					}
					if (noAtual == noBateria)
					{
						chegouBateria = true;
						break;
					}
					chegouBateria = false;
					++i;
				}
			}
			// && binds tighter than ||, so either probe alone on terminal 0 of a battery
			// qualifies; each peca_ponteira entry is read only when its id_bornes entry is 0.
			if (this.id_bornes[0] == 0 && this.peca_ponteira[0].categoria == pecas_categorias.BATERIA || this.id_bornes[1] == 0 && this.peca_ponteira[1].categoria == pecas_categorias.BATERIA)
			{
				chegouBateria = true;
			}
			if (chegouBateria)
			{
				tensao = tensaoNo0 - tensaoNo1;
			}
			else
			{
				tensao = 0;
			}
		}
		else
		{
			// Without voltimetro the result is the last nonzero probe node voltage, keeping its
			// sign.
			if (tensaoNo0 != 0)
			{
				tensao = tensaoNo0;
			}
			if (tensaoNo1 != 0)
			{
				tensao = tensaoNo1;
			}
		}
		return tensao;
	}

	/// <summary>
	/// Returns the current of an element whose two nodes are exactly the meter's two nodes, in
	/// either order, from simulacao.oCircuito's currents. Sources are scanned first and resistors
	/// second, so a matching resistor overrides a matching source; 0 means no such element or zero
	/// current. imprimeLcd treats a nonzero result as the meter placed across an element that
	/// already carries current.
	/// </summary>
	public override double testaCktAberto ( circuito oCircuito )
	{
		int i = 0;
		double corrente = 0;
		nodo resistor = null;
		nodo fonte = null;
		if (simulacao.oCircuito.correntes.vCorrentes.length > 0)
		{
			i = 0;
			while (i < simulacao.oCircuito.correntes.vCorrentes.length)
			{
				fonte = simulacao.oCircuito.correntes.vCorrentes[i] as nodo;
				if (fonte.no1 == this.vet_nos[0] && fonte.no2 == this.vet_nos[1])
				{
					corrente = fonte.valor;
					break;
				}
				if (fonte.no2 == this.vet_nos[0] && fonte.no1 == this.vet_nos[1])
				{
					corrente = fonte.valor;
					break;
				}
				++i;
			}
		}
		if (simulacao.oCircuito.correntes.rCorrentes.length > 0)
		{
			i = 0;
			while (i < simulacao.oCircuito.correntes.rCorrentes.length)
			{
				resistor = simulacao.oCircuito.correntes.rCorrentes[i] as nodo;
				if (resistor.no1 == this.vet_nos[0] && resistor.no2 == this.vet_nos[1])
				{
					corrente = resistor.valor;
					break;
				}
				if (resistor.no2 == this.vet_nos[0] && resistor.no1 == this.vet_nos[1])
				{
					corrente = resistor.valor;
					break;
				}
				++i;
			}
		}
		return corrente;
	}

	public override void imprimeLcd ( circuito oCircuito )
	{
		double valorFonte = 0;
		double corrente = 0;
		// A burned meter keeps its last lcd and skips everything, including the report and the
		// measurement record.
		if (!this.verificaQueimado())
		{
			int i = 0;
			double correnteCktAberto = 0;
			string texto = string.Empty;
			string[] partes = null;
			float medida = 0;
			float valor;
			// Each pass starts disconnected; the mode branches below reconnect the terminals only
			// when a reading is taken.
			peca_multimetro.teste_corrente = false;
			simulacao.multimetro.desconectado = true;
			this.lcd = string.Empty;
			if (this.seletor_tipo != enum_seletor_tipo.OFF)
			{
				// OFF leaves the display empty; every other mode starts at "0.00".
				this.lcd = "0.00";
			}
			if (this.peca_ponteira[0] != null)
			{
				// A probe on a piece with no terminal keeps its previous node. A wire gives its
				// single node from its no field; other pieces give the node at the probed
				// terminal.
				if (this.id_bornes[0] != -1)
				{
					if (this.peca_ponteira[0].categoria == pecas_categorias.FIO)
					{
						this.ponteira[0] = (int) ((dynamic) this.peca_ponteira[0]).no;
					}
					else
					{
						this.ponteira[0] = this.peca_ponteira[0].vet_nos[this.id_bornes[0]];
					}
				}
			}
			else
			{
				this.ponteira[0] = -1;
			}
			if (this.peca_ponteira[1] != null)
			{
				if (this.id_bornes[1] != -1)
				{
					if (this.peca_ponteira[1].categoria == pecas_categorias.FIO)
					{
						this.ponteira[1] = (int) ((dynamic) this.peca_ponteira[1]).no;
					}
					else
					{
						this.ponteira[1] = this.peca_ponteira[1].vet_nos[this.id_bornes[1]];
					}
				}
			}
			else
			{
				this.ponteira[1] = -1;
			}
			// testaTensao, testaTensaoParaCorrente and testaCktAberto read vet_nos, so this copy
			// must come before them.
			this.vet_nos[0] = this.ponteira[0];
			this.vet_nos[1] = this.ponteira[1];
			if (this.seletor_tipo == enum_seletor_tipo.TENSAO_ALTERNADA)
			{
				level_main.relatorio += "Multímetro setado para medição de tensão alternada.\n";
				// With a loose probe the only AC reading is straight off a battery: plugs in jacks
				// 0 and 1, both probes on different terminals of battery pieces, and either the
				// two probe objects are one object whose peca_bateria component has eh_pai set, or
				// the first probed piece's pai_desconectado is false; the display then shows that
				// piece's tensao.
				if (this.ponteira[0] == -1 || this.ponteira[1] == -1)
				{
					this.lcd = "0.00";
					simulacao.multimetro.desconectado = true;
					this.vet_bornes_conectados[0] = false;
					this.vet_bornes_conectados[1] = false;
					if (this.plug_preto_pos == 0 && this.plug_verm_pos == 1 || this.plug_preto_pos == 1 && this.plug_verm_pos == 0)
					{
						if (this.id_bornes[0] != -1 && this.id_bornes[1] != -1 && this.peca_ponteira[0].categoria == pecas_categorias.BATERIA && this.peca_ponteira[1].categoria == pecas_categorias.BATERIA && this.id_bornes[0] != this.id_bornes[1])
						{
							if ((bool) this.obj_ponteira[0].GetComponent("peca_bateria") && this.obj_ponteira[0] == this.obj_ponteira[1] && (bool) ((dynamic) this.obj_ponteira[0].GetComponent("peca_bateria")).eh_pai || !(bool) ((dynamic) this.peca_ponteira[0]).pai_desconectado)
							{
								this.lcd = string.Empty + ((dynamic) this.peca_ponteira[0]).tensao;
							}
						}
					}
				}
				else if (this.ponteira[0] == this.ponteira[1])
				{
					// Both probes on one node read no voltage and leave the terminals
					// disconnected.
					this.lcd = "0.00";
					simulacao.multimetro.desconectado = true;
					this.vet_bornes_conectados[0] = false;
					this.vet_bornes_conectados[1] = false;
					simulacao.validaCkt(true);
				}
				else if (this.plug_preto_pos != -1 && this.plug_verm_pos != -1)
				{
					if (this.plug_preto_pos == 0 && this.plug_verm_pos == 1 || this.plug_preto_pos == 1 && this.plug_verm_pos == 0)
					{
						simulacao.multimetro.desconectado = false;
						this.vet_bornes_conectados[0] = true;
						this.vet_bornes_conectados[1] = true;
						simulacao.validaCkt(true);
						i = 0;
						// Finds the first voltage source; with none, or a zero one, the display is
						// "0.00" and the method returns at once, skipping the range check, the
						// report, the trim and the measurement record.
						while (i < oCircuito.nodos.length)
						{
							nodo elemento = oCircuito.nodos[i] as nodo;
							if (elemento.elemento == "V")
							{
								valorFonte = elemento.valor;
								break;
							}
							++i;
						}
						if (valorFonte == 0)
						{
							this.lcd = "0.00";
							return;
						}
						else
						{
							// Absolute difference between the probe nodes, or 0 when the walk from
							// the 0 V probe misses the battery.
							valor = this.testaTensao(oCircuito, true);
							this.lcd = valor.ToString();
						}
					}
					else
					{
						this.lcd = "0.00";
					}
				}
				// A reading above the range shows "0.00" here, unlike the "1   ." of the other
				// modes. A three-character reading gets ".0" appended, e.g. "220" becomes "220.0".
				if (!(this.val_escala() >= float.Parse(this.lcd)))
				{
					this.lcd = "0.00";
				}
				else
				{
					this.lcd = (this.lcd.Length == 3) ? this.lcd + ".0" : this.lcd;
				}
			}
			else
			{
				float tensao = 0;
				UnityScript.Lang.Array correntesResistores = null;
				UnityScript.Lang.Array correntesFontes = null;
				bool escalaCorreta = false;
				float limite = 0;
				int posicao = 0;
				if (this.seletor_tipo == enum_seletor_tipo.CORRENTE)
				{
					level_main.relatorio += "Multímetro setado para medição de corrente.\n";
					// With a loose probe no current is read, but the meter still burns when both
					// probes sit on different battery terminals under the same battery test as the
					// AC branch.
					if (this.ponteira[0] == -1 || this.ponteira[1] == -1)
					{
						simulacao.multimetro.desconectado = true;
						if (this.plug_preto_pos == -1 || this.plug_verm_pos == -1)
						{
						}
						else if (this.plug_preto_pos == 0 && this.plug_verm_pos == 1 || this.plug_preto_pos == 1 && this.plug_verm_pos == 0 || this.plug_preto_pos == 0 && this.plug_verm_pos == 2 || this.plug_preto_pos == 2 && this.plug_verm_pos == 0)
						{
							if (this.peca_ponteira[0] != null && this.peca_ponteira[1] != null && this.peca_ponteira[0].categoria == pecas_categorias.BATERIA && this.peca_ponteira[1].categoria == pecas_categorias.BATERIA && this.id_bornes[0] != this.id_bornes[1])
							{
								if ((bool) this.obj_ponteira[0].GetComponent("peca_bateria") && this.obj_ponteira[0] == this.obj_ponteira[1] && (bool) ((dynamic) this.obj_ponteira[0].GetComponent("peca_bateria")).eh_pai || !(bool) ((dynamic) this.peca_ponteira[0]).pai_desconectado)
								{
									this.lcd = string.Empty;
									this.setaQueimado(true);
									Cmsg.AddCheck(img_enum.SETA_ALERTA, "Amperímetro Queimou!");
									Cmsg.AddCheck(img_enum.SETA_DICA, "Tentar medir corrente com o circuito fechado danifica o amperímetro.");
									this.vet_bornes_conectados[0] = false;
									this.vet_bornes_conectados[1] = false;
									simulacao.validaCkt(true);
								}
							}
						}
						// Whatever happened above, this branch ends with the terminals
						// disconnected and "0.00" on the display.
						this.vet_bornes_conectados[0] = false;
						this.vet_bornes_conectados[1] = false;
						simulacao.validaCkt(true);
						this.lcd = "0.00";
					}
					else if (this.plug_preto_pos != -1 && this.plug_verm_pos != -1)
					{
						if (this.plug_preto_pos == 0 && this.plug_verm_pos == 1 || this.plug_preto_pos == 1 && this.plug_verm_pos == 0 || this.plug_preto_pos == 0 && this.plug_verm_pos == 2 || this.plug_preto_pos == 2 && this.plug_verm_pos == 0)
						{
							this.lcd = "0.00";
							simulacao.validaCkt(true);
							// Both checks use the vet_nos set above. A tensao of exactly 0 leaves
							// "0.00"; any other value, positive, negative or NaN, goes on.
							correnteCktAberto = this.testaCktAberto(oCircuito);
							tensao = this.testaTensaoParaCorrente(oCircuito, true);
							if (tensao > 0 || !(tensao >= 0))
							{
								// Current already flowing in an element between exactly the probe
								// nodes burns the meter in the else branch below.
								if (correnteCktAberto == 0)
								{
									if (this.vet_nos[0] != this.vet_nos[1])
									{
										corrente = 0;
										simulacao.multimetro.desconectado = false;
										this.vet_bornes_conectados[0] = true;
										this.vet_bornes_conectados[1] = true;
										simulacao.validaCkt(true);
										// These currents are read after validaCkt(true) has run
										// with the terminals flagged connected.
										correntesResistores = oCircuito.correntes.rCorrentes;
										correntesFontes = oCircuito.correntes.vCorrentes;
										if (correntesFontes.length > 0)
										{
											i = 0;
											// Unlike testaCktAberto, an element matches when
											// either of its nodes lines up with a probe in that
											// orientation. A match in the resistor loop below
											// overrides a source match; with no match the current
											// stays 0.
											while (i < correntesFontes.length)
											{
												nodo fonte = correntesFontes[i] as nodo;
												if (fonte.no1 == this.vet_nos[0] || fonte.no2 == this.vet_nos[1])
												{
													corrente = fonte.valor;
													break;
												}
												else if (fonte.no2 == this.vet_nos[0] || fonte.no1 == this.vet_nos[1])
												{
													corrente = fonte.valor;
													break;
												}
												++i;
											}
										}
										i = 0;
										while (i < correntesResistores.length)
										{
											nodo resistor = correntesResistores[i] as nodo;
											if (resistor.no1 == this.vet_nos[0] || resistor.no2 == this.vet_nos[1])
											{
												corrente = resistor.valor;
												break;
											}
											else if (resistor.no2 == this.vet_nos[0] || resistor.no1 == this.vet_nos[1])
											{
												corrente = resistor.valor;
												break;
											}
											++i;
										}
										escalaCorreta = true;
										// The 10 range allows 10 A, every other range 0.25 A. When
										// the jack disagrees with the range, the jack decides the
										// limit: jack 1 on the 10 range gives 0.25, jack 2 on
										// another range gives 10, and both leave "0.00".
										limite = (this.val_escala() != 10) ? 0.25f : 10f;
										if ((this.plug_preto_pos == 1 || this.plug_verm_pos == 1) && limite == 10)
										{
											this.lcd = "0.00";
											limite = 0.25f;
											escalaCorreta = false;
										}
										else if ((this.plug_preto_pos == 2 || this.plug_verm_pos == 2) && limite != 10)
										{
											this.lcd = "0.00";
											limite = 10;
											escalaCorreta = false;
										}
										// This overload check is for a jack that does not match
										// the range, so a wrong jack can still damage the meter;
										// the matching jack is checked below.
										if (!(corrente <= limite) && !escalaCorreta)
										{
											peca_multimetro.teste_corrente = false;
											this.lcd = string.Empty;
											this.setaQueimado(true);
											Cmsg.AddCheck(img_enum.SETA_ALERTA, "Amperímetro Queimou!");
											Cmsg.AddCheck(img_enum.SETA_DICA, "Corrente excedeu o limite da escala.");
											this.vet_bornes_conectados[0] = false;
											this.vet_bornes_conectados[1] = false;
											simulacao.validaCkt(true);
										}
										// Example: on the 0.2 range through jack 1 the limit is
										// 0.25, so 0.15 A is shown, 0.22 A shows "1   ." without
										// burning, and 0.3 A burns the meter.
										if (escalaCorreta)
										{
											if (!(corrente <= limite))
											{
												this.lcd = string.Empty;
												peca_multimetro.teste_corrente = false;
												this.setaQueimado(true);
												Cmsg.AddCheck(img_enum.SETA_ALERTA, "Amperímetro Queimou!");
												Cmsg.AddCheck(img_enum.SETA_DICA, "Corrente excedeu o limite da escala.");
												this.vet_bornes_conectados[0] = false;
												this.vet_bornes_conectados[1] = false;
												simulacao.validaCkt(true);
											}
											else
											{
												peca_multimetro.teste_corrente = true;
												if (!(corrente <= this.val_escala()))
												{
													this.lcd = "1   .";
												}
												else if (!(corrente <= this.val_escala() / 10000))
												{
													posicao = this.seletor_pos;
													texto = string.Empty;
													// Each position scales to its unit and trims digits
													// to fit the display. Position 3 uses mA with one
													// decimal, so 0.0123 A becomes "12.3". Positions 0
													// and 1 use µA, so 0.00005 A at position 1 becomes
													// "50". Currents up to a ten-thousandth of the range
													// (1 mA on 10 A) keep "0.00".
													if (posicao == 4)
													{
														// Amperes with at most two decimals: 1.2345 becomes
														// "1.23"; a value with no point keeps two integer
														// digits.
														texto = string.Empty + corrente;
														partes = texto.Split('.');
														if (partes.Length > 1 && partes[1].Length > 2)
														{
															partes[1] = partes[1].Substring(0, 2);
														}
														else if (partes[0].Length > 2)
														{
															partes[0] = partes[0].Substring(0, 2);
														}
													}
													else if (posicao == 3)
													{
														texto = string.Empty + (corrente * 1000);
														partes = texto.Split('.');
														if (partes.Length > 1 && partes[1].Length > 1)
														{
															partes[1] = partes[1].Substring(0, 1);
														}
														else if (partes[0].Length > 3)
														{
															partes[0] = partes[0].Substring(0, 3);
														}
													}
													else if (posicao == 2)
													{
														// Milliamperes with at most two decimals: 0.012345 A
														// gives "12.345", shown as "12.34".
														texto = string.Empty + (corrente * 1000);
														partes = texto.Split('.');
														if (partes.Length > 1 && partes[1].Length > 2)
														{
															partes[1] = partes[1].Substring(0, 2);
														}
														else if (partes[0].Length > 2)
														{
															partes[0] = partes[0].Substring(0, 2);
														}
													}
													else if (posicao == 1)
													{
														// Microamperes with no decimals: Substring(0, 0)
														// empties the fraction, and an integer part longer
														// than four digits is cut to four.
														texto = string.Empty + (corrente * 1000000);
														partes = texto.Split('.');
														if (partes.Length > 1 && partes[1].Length > 0)
														{
															partes[1] = partes[1].Substring(0, 0);
														}
														else if (partes[0].Length > 4)
														{
															partes[0] = partes[0].Substring(0, 4);
														}
													}
													else if (posicao == 0)
													{
														// Microamperes with one decimal; an integer part
														// longer than three digits is cut to three.
														texto = string.Empty + (corrente * 1000000);
														partes = texto.Split('.');
														if (partes.Length > 1 && partes[1].Length > 1)
														{
															partes[1] = partes[1].Substring(0, 1);
														}
														else if (partes[0].Length > 3)
														{
															partes[0] = partes[0].Substring(0, 3);
														}
													}
													// An empty integer part becomes "0"; the fraction is
													// added only when something of it is left.
													if (partes[0].Length > 0)
													{
														texto = partes[0];
													}
													else
													{
														texto = "0";
													}
													if (partes.Length > 1 && partes[1].Length > 0)
													{
														texto = texto + ("." + partes[1]);
													}
													this.lcd = string.Empty + texto;
												}
											}
										}
									}
									else
									{
										this.lcd = "0.00";
									}
								}
								else
								{
									this.lcd = string.Empty;
									simulacao.multimetro.desconectado = true;
									this.setaQueimado(true);
									Cmsg.AddCheck(img_enum.SETA_ALERTA, "Amperímetro Queimou!");
									Cmsg.AddCheck(img_enum.SETA_DICA, "Tentar medir corrente com o circuito fechado danifica o amperímetro.");
									this.vet_bornes_conectados[0] = false;
									this.vet_bornes_conectados[1] = false;
									simulacao.validaCkt(true);
								}
							}
						}
						else
						{
							this.lcd = "0.00";
						}
					}
				}
				else if (this.seletor_tipo == enum_seletor_tipo.RESISTENCIA)
				{
					level_main.relatorio += "Multímetro setado para medição de resistência.\n";
					// A probe off any terminal reads as over range.
					if (this.id_bornes[0] == -1 || this.id_bornes[1] == -1)
					{
						this.lcd = "1   .";
					}
					else if (this.plug_preto_pos != -1 && this.plug_verm_pos != -1)
					{
						if (this.plug_preto_pos == 0 && this.plug_verm_pos == 1 || this.plug_preto_pos == 1 && this.plug_verm_pos == 0)
						{
							bool bateriaDesconectada = false;
							// Both probes on one battery piece whose object has no peca_bateria
							// component and whose pai_desconectado is set: the reading takes the
							// circuit path below, on the battery's saved vet_nos_ant nodes, or on
							// -1 nodes when filho_desconectado is also set.
							if (this.peca_ponteira[0] == this.peca_ponteira[1] && this.peca_ponteira[0].categoria == pecas_categorias.BATERIA && !(bool) this.obj_ponteira[0].GetComponent("peca_bateria") && (bool) ((dynamic) this.peca_ponteira[0]).pai_desconectado)
							{
								bateriaDesconectada = true;
								if (!(bool) ((dynamic) this.peca_ponteira[0]).filho_desconectado)
								{
									this.vet_nos[0] = (int) ((dynamic) this.peca_ponteira[0]).vet_nos_ant[0];
									this.vet_nos[1] = (int) ((dynamic) this.peca_ponteira[0]).vet_nos_ant[1];
								}
								else
								{
									this.vet_nos[0] = -1;
									this.vet_nos[1] = -1;
								}
							}
							// Both probes on one non-wire piece: a resistor's value comes straight
							// from val_resistencia without the solved circuit, the same terminal
							// twice shows "0.00", and a battery burns the meter.
							if (this.peca_ponteira[0] == this.peca_ponteira[1] && this.peca_ponteira[0].categoria != pecas_categorias.FIO && !bateriaDesconectada)
							{
								if (this.peca_ponteira[0].categoria != pecas_categorias.BATERIA)
								{
									if (this.id_bornes[0] != this.id_bornes[1])
									{
										valor = (float) ((dynamic) this.peca_ponteira[0]).val_resistencia;
										// Over the range shows "1   ."; positions above 0 go to
										// SetaPrecisaoResistencia for kilo-ohm text.
										if (!(valor <= this.val_escala()))
										{
											this.lcd = "1   .";
										}
										else
										{
											posicao = this.seletor_pos;
											if (posicao == 0)
											{
												this.lcd = string.Empty + valor;
												// A short result gets one zero appended, after a point
												// if it has none: "89.6" shows "89.60", "150" "150.0".
												this.lcd = this.lcd + ((this.lcd.Length < 5) ? (this.lcd.Contains(".") ? "0" : ".0") : string.Empty);
											}
											else
											{
												this.SetaPrecisaoResistencia(valor, posicao);
											}
										}
									}
									else
									{
										this.lcd = "0.00";
									}
								}
								else
								{
									this.lcd = string.Empty;
									this.setaQueimado(true);
									Cmsg.AddCheck(img_enum.SETA_ALERTA, "Ohmímetro perdeu precisão de leitura!");
									Cmsg.AddCheck(img_enum.SETA_DICA, "Tentar medir resistência da fonte pode danificar o Ohmímetro!");
									this.vet_bornes_conectados[0] = false;
									this.vet_bornes_conectados[1] = false;
									simulacao.validaCkt(true);
								}
							}
							else
							{
								simulacao.multimetro.desconectado = true;
								this.vet_bornes_conectados[0] = false;
								this.vet_bornes_conectados[1] = false;
								simulacao.validaCkt(true);
								// Without voltimetro testaTensao gives one probe node's voltage;
								// above tensao_med_resistencia the meter burns, so a probe on a 5
								// V node burns it and one on 0.5 V does not.
								tensao = this.testaTensao(oCircuito, false);
								if (!(tensao <= peca_multimetro.tensao_med_resistencia))
								{
									this.lcd = string.Empty;
									this.setaQueimado(true);
									Cmsg.AddCheck(img_enum.SETA_ALERTA, "Ohmímetro perdeu precisão de leitura.");
									Cmsg.AddCheck(img_enum.SETA_DICA, "Tentar medir resistência com o circuito energizado pode danificar o Ohmímetro!");
									this.vet_bornes_conectados[0] = false;
									this.vet_bornes_conectados[1] = false;
									simulacao.validaCkt(true);
								}
								else if (this.vet_nos[0] != this.vet_nos[1])
								{
									simulacao.multimetro.desconectado = false;
									this.vet_bornes_conectados[0] = true;
									this.vet_bornes_conectados[1] = true;
									simulacao.validaCkt(true);
									// With the terminals connected the meter is a
									// tensao_med_resistencia source in the netlist; the current of
									// the first source sharing either probe node sets the
									// resistance below.
									correntesFontes = oCircuito.correntes.vCorrentes;
									i = 0;
									while (i < correntesFontes.length)
									{
										nodo fonte = correntesFontes[i] as nodo;
										if (fonte.no1 == this.vet_nos[0] || fonte.no2 == this.vet_nos[1])
										{
											corrente = fonte.valor;
											break;
										}
										else if (fonte.no2 == this.vet_nos[0] || fonte.no1 == this.vet_nos[1])
										{
											corrente = fonte.valor;
											break;
										}
										++i;
									}
									if (!(corrente <= 0))
									{
										// Ohm's law with the injected test voltage. For example, 1
										// V at 0.002 A gives 500 Ω, and zero or negative current
										// (an open circuit) reads as infinite.
										valor = (float) (peca_multimetro.tensao_med_resistencia / corrente);
									}
									else
									{
										valor = R_INFINITO;
									}
									// Example: 1 V over 0.0005 A gives 2000 Ω; with val_escala 200
									// that shows "1   .", with val_escala 2000 at seletor_pos 1 it
									// shows "2.0".
									if (!(valor <= this.val_escala()))
									{
										this.lcd = "1   .";
									}
									else
									{
										posicao = this.seletor_pos;
										if (posicao == 0)
										{
											this.lcd = string.Empty + valor;
											this.lcd = this.lcd + ((this.lcd.Length < 5) ? (this.lcd.Contains(".") ? "0" : ".0") : string.Empty);
										}
										else
										{
											this.SetaPrecisaoResistencia(valor, posicao);
										}
									}
								}
								else
								{
									this.lcd = "0.00";
								}
							}
						}
						else
						{
							this.lcd = "0.00";
						}
					}
				}
			}
			// The report line is written before the five-character trim, so it holds the full
			// text.
			if (this.verificaQueimado())
			{
				level_main.relatorio += "Queimou multímetro \n";
				peca_multimetro.qtd_queimou++;
			}
			else
			{
				level_main.relatorio += "Resultado da medida: " + this.lcd + "\n";
			}
			this.lcd = this.lcd.Substring(0, (this.lcd.Length > 5) ? 5 : this.lcd.Length);
			if (this.lcd != string.Empty && this.lcd != null)
			{
				// The measurement recorded parses simulacao.multimetro.lcd, not this instance's
				// lcd, and records -1 when that text is not a number; an empty display records
				// nothing.
				medida = (!float.TryParse(simulacao.multimetro.lcd, out medida)) ? -1f : float.Parse(simulacao.multimetro.lcd);
				relatorio_medicao.vet_medicoes.Add(medida);
			}
		}
	}

	public override void retiraPonteira ( int id_ponteira )
	{
		// Only the node is cleared; peca_ponteira and id_bornes stay, so the next imprimeLcd
		// recomputes the node while a piece is still set.
		this.ponteira[id_ponteira] = -1;
		this.vet_nos[id_ponteira] = -1;
	}

	public override float setaResistencia ( bool multimetro )
	{
		float resistencia;
		// AC voltage stores R_INFINITO and current stores R_ZERO in resistencia_base; resistance
		// mode returns tensao_med_resistencia, and OFF returns 0, both without touching
		// resistencia_base.
		if (this.seletor_tipo == enum_seletor_tipo.TENSAO_ALTERNADA)
		{
			this.resistencia_base = R_INFINITO;
			resistencia = this.resistencia_base;
		}
		else if (this.seletor_tipo == enum_seletor_tipo.CORRENTE)
		{
			this.resistencia_base = R_ZERO;
			resistencia = this.resistencia_base;
		}
		else
		{
			resistencia = (this.seletor_tipo != enum_seletor_tipo.RESISTENCIA) ? 0f : peca_multimetro.tensao_med_resistencia;
		}
		return resistencia;
	}

	/// <summary>
	/// In resistance mode the meter enters the netlist as a voltage source between its nodes, plus
	/// a zero-ohm element on node 0 that takes the next piece id. In other modes it is a single
	/// resistor. It returns false, so simulacao neither advances the id for it nor uses its nodes
	/// for gap filling.
	/// </summary>
	public override bool addCircuito ( int id )
	{
		if (this.seletor_tipo == enum_seletor_tipo.RESISTENCIA)
		{
			// setaResistencia returns tensao_med_resistencia here, so the source is 1 V unless
			// that static changes.
			simulacao.oCircuito.add(new nodo("V", id, this.vet_nos[0], this.vet_nos[1], this.setaResistencia(true)));
			simulacao.ID_PECAS++;
			simulacao.oCircuito.add(new nodo("R", simulacao.ID_PECAS, 0, 0, R_ZERO));
			simulacao.ID_PECAS++;
		}
		else
		{
			// In OFF mode the resistor's value is 0.
			simulacao.oCircuito.add(new nodo("R", id, this.vet_nos[0], this.vet_nos[1], this.setaResistencia(true)));
		}
		return false;
	}

	public override void SetaPrecisaoResistencia ( float res, int posicao )
	{
		// Converts to kilo-ohms, pads a short text with a zero as position 0 does, cuts to five
		// characters, then drops one more trailing character per position step. Example: 12345 Ω
		// at position 2 gives "12.345", cut to "12.34", shown as "12.3"; at position 3, 123456 Ω
		// gives "123.4", then "123". Position 0 is handled by the callers.
		res /= 1000;
		this.lcd = string.Empty + res;
		this.lcd = this.lcd + ((this.lcd.Length < 5) ? (this.lcd.Contains(".") ? "0" : ".0") : string.Empty);
		if (posicao == 1)
		{
			this.lcd = this.lcd.Substring(0, (this.lcd.Length > 5) ? 5 : this.lcd.Length);
			this.lcd = this.lcd.Substring(0, this.lcd.Length);
		}
		else if (posicao == 2)
		{
			this.lcd = this.lcd.Substring(0, (this.lcd.Length > 5) ? 5 : this.lcd.Length);
			this.lcd = this.lcd.Substring(0, this.lcd.Length - 1);
		}
		else if (posicao == 3)
		{
			this.lcd = this.lcd.Substring(0, (this.lcd.Length > 5) ? 5 : this.lcd.Length);
			this.lcd = this.lcd.Substring(0, this.lcd.Length - 2);
		}
		else if (posicao == 4)
		{
			this.lcd = this.lcd.Substring(0, (this.lcd.Length > 5) ? 5 : this.lcd.Length);
			// Position 4 drops four characters but keeps the first, so a short text such as "2.0"
			// shows "2".
			this.lcd = this.lcd.Substring(0, Math.Max(this.lcd.Length - 4, 1));
		}
	}
}
