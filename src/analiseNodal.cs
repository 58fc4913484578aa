using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class analiseNodal
{
	public Array nodos;

	public Array sNList;

	public Array fSNList;

	public Array adjMatrix;

	public Array aMatrix;

	public Array bVector;

	public Array aNList;

	/// <summary>
	/// Builds A·v = b for node voltages 1..N, with ground as node 0. The order matters: resistors
	/// and current sources go in first, then grounded voltage sources, then floating groups tied to
	/// ground, and last the remaining floating groups in thirdUpdate. Each later step overwrites
	/// whole rows written by the earlier ones.
	/// </summary>
	public analiseNodal(Array nodos)
	{
		int a;
		int b;
		int j;
		int linha;
		Array linhas;
		Array novaLinha;
		Array last;
		nodo node;
		this.nodos = nodos;
		sNList = new Array();
		fSNList = new Array();
		setAdjacentNodesList();
		for (a = 1; a < adjMatrix.length; a++)
		{
			// Appends a third slot to each adjacency entry that holds the summed conductance of
			// every resistor touching that node. For example, 2 Ω and 4 Ω resistors give 0.5 +
			// 0.25 = 0.75. A resistor with both ends on the node counts twice, and its two
			// off-diagonal terms below, both on the diagonal, take it off again. Entry 0 is
			// skipped here and never gets this slot.
			AsArray(adjMatrix[a]).Push(new Array());
			last = AsArray(AsArray(adjMatrix[a])[AsArray(adjMatrix[a]).length - 1]);
			last.Push(0f);
			for (b = 0; b < nodos.length; b++)
			{
				node = AsNode(nodos[b]);
				if (node.elemento == "R")
				{
					if (node.no1 == ToInt(AsArray(AsArray(adjMatrix[a])[0])[0]))
						last[last.length - 1] = ToFloat(last[last.length - 1]) + 1f / node.valor;
					if (node.no2 == ToInt(AsArray(AsArray(adjMatrix[a])[0])[0]))
						last[last.length - 1] = ToFloat(last[last.length - 1]) + 1f / node.valor;
				}
			}
		}

		aMatrix = new Array();
		for (a = 0; a < adjMatrix.length - 1; a++)
		{
			novaLinha = new Array();
			for (j = 0; j < adjMatrix.length - 1; j++)
			{
				novaLinha.Push(0f);
			}
			// Row a takes its diagonal from adjacency entry a + 1, so entry 0 supplies no row.
			last = AsArray(AsArray(adjMatrix[a + 1])[AsArray(adjMatrix[a + 1]).length - 1]);
			novaLinha[a] = last[last.length - 1];
			aMatrix.Push(novaLinha);
		}

		for (b = 0; b < nodos.length; b++)
		{
			node = AsNode(nodos[b]);
			// A resistor with no1 at ground adds only to a diagonal, so there is no off-diagonal
			// term. Out-of-range node numbers are logged and skipped instead of throwing.
			if (node.elemento == "R" && !(node.no1 == 0))
			{
				if (node.no1 > aMatrix.length)
					Debug.Log("no1=" + node.no1 + " > aMatrix.length=" + aMatrix.length);
				else
				{
					if (node.no2 <= 0)
						Debug.Log("no2<=0 " + node.no2);
					else if (node.no2 > aMatrix.length)
						Debug.Log("no2=" + node.no2 + " > aMatrix.length=" + aMatrix.length);
					else
					{
						// The off-diagonal terms are kept symmetric, and each resistor subtracts
						// 1/R from both A[no1][no2] and A[no2][no1].
						AsArray(aMatrix[node.no1 - 1])[node.no2 - 1] = ToFloat(AsArray(aMatrix[node.no1 - 1])[node.no2 - 1]) - 1f / node.valor;
						AsArray(aMatrix[node.no2 - 1])[node.no1 - 1] = ToFloat(AsArray(aMatrix[node.no2 - 1])[node.no1 - 1]) - 1f / node.valor;
					}
				}
			}
		}
		bVector = new Array();
		for (a = 0; a < adjMatrix.length - 1; a++)
		{
			bVector.Push(0f);
		}
		for (a = 0; a < nodos.length; a++)
		{
			node = AsNode(nodos[a]);
			if (node.elemento == "I")
			{
				// The current is treated as leaving no1 (−valor) and entering no2 (+valor). A
				// ground end adds nothing.
				if (!(node.no1 == 0))
					bVector[node.no1 - 1] = ToFloat(bVector[node.no1 - 1]) - node.valor;
				if (!(node.no2 == 0))
					bVector[node.no2 - 1] = ToFloat(bVector[node.no2 - 1]) + node.valor;
			}
		}

		setSNList();

		aNList = new Array();
		for (a = 0; a < nodos.length; a++)
		{
			node = AsNode(nodos[a]);
			if (node.elemento == "V")
			{
				// These grounded sources are stored as copies, and setFSNList reads this list. A
				// source with both ends at ground gives no equation and is left out.
				if ((node.no1 == 0 || node.no2 == 0) && node.no1 != node.no2)
					aNList.Push(new nodo(node));
			}
		}

		setFSNList();

		for (a = 0; a < aNList.length; a++)
		{
			node = AsNode(aNList[a]);
			for (b = 0; b < aMatrix.length; b++)
			{
				// The KCL row of no2 is replaced by v[no2] = −valor. This indexes by no2, so the
				// grounded terminal is expected to be no1.
				AsArray(aMatrix[node.no2 - 1])[b] = 0f;
			}
			AsArray(aMatrix[node.no2 - 1])[node.no2 - 1] = 1f;
			bVector[node.no2 - 1] = -node.valor;
		}

		for (a = 0; a < fSNList.length; a++)
		{
			// linhas holds the nodes whose row already has an equation, the grounded sources' no2
			// first. A source with one end there takes the row of its other end.
			linhas = new Array();
			for (b = 0; b < aNList.length; b++)
				linhas.Push(AsNode(aNList[b]).no2);
			for (b = 0; b < AsArray(fSNList[a]).length; b++)
			{
				node = AsNode(AsArray(fSNList[a])[b]);
				linha = (FuncoesLANRERIA.indexOf(linhas, node.no1) >= 0) ? node.no2 : node.no1;
				if (FuncoesLANRERIA.indexOf(linhas, linha) >= 0 || FuncoesLANRERIA.indexOf(linhas, node.no1 + node.no2 - linha) < 0)
					continue;
				linhas.Push(linha);
				for (j = 0; j < aMatrix.length; j++)
				{
					// Each source in a ground-tied floating group turns that row into v[no1] −
					// v[no2] = valor.
					AsArray(aMatrix[linha - 1])[j] = 0f;
				}
				AsArray(aMatrix[linha - 1])[node.no1 - 1] = 1f;
				AsArray(aMatrix[linha - 1])[node.no2 - 1] = -1f;
				bVector[linha - 1] = node.valor;
				// The scan starts over, so a source passed over before may now have an end placed.
				b = -1;
			}
		}
		thirdUpdate();
	}

	/// <summary>
	/// Each adjacency entry is [[node], [neighbours]]. Neighbours are deduplicated, and the entries
	/// and neighbour lists are sorted at the end. At least one element is needed because nodos[0]
	/// is read directly. The first element seeds an entry for each of its nodes, so only one when
	/// no1 equals no2, unless it is the only element (the simulation's lone 0.01 resistor on node
	/// 1), which seeds two so that the system keeps one row.
	/// </summary>
	public virtual void setAdjacentNodesList()
	{
		int a;

		int b;

		bool achou;

		int pos = 0;

		adjMatrix = new Array();

		adjMatrix.Push(new Array());
		AsArray(adjMatrix[0]).Push(new Array());
		AsArray(AsArray(adjMatrix[0])[0]).Push(AsNode(nodos[0]).no1);
		AsArray(adjMatrix[0]).Push(new Array());
		AsArray(AsArray(adjMatrix[0])[1]).Push(AsNode(nodos[0]).no2);

		if (AsNode(nodos[0]).no2 != AsNode(nodos[0]).no1 || nodos.length == 1)
		{
			adjMatrix.Push(new Array());
			AsArray(adjMatrix[1]).Push(new Array());
			AsArray(AsArray(adjMatrix[1])[0]).Push(AsNode(nodos[0]).no2);
			AsArray(adjMatrix[1]).Push(new Array());
			AsArray(AsArray(adjMatrix[1])[1]).Push(AsNode(nodos[0]).no1);
		}

		// For each later element, its no1 and its no2 are looked up separately, so each end either
		// extends an existing entry's neighbours or creates a new entry.
		for (a = 1; a < nodos.length; a++)
		{
			achou = false;
			for (b = 0; b < adjMatrix.length; b++)
			{
				if (ToInt(AsArray(AsArray(adjMatrix[b])[0])[0]) == AsNode(nodos[a]).no1)
				{
					achou = true;
					pos = b;
					break;
				}
			}
            if (achou)
            {
                achou = false;
                if (FuncoesLANRERIA.indexOf(AsArray(AsArray(adjMatrix[pos])[1]), AsNode(nodos[a]).no2) < 0)
                    AsArray(AsArray(adjMatrix[pos])[1]).Push(AsNode(nodos[a]).no2);
            }
            else
            {
                adjMatrix.Push(new Array());
                AsArray(adjMatrix[adjMatrix.length - 1]).Push(new Array());
                AsArray(AsArray(adjMatrix[adjMatrix.length - 1])[0]).Push(AsNode(nodos[a]).no1);
                AsArray(adjMatrix[adjMatrix.length - 1]).Push(new Array());
                AsArray(AsArray(adjMatrix[adjMatrix.length - 1])[1]).Push(AsNode(nodos[a]).no2);
            }

            for (b = 0; b < adjMatrix.length; b++)
            {
                if (ToInt(AsArray(AsArray(adjMatrix[b])[0])[0]) == AsNode(nodos[a]).no2)
                {
                    achou = true;
                    pos = b;
                    break;
                }
            }
            if (achou)
            {
                if (FuncoesLANRERIA.indexOf(AsArray(AsArray(adjMatrix[pos])[1]), AsNode(nodos[a]).no1) < 0)
                    AsArray(AsArray(adjMatrix[pos])[1]).Push(AsNode(nodos[a]).no1);
            }
            else
            {
                adjMatrix.Push(new Array());
                AsArray(adjMatrix[adjMatrix.length - 1]).Push(new Array());
                AsArray(AsArray(adjMatrix[adjMatrix.length - 1])[0]).Push(AsNode(nodos[a]).no2);
                AsArray(adjMatrix[adjMatrix.length - 1]).Push(new Array());
                AsArray(AsArray(adjMatrix[adjMatrix.length - 1])[1]).Push(AsNode(nodos[a]).no1);
            }
        }

        adjMatrix.Sort((x, y) => FuncoesLANRERIA.sort_mat((Array)x, (Array)y));

        for (a = 0; a < adjMatrix.length; a++)
            if (AsArray(adjMatrix[a]).length > 1)
                AsArray(AsArray(adjMatrix[a])[1]).Sort();
    }

    /// <summary>
    /// Turns each remaining group of floating voltage sources into a supernode. The lowest node's
    /// row becomes the KCL sum over the whole group, and the other rows become voltage constraints.
    /// </summary>
    public virtual void thirdUpdate()
    {
        int a;

        int b;

        int c;

        Array nosGrupo;

        int pos1;

        int pos2;

        int first;

        int linha;

        Array linhas;

        nodo node;

        for (a = 0; a < sNList.length; a++)
        {
            nosGrupo = new Array();
            for (b = 0; b < AsArray(sNList[a]).length; b++)
            {
                node = AsNode(AsArray(sNList[a])[b]);
                if (FuncoesLANRERIA.indexOf(nosGrupo, node.no1) < 0)
                    nosGrupo.Push(node.no1);
                if (FuncoesLANRERIA.indexOf(nosGrupo, node.no2) < 0)
                    nosGrupo.Push(node.no2);
            }
            nosGrupo.Sort();
            // nosGrupo holds the distinct nodes of the group, and it is sorted so the row of the
            // lowest node carries the combined equation.
            first = ToInt(nosGrupo[0]) - 1;
            for (b = 0; b < nosGrupo.length; b++)
            {
                // All the group's b entries are cleared, and only the first row is rebuilt.
                bVector[ToInt(nosGrupo[b]) - 1] = 0f;
            }
            for (b = 0; b < aMatrix.length; b++)
            {
                AsArray(aMatrix[first])[b] = 0f;
            }

            for (b = 0; b < nosGrupo.length; b++)
            {
                for (c = 0; c < nodos.length; c++)
                {
                    node = AsNode(nodos[c]);
                    if (node.elemento == "R")
                    {
                        // Each node adds the conductance of every resistor touching it in its own
                        // column. For example, 1 Ω and 2 Ω resistors at node 3 put 1.5 in column
                        // 3.
                        if (node.no1 == ToInt(nosGrupo[b])) AsArray(aMatrix[first])[ToInt(nosGrupo[b]) - 1] = ToFloat(AsArray(aMatrix[first])[ToInt(nosGrupo[b]) - 1]) + 1f / node.valor;
                        if (node.no2 == ToInt(nosGrupo[b])) AsArray(aMatrix[first])[ToInt(nosGrupo[b]) - 1] = ToFloat(AsArray(aMatrix[first])[ToInt(nosGrupo[b]) - 1]) + 1f / node.valor;
                    }
                }
            }

            if (ToInt(nosGrupo[0]) > 0 && ToInt(nosGrupo[0]) <= aMatrix.length)
            {
                for (b = 0; b < nodos.length; b++)
                {
                    node = AsNode(nodos[b]);
                    pos1 = FuncoesLANRERIA.indexOf(nosGrupo, node.no1);
                    pos2 = FuncoesLANRERIA.indexOf(nosGrupo, node.no2);
                    if (node.elemento == "R" && node.no1 != 0)
                    {
                        if (pos1 >= 0 && node.no2 > 0 && node.no2 <= aMatrix.length)
                            AsArray(aMatrix[first])[node.no2 - 1] = ToFloat(AsArray(aMatrix[first])[node.no2 - 1]) - 1f / node.valor;
                        if (pos2 >= 0 && node.no1 <= aMatrix.length)
                            AsArray(aMatrix[first])[node.no1 - 1] = ToFloat(AsArray(aMatrix[first])[node.no1 - 1]) - 1f / node.valor;
                    }
                    if (node.elemento == "I")
                    {
                        // A current source with both ends inside the group cancels out of the
                        // supernode sum.
                        if (pos1 >= 0 && pos2 >= 0)
                            continue;
                        // Every source with one end in the group adds its current to b[first].
                        if (pos1 >= 0)
                            bVector[first] = ToFloat(bVector[first]) - node.valor;
                        else if (pos2 >= 0)
                            bVector[first] = ToFloat(bVector[first]) + node.valor;
                    }
                }
            }

            // The constraint rows are written after the KCL row. linhas holds the nodes whose row
            // already has an equation, the lowest node first; a source with one end there takes the
            // row of its other end, so no row is written twice.
            linhas = new Array();
            linhas.Push(ToInt(nosGrupo[0]));
            for (b = 0; b < AsArray(sNList[a]).length; b++)
            {
                node = AsNode(AsArray(sNList[a])[b]);
                linha = (FuncoesLANRERIA.indexOf(linhas, node.no1) >= 0) ? node.no2 : node.no1;
                if (FuncoesLANRERIA.indexOf(linhas, linha) >= 0 || FuncoesLANRERIA.indexOf(linhas, node.no1 + node.no2 - linha) < 0)
                    continue;
                linhas.Push(linha);
                for (c = 0; c < aMatrix.length; c++)
                    AsArray(aMatrix[linha - 1])[c] = 0f;
                AsArray(aMatrix[linha - 1])[node.no1 - 1] = 1f;
                AsArray(aMatrix[linha - 1])[node.no2 - 1] = -1f;
                bVector[linha - 1] = node.valor;
                // The scan starts over, so a source passed over before may now have an end placed.
                b = -1;
            }
        }
    }

    /// <summary>
    /// Groups floating (neither end at ground) voltage sources. A source starts a new group only
    /// when neither of its nodes has been seen before. Otherwise it is appended to the group of
    /// the node it shares, and one that shares nodes with two groups joins them.
    /// </summary>
    public virtual void setSNList()
    {
        int a;

        int grupo;

        int grupoNo2;

        int k;

        Array fontes = new Array();
        Array nos = new Array();
        // grupos[k] is the group of node nos[k].
        Array grupos = new Array();

        sNList = new Array();
        for (a = 0; a < nodos.length; a++)
        {
            if (AsNode(nodos[a]).elemento == "V" && AsNode(nodos[a]).no1 != 0 && AsNode(nodos[a]).no2 != 0)
                fontes.Push(new nodo(AsNode(nodos[a])));
        }
        if (fontes.length > 0)
        {
            sNList.Push(new Array());
            AsArray(sNList[sNList.length - 1]).Push(fontes[0]);
            nos.Push(AsNode(fontes[0]).no1);
            nos.Push(AsNode(fontes[0]).no2);
            grupos.Push(0);
            grupos.Push(0);
        }
        for (a = 1; a < fontes.length; a++)
        {
            if (FuncoesLANRERIA.indexOf(nos, AsNode(fontes[a]).no1) < 0 && FuncoesLANRERIA.indexOf(nos, AsNode(fontes[a]).no2) < 0)
                sNList.Push(new Array());
            grupo = FuncoesLANRERIA.indexOf(nos, AsNode(fontes[a]).no1);
            if (grupo < 0)
                grupo = FuncoesLANRERIA.indexOf(nos, AsNode(fontes[a]).no2);
            grupo = (grupo < 0) ? sNList.length - 1 : ToInt(grupos[grupo]);
            grupoNo2 = FuncoesLANRERIA.indexOf(nos, AsNode(fontes[a]).no2);
            grupoNo2 = (grupoNo2 < 0) ? grupo : ToInt(grupos[grupoNo2]);
            if (grupoNo2 != grupo)
            {
                // A source joining two groups moves the group of its no2 into the group of its
                // no1, and leaves that one empty.
                for (k = 0; k < AsArray(sNList[grupoNo2]).length; k++)
                    AsArray(sNList[grupo]).Push(AsArray(sNList[grupoNo2])[k]);
                sNList[grupoNo2] = new Array();
                for (k = 0; k < grupos.length; k++)
                    if (ToInt(grupos[k]) == grupoNo2)
                        grupos[k] = grupo;
            }
            AsArray(sNList[grupo]).Push(new nodo(AsNode(fontes[a])));
            nos.Push(AsNode(fontes[a]).no1);
            nos.Push(AsNode(fontes[a]).no2);
            grupos.Push(grupo);
            grupos.Push(grupo);
        }
        // The groups left empty by a join are dropped.
        for (a = sNList.length - 1; a >= 0; a--)
            if (AsArray(sNList[a]).length == 0)
                sNList.splice(a, 1);
    }

    /// <summary>
    /// Groups sharing any node with a grounded source's no2 are copied to fSNList, with one copy
    /// for each matching grounded source. The remaining groups become the new sNList.
    /// </summary>
    public virtual void setFSNList()
    {
        int a;

        int b;

        int c;

        Array nos;

        Array indexes = new Array();

        Array restantes = new Array();

        fSNList = new Array();

        for (a = 0; a < sNList.length; a++)
        {
            indexes.Push(a);
        }

        for (a = 0; a < sNList.length; a++)
        {
            nos = new Array();
            for (b = 0; b < AsArray(sNList[a]).length; b++)
            {
                nos.Push(AsNode(AsArray(sNList[a])[b]).no1);
                nos.Push(AsNode(AsArray(sNList[a])[b]).no2);
            }
            for (b = 0; b < aNList.length; b++)
            {
                if (FuncoesLANRERIA.indexOf(nos, AsNode(aNList[b]).no2) >= 0)
                {
                    c = FuncoesLANRERIA.indexOf(indexes, a);
                    // Removing the index makes later matches for the same group a no-op here, but
                    // they still push another copy.
                    if (c >= 0) indexes.splice(c, 1);
                    fSNList.Push(new Array());
                    for (c = 0; c < AsArray(sNList[a]).length; c++)
                        AsArray(fSNList[fSNList.length - 1]).Push(new nodo(AsNode(AsArray(sNList[a])[c])));
                }
            }
        }
        for (a = 0; a < indexes.length; a++)
        {
            restantes[a] = new Array();
            for (b = 0; b < AsArray(sNList[ToInt(indexes[a])]).length; b++)
                AsArray(restantes[a]).Push(new nodo(AsNode(AsArray(sNList[ToInt(indexes[a])])[b])));
        }
        sNList = restantes;
    }

    private static Array AsArray(object value)
    {
        return value as Array;
    }

    private static nodo AsNode(object value)
    {
        return value as nodo;
    }

    private static float ToFloat(object value)
    {
        return System.Convert.ToSingle(value);
    }

    private static int ToInt(object value)
    {
        return System.Convert.ToInt32(value);
    }
}
