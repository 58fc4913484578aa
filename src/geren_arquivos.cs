/*
 * Builds a flat JSON record as plain text in the static str_arq, adding and finding pairs by
 * string search, parses text with LitJson and hands saving, loading and the file explorer to an
 * Arquivo instance. All state except the skin is static, so every instance shares one record and
 * one Arquivo. An Inicializa overload must run before the methods that use arquivo. LoadArq parses
 * what it loads into json_global, and the JsonData readers return a "msg_err: " text instead of
 * throwing.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class geren_arquivos
{
    [System.NonSerialized]
    public static bool salvou = false;
    [System.NonSerialized]
    public static string str_arq;
    [System.NonSerialized]
    public static JsonData json_global;
    [System.NonSerialized]
    public static Arquivo arquivo;
    protected GUISkin skinMenu;
    public geren_arquivos()
    {}
    
    /// <summary>
    /// Empties the record and replaces the shared Arquivo; unlike the other overload it leaves
    /// skinMenu unset, which DesenhaBotaoSalvar needs.
    /// </summary>
    public virtual void Inicializa()
    {
        json_global = null;
        str_arq = "";
        
        arquivo = new Arquivo();
    }
    
    public virtual void Inicializa(GUISkin skin, Texture2D [] vetImg)
    {
        json_global = null;
        str_arq = "";
        skinMenu = skin;
        
        arquivo = new Arquivo(skin, vetImg);    
    }
    
    public virtual void SetSkin(GUISkin skin, Texture2D [] vetImg)
    {
        skinMenu = skin;
        arquivo.SetSkin(skin, vetImg);
    }
    
    /// <summary>
    /// Clears the record but keeps the current Arquivo and skin.
    /// </summary>
    public virtual void Reinicia()
    {
        json_global = null;
        str_arq = "";
    }
    
    public virtual void SetValue(string nome, string valor)
    {
        //name : "value"
        string antigo = GetValue(nome, false);
        // An empty old value is ambiguous, so the key search decides between appending and
        // replacing; the search looks for the name followed by a colon, so a value does not match.
        if ( (antigo == "") && (str_arq.IndexOf("\""+nome+"\":") < 0) ) //so insere se nao tem
            {
            // A record already closed by FechaString takes the new pair inside its braces.
            bool fechada = str_arq.EndsWith("}");
            if (fechada) str_arq = str_arq.Remove(str_arq.Length-1);
            if (str_arq.Length > 0)
                str_arq += ",";
            str_arq += "\""+nome+"\":\""+valor+"\"";    
            if (fechada) str_arq += "}";
            }
        else
            str_arq = str_arq.Replace("\""+nome+"\":\""+antigo+"\"", "\""+nome+"\":\""+valor+"\"");
    }
    
    public virtual void SetValue(string nome, string [] vet)
    {
        //name : [ "value" , "value"]
        string antigo = GetValue(nome, true);
        string novo = "[";
        for (int i = 0; i < vet.Length; i++)
            novo += ((i>0)?",":"")+"\""+vet[i]+"\"";
        novo += "]";
        // An existing array key yields at least "[]", so an empty result means the key is absent;
        // an empty vet is written as [].
        if ( antigo == "" ) //so insere se nao tem
            {
            bool fechada = str_arq.EndsWith("}");
            if (fechada) str_arq = str_arq.Remove(str_arq.Length-1);
            if (str_arq.Length > 0)
                str_arq += ",";
            str_arq += "\""+nome+"\":"+novo;    
            if (fechada) str_arq += "}";
            }
        else
            str_arq = str_arq.Replace("\""+nome+"\":"+antigo, "\""+nome+"\":"+novo);
    }
    
    public virtual string GetValue(string nome, bool isVet)
    {
        //name : "value"
        string pre = "\""+nome+ (isVet?"\":[":"\":\"");
        if (str_arq.IndexOf(pre) < 0 )
            return "";
        // Only the name as a key of the kind asked for is found; values are read up to the next
        // quote or bracket, so they cannot contain those characters.
        int start = str_arq.IndexOf(pre) + pre.Length;
        int end = str_arq.IndexOf(isVet?"]":"\"", start);
        
        string res = str_arq.Substring(start, end - start);
        if (isVet)
            res = "["+res+"]";
        return res;
    }
    
    public virtual string GetValue(string nome, JsonData jd)
    {
        //name : "value"
        string res;
        try
            {
            // Any exception, such as a missing key, a non-string value or null data, is caught and
            // turned into the returned message.
            res = (jd[nome] as IJsonWrapper).GetString();
            }
        catch(System.Exception e)
            {
            res = "msg_err: "+e.Message;
            }
        return res;
    }
    
    public virtual string GetValue(string nome, int index, JsonData jd)
    {
        //name : [ "value" , "value"]
        string res;
        try
            {
            res = (jd[nome][index] as IJsonWrapper).GetString();
            }
        catch(System.Exception e)
            {
            res = "msg_err: "+e.Message;
            }
        return res;
    }
    
    public virtual string GetValue(string nome, string nomevar, int index, JsonData jd)
    {
        //name : [{ "abc": "xxx", "abc": "xxx", "abc": "xxx"}, {...}, {...}]
        string res;
        try
            {
            res = (jd[nome][index][nomevar] as IJsonWrapper).GetString();
            }
        catch(System.Exception e)
            {
            res = "msg_err: "+e.Message;
            }
        return res;
    }
    
    public virtual JsonData ToJson()
    {
        JsonData res = null;
        try
            {
            // A parse failure is logged and gives null, so callers must test for null before
            // indexing.
            res = JsonMapper.ToObject(str_arq);    
            }
        catch(System.Exception e)
            {
            Debug.LogWarning(e.Message);
            return null;
            }
        return res;
    }
    
    public virtual JsonData ToJson(string json)
    {
        JsonData res = null;
        try
            {
            // LoadArq keeps this result in json_global, so a file that fails to parse leaves it
            // null.
            res = JsonMapper.ToObject(json);    
            }
        catch(System.Exception e)
            {
            Debug.LogWarning(e.Message);
            return null;
            }
        return res;
    }
    
    public virtual void FechaString()
    {
        // Wrapping happens only while the text has no "{" anywhere, so repeated calls add no
        // second pair of braces.
        if (str_arq.IndexOf("{") < 0)
            {
            str_arq = str_arq.Insert(0, "{");
            str_arq += "}";
            Debug.LogWarning("fecha: "+str_arq);
            }
    }
    
    public virtual void ShowDebug()
    {
        Debug.Log("str_arq: " + str_arq);    
    }
    
    public virtual void DesenhaBotaoSalvar(Rect rectBotao, System.Action saveFunction)
    {
        // Immediate-mode GUI: this is called every GUI pass and the block runs only on the pass
        // where the button is clicked, saving first and then leaving load mode.
        if ( GUI.Button(rectBotao, "Concluir serviço", skinMenu.button) )
            {
            saveFunction();
            SetModoArquivo(false);
            if ( Application.loadedLevelName == "level_main" ) 
                    gui.FechaJanelas();
            menu.showExplorador = true;
            }
    }
    
    public virtual string NomeArq()
    {
        return arquivo.NomeArq(true);
    }
    
    public virtual bool SalvaArquivo(string dados, string nome, string ext)
    {
        // HTML files get no save number; other extensions put Arquivo._numSave between the name
        // and the dot.
        string namearq = nome + (ext == "html"?(object)"":Arquivo._numSave)+ "." + ext;
        // An empty dados saves the current record text instead.
        arquivo.SalvaArq(dados == ""?str_arq:dados, namearq);
        return true;
    }
    
    public virtual bool SalvaArquivo()
    {
        // The parameterless SalvaArq takes its text from the static Arquivo.save_data, so it must
        // be set first.
        Arquivo.save_data = str_arq;
        arquivo.SalvaArq();
        return true;
    }
    
    public virtual string LoadArq()
    {
        // The raw text is returned even when parsing fails.
        string dados = arquivo.LoadArq();
        
        json_global = ToJson(dados);
        Debug.LogWarning("geren_arquivos.json_global: " + dados);
        return dados;
    }
    
    public virtual void DesenhaExplorador()
    {
        arquivo.explorador.Desenha();
    }
    
    public virtual void SetModoArquivo(bool carregar)
    {
        // True puts the explorer in load mode; the save button sets it back to false.
        arquivo.explorador.mostraCarregar = carregar;
    }
    
    public virtual void SetSalvar(bool salvar)
    {
        arquivo.explorador.salvar = salvar;
    }
}
