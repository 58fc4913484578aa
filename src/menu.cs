/*
 * Runs the start menu as a persistent singleton MonoBehaviour. It draws the main buttons, a
 * registration form or a file explorer with IMGUI, switching between them through the static flags
 * show, showExplorador and showForm, which OnGUI checks in that order so one view draws per pass.
 * Start computes every layout rectangle once from the screen size and hands the skin and images to
 * the shared geren_arquivos object created in Awake. Update polls the explorer's voltar, salvar
 * and carregar flags and acts on at most one of them per frame. Form text lives in static fields
 * that SalvarDados writes to geren_arq and CarregarDados reads back from json_global.
 */
using System;
using System.Linq;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class menu : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set by Awake or lazily found by GetInstance; it decides which copy of the component keeps
    /// running.
    /// </summary>
    [System.NonSerialized]
    private static menu _instance;

    /// <summary>
    /// Cleared by the main buttons when they open the form or the explorer, and set again by voltar
    /// or the form's voltar button.
    /// </summary>
    [System.NonSerialized]
    public static bool show;

    [System.NonSerialized]
    public static bool showExplorador;

    [System.NonSerialized]
    public static bool showForm;

    [System.NonSerialized]
    public static bool showDebug;

    [System.NonSerialized]
    public static string debugLabel;

    /// <summary>
    /// When false, OnGUI hides the system cursor over the main menu and draws vetImgGUI[2] in its
    /// place; Update recomputes it every frame.
    /// </summary>
    [System.NonSerialized]
    public static bool mostraCursor;

    [System.NonSerialized]
    public static geren_arquivos geren_arq;

    [System.NonSerialized]
    public static string msgForm;

    public UnityEngine.GUISkin menuSkin;
    public UnityEngine.Texture2D logo;
    /// <summary>
    /// Passed to geren_arq as well; index 2 is drawn as the menu cursor, so the array needs at
    /// least three entries.
    /// </summary>
    public UnityEngine.Texture2D[] vetImgGUI;
    protected UnityEngine.Rect logoRect;
    protected UnityEngine.Rect mainRect;
    protected UnityEngine.Rect iniBtRc;
    protected UnityEngine.Rect carregaRect;
    protected UnityEngine.Rect sairRect;
    protected UnityEngine.Rect simRect;
    protected UnityEngine.Rect naoRect;
    protected UnityEngine.Rect cancelaRect;
    protected UnityEngine.Rect confirmaLabelRect;
    protected UnityEngine.Rect formRc;
    protected UnityEngine.Rect titRc;
    protected UnityEngine.Rect cmpObrRc;
    protected UnityEngine.Rect nomeRc;
    protected UnityEngine.Rect cpfRc;
    protected UnityEngine.Rect cursoRc;
    protected UnityEngine.Rect uoRc;
    protected UnityEngine.Rect turmaRc;
    protected UnityEngine.Rect profRc;
    protected UnityEngine.Rect cidadeRc;
    protected UnityEngine.Rect dtIniRc;
    protected UnityEngine.Rect formBtRc;
    protected UnityEngine.Rect formBtRcVoltar;

    /// <summary>
    /// The registration fields are static, so their text survives scene loads and is shared by
    /// DesenhaForm, SalvarDados and CarregarDados.
    /// </summary>
    [System.NonSerialized]
    protected static string nome = string.Empty;

    [System.NonSerialized]
    protected static string cpf = string.Empty;

    [System.NonSerialized]
    protected static string curso = string.Empty;

    [System.NonSerialized]
    protected static string uo = string.Empty;

    [System.NonSerialized]
    protected static string turma = string.Empty;

    [System.NonSerialized]
    protected static string professor = string.Empty;

    [System.NonSerialized]
    protected static string cidade = string.Empty;

    [System.NonSerialized]
    protected static string dataInicio = string.Empty;

    /// <summary>
    /// Returns the cached instance, otherwise searches the scene for a menu component, caches it
    /// and marks its GameObject to persist across scene loads.
    /// </summary>
    public static menu GetInstance()
    {
        if (_instance == null)
        {
            _instance = UnityEngine.Object.FindObjectOfType(typeof(menu)) as menu;
            UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);
        }
        return _instance;
    }

    /// <summary>
    /// The first instance survives scene loads and any later copy destroys its own GameObject. Only
    /// the first instance creates geren_arq; the flags below are still reset by every Awake,
    /// including the copy being destroyed, so reloading the menu scene sends the UI back to the main
    /// menu.
    /// </summary>
    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            UnityEngine.Object.DontDestroyOnLoad(this);
        }
        else if (this != _instance)
            UnityEngine.Object.Destroy(this.gameObject);

        if (this == _instance)
            menu.geren_arq = new geren_arquivos();

        menu.show = true;
        menu.showExplorador = false;
        menu.showForm = false;
        menu.showDebug = false;
        menu.mostraCursor = true;
    }

    public virtual void Start()
    {
        UnityEngine.Screen.showCursor = menu.mostraCursor;

        // heighBt is a base height, not the panel height: buttons take 10% of it (45) and gaps 4%
        // (18).
        float heighBt = 450f;
        menu.msgForm = string.Empty;
        this.logoRect = new UnityEngine.Rect(
            (UnityEngine.Screen.width * 0.5f) - this.logo.width * 0.5f,
            128f,
            this.logo.width,
            this.logo.height);

        this.mainRect = new UnityEngine.Rect(UnityEngine.Screen.width * 0.5f - 150f, UnityEngine.Screen.height * 0.5f, 300f, heighBt);
        // Four button-plus-gap slots give 4*45 + 4*18 = 252, replacing the initial 450; the next
        // line raises y by half of that so the panel is centred vertically.
        this.mainRect.height = (heighBt * 0.1f) * 4 + ((heighBt * 0.04f) * 4);
        this.mainRect.y -= this.mainRect.height * 0.5f;

        // Each main button is half the panel width (150) and centred on it; the first starts 45
        // below the panel top and each next one 18 below the previous bottom, so the last ends 216
        // below the top.
        this.iniBtRc = new UnityEngine.Rect(this.mainRect.center.x - this.mainRect.width * 0.25f, this.mainRect.y + heighBt * 0.1f, this.mainRect.width * 0.5f, heighBt * 0.1f);
        this.carregaRect = new UnityEngine.Rect(this.mainRect.center.x - this.mainRect.width * 0.25f, this.iniBtRc.yMax + (heighBt * 0.04f), this.mainRect.width * 0.5f, heighBt * 0.1f);
        this.sairRect = new UnityEngine.Rect(this.mainRect.center.x - this.mainRect.width * 0.25f, this.carregaRect.yMax + (heighBt * 0.04f), this.mainRect.width * 0.5f, heighBt * 0.1f);
        // The confirmation dialog reuses mainRect: the message is inset 10% horizontally, and Sim,
        // Não and Cancelar share one row 15% of the height above the panel bottom.
        this.confirmaLabelRect = new UnityEngine.Rect(
            this.mainRect.x + this.mainRect.width * 0.1f, this.mainRect.y + this.mainRect.height * 0.05f,
            this.mainRect.width * 0.8f, this.mainRect.height * 0.7f);
        this.simRect = new UnityEngine.Rect(this.mainRect.center.x - this.mainRect.width * 0.4f,
            this.mainRect.yMax - this.mainRect.height * 0.15f,
            this.mainRect.width * 0.16f, this.mainRect.height * 0.1f);
        this.naoRect = new UnityEngine.Rect(this.mainRect.center.x - this.mainRect.width * 0.08f,
            this.mainRect.yMax - this.mainRect.height * 0.15f,
            this.mainRect.width * 0.16f, this.mainRect.height * 0.1f);
        // Cancelar is a quarter of the panel wide (75) and centred 75 right of the panel centre,
        // so it starts at centre + 37.5, right of Não, which ends at centre + 24.
        this.cancelaRect = new UnityEngine.Rect(this.mainRect.center.x + this.mainRect.width * 0.25f - this.mainRect.width * 0.125f,
            this.mainRect.yMax - this.mainRect.height * 0.15f,
            this.mainRect.width * 0.25f, this.mainRect.height * 0.1f);

        // The form is 1.8 times the panel width (540), recentred horizontally on the next line,
        // starting 20 below the panel top with a fixed height of 332.
        this.formRc = new UnityEngine.Rect(this.mainRect.x, this.mainRect.y + 20, this.mainRect.width * 1.8f, this.mainRect.height);
        this.formRc.x = UnityEngine.Screen.width * 0.5f - this.formRc.width * 0.5f;
        this.formRc.height = 332;

        this.titRc = new UnityEngine.Rect(this.formRc.x + 16, this.formRc.y + 16, this.formRc.width * 0.2f, 30);
        this.cmpObrRc = new UnityEngine.Rect(this.formRc.xMax - this.formRc.width * 0.3f - 16, this.formRc.y + 16, this.formRc.width * 0.3f, 30);

        // Seven input rows start 56 below the form top, each 26 high with a gap of 4, leaving the
        // left 20% (108 of 540) for the labels; the last row ends at form top + 262.
        this.nomeRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.formRc.y + 56, this.formRc.width * 0.775f, 26);
        this.cpfRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.nomeRc.yMax + 4, this.formRc.width * 0.775f, 26);
        this.cursoRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.cpfRc.yMax + 4, this.formRc.width * 0.775f, 26);
        this.uoRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.cursoRc.yMax + 4, this.formRc.width * 0.775f, 26);
        this.turmaRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.uoRc.yMax + 4, this.formRc.width * 0.775f, 26);
        this.profRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.turmaRc.yMax + 4, this.formRc.width * 0.775f, 26);
        this.cidadeRc = new UnityEngine.Rect(this.formRc.x + this.formRc.width * 0.2f, this.profRc.yMax + 4, this.formRc.width * 0.775f, 26);

        // Spans the form width minus 16 on each side and ends at form top + 292; the two form
        // buttons are placed from its bottom.
        this.dtIniRc = new UnityEngine.Rect(this.formRc.x + 16, this.cidadeRc.yMax + 4, this.formRc.width - 32, 26);

        // continuar starts 4 right of the form centre and voltar ends 4 left of it, both 97.2
        // wide, leaving an 8 pixel gap; their top at form top + 288 keeps them inside the 332
        // form.
        this.formBtRc = new UnityEngine.Rect(this.formRc.center.x + 4, this.dtIniRc.yMax - 4, this.formRc.width * 0.18f, 26);
        this.formBtRcVoltar = new UnityEngine.Rect(this.formRc.center.x - this.formRc.width * 0.18f - 4, this.dtIniRc.yMax - 4, this.formRc.width * 0.18f, 26);

        /**INICIANDO GERENCIADOR DE ARQUIVOS*/
        menu.geren_arq.Inicializa(this.menuSkin, this.vetImgGUI);
        // This start date stands only until the form is submitted, when continuar replaces it with
        // a fresh one.
        menu.dataInicio = geren_arquivos.arquivo.GetDateTimeString();
    }

    /// <summary>
    /// Runs on each scene load of the persistent instance: the skin is re-sent to geren_arq, and
    /// for build indexes 1 and 2 the form fields are refilled from json_global when it exists.
    /// </summary>
    public virtual void OnLevelWasLoaded(int level)
    {
        if (menu.geren_arq != null)
            menu.geren_arq.SetSkin(this.menuSkin, this.vetImgGUI);

        if (level == 1 || level == 2)
        {
            if (geren_arquivos.json_global != null)
                CarregarDados();
        }

    }

    public virtual void Update()
    {
        // On the main menu the system cursor shows only while the mouse is off the three buttons;
        // in every other view it stays visible.
        if (menu.show)
            menu.mostraCursor = CalcMouseItem();
        else
            menu.mostraCursor = true;

        // Only one branch runs per frame, in this order; a save with confirma set is left alone
        // here because OnGUI shows DesenhaConfirma instead.
        if (geren_arquivos.arquivo.explorador.voltar)
        {
            // Outside level_main voltar returns to the main menu; inside it the report is reopened
            // through gui.mostra_relatorio.
            if (UnityEngine.Application.loadedLevelName != "level_main")
                menu.show = true;
            else
                gui.mostra_relatorio = true;

            showExplorador = false;
            geren_arquivos.arquivo.explorador.voltar = false;
        }
        else if (geren_arquivos.arquivo.explorador.salvar && !geren_arquivos.arquivo.explorador.confirma)
        {
            menu.geren_arq.SalvaArquivo();

            // Exercise 1 also finalizes the measurement report after saving; DesenhaConfirma
            // repeats this step for an overwrite.
            if (level_main.id_exercicio == 1)
            {
                relatorio_medicao.FinalizarOs1();
            }

            geren_arquivos.arquivo.explorador.salvar = false;
            menu.showExplorador = false;
        }
        else if (geren_arquivos.arquivo.explorador.carregar)
        {
            // The file is loaded and all menu views are closed before the scene change, so
            // level_main starts with no menu drawn.
            menu.geren_arq.LoadArq();

            geren_arquivos.arquivo.explorador.carregar = false;
            menu.showExplorador = false;
            menu.show = false;

            UnityEngine.Application.LoadLevel("level_main");
        }
    }

    public virtual void OnGUI()
    {
        if (menu.show)
        {
            UnityEngine.GUI.DrawTexture(this.logoRect, this.logo);
            // The start and load buttons exist only outside level_main; inside it the menu offers
            // just the quit button.
            if (UnityEngine.Application.loadedLevelName != "level_main")
            {
                if (UnityEngine.GUI.Button(this.iniBtRc, "Iniciar simulador", this.menuSkin.GetStyle("buttonMainMenu")))
                {
                    menu.show = false;
                    menu.showForm = true;
                }

                if (UnityEngine.GUI.Button(this.carregaRect, "Carregar arquivo", this.menuSkin.GetStyle("buttonMainMenu")))
                {
                    menu.show = false;
                    menu.showExplorador = true;
                    menu.geren_arq.SetModoArquivo(true);
                }
            }
            if (UnityEngine.GUI.Button(this.sairRect, "Sair do simulador", this.menuSkin.GetStyle("buttonMainMenu")))
                UnityEngine.Application.Quit();

            UnityEngine.Screen.showCursor = menu.mostraCursor;
            // Input.mousePosition has its origin at the bottom left and GUI at the top left, so y
            // is flipped: on a 768 high screen a mouse y of 100 draws at 668, shifted 12 left.
            if (!menu.mostraCursor)
                UnityEngine.GUI.DrawTexture(
                    new UnityEngine.Rect(
                        UnityEngine.Input.mousePosition.x - 12,
                        UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y,
                        this.vetImgGUI[2].width,
                        this.vetImgGUI[2].height),
                    this.vetImgGUI[2]);
        }
        else if (menu.showExplorador)
        {
            // A full-screen empty box is drawn behind both the explorer and the confirmation
            // dialog.
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), string.Empty);
            if (geren_arquivos.arquivo.explorador.salvar && geren_arquivos.arquivo.explorador.confirma)
                DesenhaConfirma();
            else
                menu.geren_arq.DesenhaExplorador();
        }
        else if (menu.showForm)
            DesenhaForm();

        // The debug label draws whichever view is active, over the right half of the screen.
        if (menu.showDebug)
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.5f, 0, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height), menu.debugLabel);
    }

    public virtual void DesenhaForm()
    {
        UnityEngine.Screen.showCursor = menu.mostraCursor;

        UnityEngine.GUI.DrawTexture(this.logoRect, this.logo);
        UnityEngine.GUI.Box(this.formRc, string.Empty, this.menuSkin.box);

        UnityEngine.GUI.Label(this.titRc, "CADASTRO", this.menuSkin.GetStyle("labelWinTitulo"));
        UnityEngine.GUI.Label(this.cmpObrRc, "<color=red>*</color> campos obrigatórios", this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("nameForm");
        menu.nome = UnityEngine.GUI.TextField(this.nomeRc, menu.nome, this.menuSkin.GetStyle("textFieldForm"));
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.nomeRc.y, this.nomeRc.width * 0.18f, this.nomeRc.height),
            "<color=red>*</color> Nome:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("cpfForm");
        // This TextField overload caps the CPF at 11 characters.
        menu.cpf = UnityEngine.GUI.TextField(this.cpfRc, menu.cpf, 11, this.menuSkin.GetStyle("textFieldForm"));
        // While the CPF field has focus, text that does not parse as a number loses its last
        // character on each GUI pass until it parses, so 123a becomes 123; the literal cpf and an
        // empty field are left as they are.
        if (UnityEngine.GUI.GetNameOfFocusedControl() == "cpfForm")
        {
            float digito = 0;
            if (menu.cpf != "cpf"
                && menu.cpf.Length > 0
                && !float.TryParse(menu.cpf, out digito))
            {
                menu.cpf = menu.cpf.Substring(0, menu.cpf.Length - 1);
            }
        }
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.cpfRc.y, this.cpfRc.width * 0.18f, this.cpfRc.height),
            "<color=red>*</color> CPF:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("cursoForm");
        menu.curso = UnityEngine.GUI.TextField(this.cursoRc, menu.curso, this.menuSkin.GetStyle("textFieldForm"));
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.cursoRc.y, this.cursoRc.width * 0.18f, this.cursoRc.height),
            "Curso:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("uoForm");
        menu.uo = UnityEngine.GUI.TextField(this.uoRc, menu.uo, this.menuSkin.GetStyle("textFieldForm"));
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.uoRc.y, this.uoRc.width * 0.18f, this.uoRc.height),
            "UO:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("turmaForm");
        menu.turma = UnityEngine.GUI.TextField(this.turmaRc, menu.turma, this.menuSkin.GetStyle("textFieldForm"));
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.turmaRc.y, this.turmaRc.width * 0.18f, this.turmaRc.height),
            "Turma:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("profForm");
        menu.professor = UnityEngine.GUI.TextField(this.profRc, menu.professor, this.menuSkin.GetStyle("textFieldForm"));
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.profRc.y, this.profRc.width * 0.18f, this.profRc.height),
            "Professor:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        UnityEngine.GUI.SetNextControlName("cidadeForm");
        menu.cidade = UnityEngine.GUI.TextField(this.cidadeRc, menu.cidade, this.menuSkin.GetStyle("textFieldForm"));
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x + 16, this.cidadeRc.y, this.cidadeRc.width * 0.18f, this.cidadeRc.height),
            "Cidade:",
            this.menuSkin.GetStyle("labelWinTitulo"));

        // Shows the messages produced by the last SalvarDados call below the form.
        UnityEngine.GUI.Label(
            new UnityEngine.Rect(this.formRc.x, this.formRc.yMax + 4, this.formRc.width, 120),
            menu.msgForm);

        if (UnityEngine.GUI.Button(this.formBtRcVoltar, "voltar", this.menuSkin.GetStyle("buttonForm")))
        {
            menu.showForm = false;
            menu.show = true;
        }

        // SalvarDados returns true when a message was produced, which keeps the form open; only a
        // clean result stamps dt_ini with the current date string and loads level_main.
        if (UnityEngine.GUI.Button(this.formBtRc, "continuar", this.menuSkin.GetStyle("buttonForm")))
        {
            menu.showForm = SalvarDados();
            if (!menu.showForm)
            {
                menu.dataInicio = geren_arquivos.arquivo.GetDateTimeString();
                menu.geren_arq.SetValue("dt_ini", menu.dataInicio);
                UnityEngine.Application.LoadLevel("level_main");
            }
        }

    }

    /// <summary>
    /// Converts the mouse to GUI coordinates and returns false when it lies over any of the three
    /// main button rectangles.
    /// </summary>
    public virtual bool CalcMouseItem()
    {
        UnityEngine.Vector2 mousePosition = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y);

        return !(this.iniBtRc.Contains(mousePosition)
            || this.carregaRect.Contains(mousePosition)
            || this.sairRect.Contains(mousePosition));
    }

    /// <summary>
    /// Every button here clears both salvar and confirma but leaves showExplorador set, so the next
    /// pass returns to the explorer view.
    /// </summary>
    public virtual void DesenhaConfirma()
    {
        UnityEngine.GUI.Box(this.mainRect, string.Empty);
        UnityEngine.GUI.Box(this.confirmaLabelRect, "Você deseja substituir o arquivo \"" + Arquivo.save_name + "\"?", this.menuSkin.GetStyle("labelConfirma"));

        if (UnityEngine.GUI.Button(this.simRect, "Sim", this.menuSkin.GetStyle("buttonVermSemBorda")))
        {
            menu.geren_arq.SalvaArquivo();
            if (level_main.id_exercicio == 1)
            {
                relatorio_medicao.FinalizarOs1();
            }

            geren_arquivos.arquivo.explorador.salvar = false;
            geren_arquivos.arquivo.explorador.confirma = false;
        }

        // Não increments Arquivo._numSave and then saves through the three-argument overload,
        // unlike the parameterless call used by Sim.
        if (UnityEngine.GUI.Button(this.naoRect, "Não", this.menuSkin.GetStyle("buttonVermSemBorda")))
        {
            Arquivo._numSave++;
            menu.geren_arq.SalvaArquivo(string.Empty, "esfsim_", "dat");
            UnityEngine.Debug.LogError("Não salve por cima");

            geren_arquivos.arquivo.explorador.salvar = false;
            geren_arquivos.arquivo.explorador.confirma = false;
        }

        if (UnityEngine.GUI.Button(this.cancelaRect, "Cancelar", this.menuSkin.GetStyle("buttonVermSemBorda")))
        {
            geren_arquivos.arquivo.explorador.salvar = false;
            geren_arquivos.arquivo.explorador.confirma = false;
        }
    }

    /// <summary>
    /// Returns true while something is still missing, which the form uses to stay open.
    /// </summary>
    public static bool SalvarDados()
    {
        menu.msgForm = string.Empty;

        // Name and CPF are checked only when no file was loaded; a name that is empty or contains
        // an asterisk is reported instead of stored.
        if (geren_arquivos.json_global == null
            && (menu.nome == string.Empty || menu.nome == "*nome" || menu.nome.Contains("*")))
        {
            menu.msgForm += "Por favor preencher o campo nome\n";
        }
        else
        {
            menu.geren_arq.SetValue("nome", menu.nome);
        }

        // A CPF shorter than 11 characters fails, so ten digits such as 1234567890 add the message
        // while 12345678901 is stored.
        if (geren_arquivos.json_global == null
            && (menu.cpf == string.Empty
                    || menu.cpf == "*cpf"
                    || menu.cpf.Length < 11
                    || menu.cpf.Contains("*")))
        {
            menu.msgForm += "Por favor preencher o campo cpf\n";
        }
        else
        {
            menu.geren_arq.SetValue("cpf", menu.cpf);
        }

        // Optional fields are always stored; a value equal to the field's own name is saved as
        // empty, and professor goes under the key prof.
        menu.geren_arq.SetValue("curso", menu.curso == "curso" ? string.Empty : menu.curso);
        menu.geren_arq.SetValue("uo", menu.uo == "uo" ? string.Empty : menu.uo);
        menu.geren_arq.SetValue("turma", menu.turma == "turma" ? string.Empty : menu.turma);
        menu.geren_arq.SetValue("prof", menu.professor == "professor" ? string.Empty : menu.professor);
        menu.geren_arq.SetValue("cidade", menu.cidade == "cidade" ? string.Empty : menu.cidade);

        return menu.msgForm != string.Empty;
    }

    /// <summary>
    /// Reads professor from prof to match SalvarDados; dataInicio is not restored here.
    /// </summary>
    public static void CarregarDados()
    {
        menu.nome = menu.geren_arq.GetValue("nome", geren_arquivos.json_global);
        menu.cpf = menu.geren_arq.GetValue("cpf", geren_arquivos.json_global);
        menu.curso = menu.geren_arq.GetValue("curso", geren_arquivos.json_global);
        menu.uo = menu.geren_arq.GetValue("uo", geren_arquivos.json_global);
        menu.turma = menu.geren_arq.GetValue("turma", geren_arquivos.json_global);
        menu.professor = menu.geren_arq.GetValue("prof", geren_arquivos.json_global);
        menu.cidade = menu.geren_arq.GetValue("cidade", geren_arquivos.json_global);
    }
}
