using System;
using System.Collections;
using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class decomposicaoLUP : System.Object
{
	public UnityScript.Lang.Array matriz_A;
	public UnityScript.Lang.Array matriz_L;
	public UnityScript.Lang.Array matriz_U;
	public UnityScript.Lang.Array matriz_P;
	public UnityScript.Lang.Array vetor_B;
	public UnityScript.Lang.Array vetor_Y;
	public UnityScript.Lang.Array vetor_X;
	/// <summary>
	/// Copies A into three working matrices so elimination in U and the multipliers stored in L
	/// never change the caller's matrix. L and U are overwritten again during substitution, so
	/// after construction they hold products, not the factors.
	/// </summary>
	public decomposicaoLUP (UnityScript.Lang.Array matriz_A, UnityScript.Lang.Array vetor_B)
	{
		int i, j, k;
		float soma;
		this.matriz_A = new UnityScript.Lang.Array();
		this.matriz_L = new UnityScript.Lang.Array();
		this.matriz_U = new UnityScript.Lang.Array();
		i = 0;
		for (; i < matriz_A.length; i++)
		{
			this.matriz_A.Push(new UnityScript.Lang.Array());
			this.matriz_L.Push(new UnityScript.Lang.Array());
			this.matriz_U.Push(new UnityScript.Lang.Array());
			j = 0;
			while (j < ((IList)(matriz_A[i])).Count)
			{
				((UnityScript.Lang.Array)(this.matriz_A[i])).Push(celula(matriz_A, i, j));
				((UnityScript.Lang.Array)(this.matriz_L[i])).Push(celula(matriz_A, i, j));
				((UnityScript.Lang.Array)(this.matriz_U[i])).Push(celula(matriz_A, i, j));
				j++;
			}
		}
		//matriz identidade pra ser a matrizDeIdentidade
		this.matriz_P = FuncoesLANRERIA.identity(matriz_A.length);
		//decomposicao LUP da matriz A
		this.decompoeLUP();
		// B is permuted by the same row swaps as A, so that the system solved is L U x = P b.
		this.vetor_B = FuncoesLANRERIA.matrixmultiply(this.matriz_P, vetor_B);
		//algoritmo de substituicao de para frente:
		//Linha 1 eh o b[0] ja que nao tem multiplidores, e divido pela unica unidade da primeira linha:
		this.vetor_Y = new UnityScript.Lang.Array();
		this.vetor_Y.Push(System.Convert.ToSingle(this.vetor_B[0]) / elemento(matriz_L, 0, 0));
		// Unsolved entries of y are filled with 1 as placeholders. They only multiply columns of L
		// that are zero in the rows still being solved.
		i = 1;
		for ( ; i < this.matriz_A.length; i++)
			this.vetor_Y.Push(1f);
		k = 0;//k eh para saber em qual indice do vetor y estamos
		for (i = 0; i < this.matriz_A.length; i++)
		{
			for (j = 1; j < this.matriz_A.length; j++)
			//aqui queremos passar por todos os termos da coluna 'i' com j sendo a linha
				defineElemento(matriz_L, j, i, elemento(matriz_L, j, i) * System.Convert.ToSingle(vetor_Y[k]));
			k++;
			if (k < this.matriz_A.length)
                {
				soma = 0f;
                for(j = 0; j < this.matriz_A.length; j++)
					soma += elemento(matriz_L, k, j);
				// Subtracting the diagonal from the row sum leaves only the solved terms. For
				// example, with L row (0.5, 1), y0=4 and b1=6: (6 - 2) / 1 = 4.
				vetor_Y[k] = (System.Convert.ToSingle(this.vetor_B[k]) - (soma - elemento(matriz_L, k, k))) / elemento(matriz_L, k, k);
				//fazemos aqui a formula mesmo tendo um 0 na frente;
				//os multiplicadores sao os numeros de j;
			}
		}
		//agora o algoritmo de substituicao para tras:
		//agora K vai ser igual ao tamanho do vetor_Y -1 porque vamos fazer todos elementos
		k = this.matriz_A.length - 1;
		this.vetor_X = new UnityScript.Lang.Array();
		// Pushes 0..n-2 as placeholders for the unknowns. Each one is overwritten before its
		// column is used.
		for (i = 0; i < k; i++)
		this.vetor_X.Push(i);
		//vetor X in inicializado com os numeros ate @n-1@
		// Fazemos se o último elemento (coeficiente) na última linha for diferente de 0 (não dividir por zero).
		if (elemento(matriz_U, k, k) != 0f)
			vetor_X.Push(System.Convert.ToSingle(vetor_Y[k]) / elemento(matriz_U, k, k));
		else
			vetor_X.Push(0f);
		// Same column-scaling scheme as the forward pass, run from the last row upward. A zero
		// pivot yields 0 for that unknown instead of a division by zero.
		i = k;
		//vamos agora "entrar" reto na matriz U e trabzlhar com cada 1 dos seus conjuntos por vez
		while (i >= 0)
		{
			for (j = 0; j < this.matriz_A.length; j++)
				defineElemento(matriz_U, j, i, elemento(matriz_U, j, i) * System.Convert.ToSingle(vetor_X[k]));
			k--;
			if (k > -1)
                {
                //como k - 1 sera -1 dps do ultimo caso,vamos fazer um se k > -1;
                //a ideia e ir somando um por um dos elementos das colunas por vez ate chegar num elemento com um valor:
				soma = 0f;
				for (j = 0; j < this.matriz_A.length; j++)
					soma = soma + elemento(matriz_U, k, j);
				if (elemento(matriz_U, k, k) != 0f)
					vetor_X[k] = (System.Convert.ToSingle(vetor_Y[k]) - (soma - elemento(matriz_U, k, k))) / elemento(matriz_U, k, k);
				else
					vetor_X[k] = 0f;
				//como visto as outras 2 expressoes do while anterior, reordenamos os elementos na equacao.
			}
			i--;
		}
}

	private static object celula (UnityScript.Lang.Array matriz, int linha, int coluna)
	{
		return ((IList)matriz[linha])[coluna];
	}

	private static float elemento (UnityScript.Lang.Array matriz, int linha, int coluna)
	{
		return System.Convert.ToSingle(celula(matriz, linha, coluna));
	}

	private static void defineElemento (UnityScript.Lang.Array matriz, int linha, int coluna, object novo)
	{
		((IList)matriz[linha])[coluna] = novo;
	}

	public virtual void fazPivotamento (object coluna)
	{
		int i;
		object valor;
		object temp = null;
		object pivo = coluna;
		valor = celula(matriz_U, System.Convert.ToInt32(coluna), System.Convert.ToInt32(coluna));
		// Picks the row with the largest absolute value in the column. Because the comparison is
		// strict, a tie keeps the current row.
		for (i = System.Convert.ToInt32(coluna) + 1; i < this.matriz_A.length; i++)
		{
			if (Mathf.Abs(elemento(matriz_U, i, System.Convert.ToInt32(coluna))) > Mathf.Abs(System.Convert.ToSingle(valor)))
			{
				valor = celula(matriz_U, i, System.Convert.ToInt32(coluna));
				pivo = i;
			}
		}
		// Multipliers already stored for earlier columns must travel with their row, so L swaps
		// only columns 0..coluna, while U and P swap whole rows.
		if (System.Convert.ToInt32(pivo) != System.Convert.ToInt32(coluna))
		{
			// linha 2
			for (i = 0; i <= System.Convert.ToInt32(coluna); i++)
			{
        			temp = celula(matriz_L, System.Convert.ToInt32(coluna), i);
				defineElemento(matriz_L, System.Convert.ToInt32(coluna), i, celula(matriz_L, System.Convert.ToInt32(pivo), i));
				defineElemento(matriz_L, System.Convert.ToInt32(pivo), i, temp);
			}
			// linha 3
			for (i = 0; i < ((IList)this.matriz_U[System.Convert.ToInt32(coluna)]).Count; i++)
        		{
				temp = celula(matriz_U, System.Convert.ToInt32(coluna), i);
				defineElemento(matriz_U, System.Convert.ToInt32(coluna), i, celula(matriz_U, System.Convert.ToInt32(pivo), i));
				defineElemento(matriz_U, System.Convert.ToInt32(pivo), i, temp);
			}
			// linha 4
			for (i = 0; i < ((IList)this.matriz_P[System.Convert.ToInt32(coluna)]).Count; i++)
			{
				temp = celula(matriz_P, System.Convert.ToInt32(coluna), i);
				defineElemento(matriz_P, System.Convert.ToInt32(coluna), i, celula(matriz_P, System.Convert.ToInt32(pivo), i));
				defineElemento(matriz_P, System.Convert.ToInt32(pivo), i, temp);
			}
		}
	}

	//decomposicao LUP:
	public virtual void decompoeLUP ()
	{
		float m;
		int i;
		//linha 3:
		int l = 1;
		int ic = 0;
		int j;
		int k;
		for (i = 0; i < this.matriz_A.length; i++)
		{
			//linha 5
			fazPivotamento(i);
			// linha 6
			for (j = i + 1; j < matriz_A.length; j++)
			{
				// linha 7
				// A zero pivot gives 0 multipliers, so the counters l and ic still advance.
				if (elemento(matriz_U, i, i) == 0f)
				{
					m = 0f;
				}
				else
				// linha 9
					m = -(elemento(matriz_U, j, i) / elemento(matriz_U, i, i));
				// Stores the positive ratio U[j][i]/U[i][i]. m itself is negated so that the row
				// update below is an addition.
				defineElemento(matriz_L, l, ic, -m);
				if (l == this.matriz_A.length - 1)
				{
					l = ic + 2;
					ic++;
				}
				else
				l++;
				// linha 11
        			for (k = i; k < this.matriz_A.length; k++)
        				defineElemento(matriz_U, j, k, elemento(matriz_U, j, k) + (m * elemento(matriz_U, i, k)));
			}
		}

		// linha 13
		for (k = 0; k < this.matriz_A.length; k++)
		{
			// linha 14
			for (j = 0; j < this.matriz_A.length; j++)
			{
				// linhas 15 e 17
				if (j == k)
					defineElemento(matriz_L, j, k, 1f);
				else
				// linhas 19 e 21
        				if (j < k)
        					defineElemento(matriz_L, j, k, 0f);
			}
		}

	}
	public virtual UnityScript.Lang.Array getVoltagensNodais ()
	{
        	int vn;
		UnityScript.Lang.Array vetorRetorno = new UnityScript.Lang.Array();
		// Ground is placed at index 0, so entry n is the voltage of node n.
		vetorRetorno.Push(0);
		for (vn = 0; vn < this.vetor_X.length; vn++)
			vetorRetorno.Push(vetor_X[vn]);
		return vetorRetorno;
	}
	public virtual string getVoltagensNodaisTxt ()
	{
		int vn;
		string retorno = "Tensões Nodais:\n";
		UnityScript.Lang.Array aux = getVoltagensNodais();
		// V0 is always the ground entry.
		for (vn = 0; vn < aux.length; vn++)
			retorno = retorno + ("V" + vn + " = " + aux[vn] + "V\n");
		return retorno + "\n";
	}
    
}
