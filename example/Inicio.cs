using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using UnityEngine;

/// <summary>
/// The start program: plays the host's part of the engine. It registers the scenes, runs the player
/// loop of the stand-in and reads commands, one a line (see Executa), from standard input until the
/// input ends or the program quits; then it prints the log lines no screen showed. Arguments:
/// --web URL starts as the web build at level_main with the page address URL; --dir FOLDER is the
/// folder the file explorer starts in (default: the working folder).
/// </summary>
public static class Inicio
{
    // Resistor clones whose screen boxes have been placed where they were installed.
    static HashSet<GameObject> clones_vistos=new HashSet<GameObject>();

    public static void RegistraCenas()
    {
        Cenas.Registra();
    }

    /// <summary>
    /// Starts afresh (the stand-in and the project's statics), reads the arguments, loads the first
    /// scene and runs one frame.
    /// </summary>
    public static void Inicia(string[] args)
    {
        Player.ClearScenes();
        clones_vistos.Clear();
        // Numbers are read and written with '.' whatever the machine's language.
        CultureInfo.DefaultThreadCurrentCulture=CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture=CultureInfo.InvariantCulture;
        Screen.SetSize(1024,768);
        Application.isWebPlayer=false;
        Application.srcValue="";
        for (int i=0;i+1<args.Length;i++) {
            if (args[i]=="--web") {
                Application.isWebPlayer=true;
                Application.srcValue=args[++i];
            }
            else if (args[i]=="--dir") Directory.SetCurrentDirectory(args[++i]);
        }
        // A fresh start of the player: the project's statics as a new process has them (cleared,
        // then their initializers run again; some read the settings above).
        foreach (Type t in typeof(level_main).Assembly.GetTypes()) {
            if (t.ContainsGenericParameters || t.Name.StartsWith("<")) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null,f.FieldType.IsValueType? Activator.CreateInstance(f.FieldType):null);
            if (t.TypeInitializer==null) continue;
            DynamicMethod m=new DynamicMethod("inicia",null,Type.EmptyTypes,t.Module,true);
            ILGenerator il=m.GetILGenerator();
            il.Emit(OpCodes.Call,t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            m.Invoke(null,null);
        }
        RegistraCenas();
        Player.LoadScene(Application.isWebPlayer? "level_main":"level_load");
        Quadro();
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding=new UTF8Encoding(false);
        Inicia(args);
        string linha;
        while (!Player.quit && (linha=Console.ReadLine())!=null) Executa(linha,Console.Out);
        // What the page or the log got and no screen showed yet.
        foreach (string l in Player.log) Console.Out.WriteLine("log: "+l.Replace("\n","\\n"));
        Player.log.Clear();
    }

    /// <summary>
    /// Runs one command line; false when it is not understood or its target is not found (an error
    /// line is written then). Pointer positions are GUI coordinates (x from the left, y from the top).
    ///   frames N            runs N frames
    ///   move X Y            moves the pointer, one frame; down X Y / up X Y also press / release it
    ///   click X Y           presses there for a frame, then releases for a frame
    ///   click NAME          the same at the middle of the control drawn last frame with that text
    ///                       (exact, else the first containing it), or of the scene object of that
    ///                       name ("name" or "parent/name") seen by the enabled camera
    ///   type TEXT           types into the focused text field, one character a frame ("\b" deletes
    ///                       a character)
    ///   key K               presses a key (KeyCode name, e.g. D) for one frame
    ///   screen              prints what the last frame drew, the clickable objects of the enabled
    ///                       camera and the log lines since the last screen
    ///   circuito A | B ...  solves a netlist on its own, one element per part (the netlist solver job)
    ///   # ...               a comment; blank lines are ignored
    /// </summary>
    public static bool Executa(string linha,TextWriter saida)
    {
        linha=linha.Trim();
        if (linha=="" || linha.StartsWith("#")) return true;
        int sp=linha.IndexOf(' ');
        string cmd=sp<0? linha:linha.Substring(0,sp);
        string resto=sp<0? "":linha.Substring(sp+1).Trim();
        string[] p=resto.Split(new char[]{' '},StringSplitOptions.RemoveEmptyEntries);
        float x,y;
        switch (cmd) {
            case "frames":
                int n;
                if (p.Length!=1 || !int.TryParse(p[0],out n)) break;
                for (int i=0;i<n && !Player.quit;i++) Quadro();
                return true;
            case "move":
            case "down":
            case "up":
                if (!Ponto(p,out x,out y)) break;
                Input.SetMousePosition(x,y);
                if (cmd!="move") Input.SetMouseButton(0,cmd=="down");
                Quadro();
                return true;
            case "click":
                if (!Ponto(p,out x,out y) && !Acha(resto,out x,out y)) {
                    saida.WriteLine("erro: nada a clicar com o nome \""+resto+"\"");
                    return false;
                }
                Input.SetMousePosition(x,y);
                Input.SetMouseButton(0,true);
                Quadro();
                Input.SetMouseButton(0,false);
                Quadro();
                return true;
            case "type":
                // One character a frame, as the keys arrive.
                foreach (char ch in resto.Replace("\\b","\b")) {
                    Input.TypeText(ch.ToString());
                    Quadro();
                }
                return true;
            case "key":
                KeyCode k;
                if (!Enum.TryParse(resto,true,out k)) break;
                Input.PressKey(k);
                Quadro();
                return true;
            case "screen":
                Tela(saida);
                return true;
            case "circuito":
                Circuito(resto.Replace("|","\n"),saida);
                return true;
        }
        saida.WriteLine("erro: comando não entendido: "+linha);
        return false;
    }

    // One frame; then what the animations move is posed, and a resistor installed in a slot is seen
    // where it stands.
    static void Quadro()
    {
        Player.Frame();
        Cenas.Anima();
        foreach (GameObject go in Player.AllObjects())
            if (go.name.EndsWith("(Clone)") && go.transform.childCount>0 && go.transform.parent!=null && clones_vistos.Add(go))
                Cenas.CaixasResistencia(go);
    }

    static bool Ponto(string[] p,out float x,out float y)
    {
        x=y=0;
        return p.Length==2 && float.TryParse(p[0],NumberStyles.Float,CultureInfo.InvariantCulture,out x)
            && float.TryParse(p[1],NumberStyles.Float,CultureInfo.InvariantCulture,out y);
    }

    // The middle of the control drawn in the last frame with that text (exact, else the first that
    // contains it), or of the screen box of the scene object of that name ("name" or "parent/name")
    // in the view of the enabled camera.
    static bool Acha(string nome,out float x,out float y)
    {
        GuiRecord r=Player.drawn.FirstOrDefault(g => g.text==nome) ?? Player.drawn.FirstOrDefault(g => g.text!=null && g.text.Contains(nome));
        Rect box=r!=null? r.rect:default(Rect);
        bool achou=r!=null;
        if (!achou) foreach (var o in Objetos())
            if (o.Key==nome || o.Key.EndsWith("/"+nome)) {
                box=o.Value;
                achou=true;
                break;
            }
        x=box.x+box.width/2;
        y=box.y+box.height/2;
        return achou;
    }

    // The clickable objects of the enabled camera's view, named "parent/name", with their boxes.
    static IEnumerable<KeyValuePair<string,Rect>> Objetos()
    {
        Camera cam=Camera.main;
        if (cam==null) yield break;
        foreach (GameObject go in Player.AllObjects()) {
            Collider c=go.GetComponent<Collider>();
            Rect box;
            if (go.activeInHierarchy && c!=null && c.GetScreenBox(cam.gameObject.name,out box))
                yield return new KeyValuePair<string,Rect>((go.transform.parent!=null? go.transform.parent.name+"/":"")+go.name,box);
        }
    }

    static void Tela(TextWriter saida)
    {
        Camera cam=Camera.main;
        saida.WriteLine("== "+Application.loadedLevelName+(cam!=null? " ("+cam.gameObject.name+")":""));
        foreach (GuiRecord r in Player.drawn)
            saida.WriteLine(r.kind+" \""+(r.text ?? "").Replace("\n","\\n")+"\" "+Caixa(r.rect));
        foreach (var o in Objetos()) saida.WriteLine("objeto "+o.Key+" "+Caixa(o.Value));
        foreach (string l in Player.log) saida.WriteLine("log: "+l.Replace("\n","\\n"));
        Player.log.Clear();
    }

    // The netlist solver on its own: the netlist, its reading, node voltages, currents.
    static void Circuito(string texto,TextWriter saida)
    {
        circuito c=new circuito();
        try {
            c.textoParaCircuito(texto);
            saida.Write(c.circuitoParaTexto());
            saida.WriteLine(c.traduz());
            c.executa();
            saida.WriteLine(c.decLUP.getVoltagensNodaisTxt());
            saida.WriteLine(c.correntes.getCorrentesTxt());
        }
        catch (Exception e) {
            saida.WriteLine("erro: "+e.Message);
        }
    }

    static string Caixa(Rect r)
    {
        return string.Join(",",new float[]{r.x,r.y,r.width,r.height}.Select(v => v.ToString("0.#",CultureInfo.InvariantCulture)));
    }
}
