using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// File manager behind geren_arquivos. The session file is the one chosen in the explorer:
/// save_name is its name and explorador.pasta_arq its folder; SalvaArq() writes save_data to it,
/// and the other files (the HTML report, the "esfsim_" copy) are written beside it. Text is UTF-8.
/// </summary>
[System.Serializable]
public class Arquivo
{
    [System.NonSerialized]
    public static int _numSave = 0;
    [System.NonSerialized]
    public static string save_data = "";
    [System.NonSerialized]
    public static string save_name = "";
    [System.NonSerialized]
    public explorador_arquivos explorador;
    
    public Arquivo()
    {
        explorador = new explorador_arquivos();
    }
    
    public Arquivo(GUISkin skin, Texture2D [] vetImg)
    {
        explorador = new explorador_arquivos();
        SetSkin(skin, vetImg);
    }
    
    public virtual void SetSkin(GUISkin skin, Texture2D [] vetImg)
    {
        explorador.skin = skin;
        explorador.vetImg = vetImg;
    }
    
    // true gives the name with its extension, as the explorer lists it.
    public virtual string NomeArq(bool extensao)
    {
        return extensao ? save_name : Path.GetFileNameWithoutExtension(save_name);
    }
    
    public virtual void SalvaArq()
    {
        SalvaArq(save_data, save_name);
    }
    
    public virtual void SalvaArq(string dados, string nome)
    {
        File.WriteAllText(Path.Combine(explorador.pasta_arq, nome), dados);
    }
    
    public virtual string LoadArq()
    {
        return File.ReadAllText(Path.Combine(explorador.pasta_arq, save_name));
    }
    
    public virtual string GetDateTimeString()
    {
        return System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
    }
}

/// <summary>
/// File explorer window, drawn by menu.OnGUI while menu.showExplorador. It lists the folders and
/// the ".dat" session files of the current folder, which starts as the working folder. It answers
/// through its flags, which menu.Update reads and clears: carregar (load mode, a file was chosen),
/// salvar (save mode, a name was chosen) with confirma when that file already exists, voltar.
/// </summary>
[System.Serializable]
public class explorador_arquivos
{
    public bool mostraCarregar = false;
    public bool salvar = false;
    public bool confirma = false;
    public bool voltar = false;
    public bool carregar = false;
    
    [System.NonSerialized]
    public GUISkin skin;
    [System.NonSerialized]
    public Texture2D [] vetImg;
    
    // pasta is the folder shown; pasta_arq the folder of the chosen file.
    public string pasta = Directory.GetCurrentDirectory();
    public string pasta_arq;
    protected string nome = "";
    protected int pagina = 0;
    protected const int itens_pagina = 8;
    
    public explorador_arquivos()
    {
        pasta_arq = pasta;
    }
    
    /// <summary>
    /// Entries of the current folder as the button texts: ".." for the parent folder, then the
    /// folders with a trailing "/", then the session files.
    /// </summary>
    protected virtual List<string> Lista()
    {
        List<string> itens = new List<string>();
        if (Directory.GetParent(pasta) != null)
            itens.Add("..");
        try
            {
            List<string> pastas = new List<string>(Directory.GetDirectories(pasta));
            pastas.Sort(System.StringComparer.OrdinalIgnoreCase);
            foreach (string p in pastas)
                itens.Add(Path.GetFileName(p) + "/");
            List<string> arqs = new List<string>(Directory.GetFiles(pasta));
            arqs.Sort(System.StringComparer.OrdinalIgnoreCase);
            foreach (string a in arqs)
                if (a.EndsWith(".dat", System.StringComparison.OrdinalIgnoreCase))
                    itens.Add(Path.GetFileName(a));
            }
        catch (System.Exception e)
            {
            Debug.LogWarning(e.Message);
            }
        return itens;
    }
    
    public virtual void Desenha()
    {
        Rect jan = new Rect(Screen.width * 0.5f - 260, Screen.height * 0.5f - 240, 520, 480);
        GUI.Box(jan, "", skin.box);
        GUI.Label(new Rect(jan.x + 16, jan.y + 16, jan.width - 32, 30), mostraCarregar ? "CARREGAR ARQUIVO" : "SALVAR ARQUIVO", skin.GetStyle("labelWinTitulo"));
        GUI.Label(new Rect(jan.x + 16, jan.y + 48, jan.width - 32, 26), pasta, skin.label);
        
        // One button per entry, itens_pagina per page.
        List<string> itens = Lista();
        int paginas = (itens.Count + itens_pagina - 1) / itens_pagina;
        pagina = System.Math.Max(0, System.Math.Min(pagina, paginas - 1));
        for (int i = pagina * itens_pagina; i < itens.Count && i < (pagina + 1) * itens_pagina; i++)
            {
            Rect rc = new Rect(jan.x + 16, jan.y + 80 + (i % itens_pagina) * 32, jan.width - 32, 28);
            if ( GUI.Button(rc, itens[i], skin.button) )
                {
                if (itens[i] == "..")
                    EntraPasta(Directory.GetParent(pasta).FullName);
                else if (itens[i].EndsWith("/"))
                    EntraPasta(Path.Combine(pasta, itens[i].TrimEnd('/')));
                else
                    nome = itens[i];
                }
            }
        if (pagina > 0 && GUI.Button(new Rect(jan.x + 16, jan.y + 340, 120, 28), "Anterior", skin.button))
            pagina--;
        if (pagina < paginas - 1 && GUI.Button(new Rect(jan.xMax - 136, jan.y + 340, 120, 28), "Próxima", skin.button))
            pagina++;
        
        // Save mode: the name is typed or picked; load mode: only picked.
        GUI.Label(new Rect(jan.x + 16, jan.y + 380, 80, 30), "Arquivo:", skin.GetStyle("labelWinTitulo"));
        Rect nomeRc = new Rect(jan.x + 100, jan.y + 380, jan.width - 116, 30);
        if (mostraCarregar)
            GUI.Label(nomeRc, nome, skin.label);
        else
            {
            GUI.SetNextControlName("nomeArquivo");
            nome = GUI.TextField(nomeRc, nome, skin.GetStyle("textFieldForm"));
            }
        
        if ( GUI.Button(new Rect(jan.x + 16, jan.yMax - 46, 120, 30), "Voltar", skin.GetStyle("buttonForm")) )
            voltar = true;
        
        if ( GUI.Button(new Rect(jan.xMax - 136, jan.yMax - 46, 120, 30), mostraCarregar ? "Carregar" : "Salvar", skin.GetStyle("buttonForm")) )
            {
            string escolhido = nome.Trim();
            if (!mostraCarregar && escolhido != "" && !escolhido.EndsWith(".dat", System.StringComparison.OrdinalIgnoreCase))
                escolhido += ".dat";
            bool existe = escolhido != "" && File.Exists(Path.Combine(pasta, escolhido));
            if (escolhido != "" && (existe || !mostraCarregar))
                {
                Arquivo.save_name = escolhido;
                nome = escolhido;
                pasta_arq = pasta;
                if (mostraCarregar)
                    carregar = true;
                else
                    {
                    // An existing file makes menu ask before overwriting it.
                    confirma = existe;
                    salvar = true;
                    }
                }
            }
    }
    
    protected virtual void EntraPasta(string nova)
    {
        pasta = nova;
        pagina = 0;
    }
}
