/*
 * Static helpers over UnityScript Array and IList values: an equality search, a product of a
 * square matrix stored as an Array of row Arrays with a vector, an identity-matrix builder and a
 * comparer that orders matrices by their top-left element.
 */
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class FuncoesLANRERIA : object
{
    public FuncoesLANRERIA()
    {}
    
    public static int indexOf(object vet, object val)
    {
        // The argument must be an IList or the cast throws; object.Equals lets a null val match a
        // null entry, and -1 means no match.
        IList lista = (IList)vet;
        for (int i = 0; i < lista.Count; i++)
            if (object.Equals(val, lista[i]))
                return i;
        return -1;
    }
    
    //multiplica matriz * vetor (n x n) * (n x 1)
    public static Array matrixmultiply(Array mat, Array vet)
    {
        int i;
        int j;
        Array res = new Array();
        for (i = 0; i < mat.length; i++)
            {
            // Each row gets its own running sum starting at 0f, so the result has one entry per
            // row; for [[1,2],[3,4]] times [1,1] it gives [3,7].
            res.Push(0f);
            IList linha = (IList)mat[i];
            for (j = 0; j < linha.Count; j++)
                res[i] = System.Convert.ToSingle(res[i]) + System.Convert.ToSingle(linha[j]) * System.Convert.ToSingle(vet[j]);
            }
        
        return res;
    }
    
    //cria identidade nxn
    public static Array identity(int tam)
    {
        int i, j;
        
        Array mat = new Array();
        for (i = 0; i < tam; i++)
            {
            mat.Push(new Array());
            for (j = 0; j < tam; j++)
                ((Array)mat[i]).Push( (i == j)?1f:0f );
            }
        
        return mat;    
    }
    
    public static int sort_mat(Array a, Array b)
    {    
        // The difference is truncated to int, so top-left values under 1 apart compare as equal,
        // e.g. 2.7 against 2.2 gives 0.
        return (int)(System.Convert.ToDouble(((IList)a[0])[0]) - System.Convert.ToDouble(((IList)b[0])[0]));
    }
}
