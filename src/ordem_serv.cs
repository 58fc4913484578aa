/*
 * Holds the static state of the work order window: Load fills the description and technical
 * specification text for the current exercise and records the exercise id through SalvarDados.
 * Update hit-tests the mouse each frame and closes the window on a click on its close button.
 * Desenha draws the window with GL and IMGUI. Nothing is instanced; all three methods share the
 * same static fields, and Load must run before Desenha for the text to be filled.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class ordem_serv
{
    /// <summary>
    /// The window is 750 by 500 at (75, 95); the close button field is declared after it because
    /// static initializers run in textual order and that field reads this one.
    /// </summary>
    [System.NonSerialized]
    public static UnityEngine.Rect jan_rc = new UnityEngine.Rect(75, 95, 750, 500);

    /// <summary>
    /// x = 75 + 750 - 29 = 796 and y = 95 - 3 = 92, so the 32 by 30 button reaches 3 past the
    /// window's right edge and 3 above its top.
    /// </summary>
    [System.NonSerialized]
    public static UnityEngine.Rect btn_close_jan_rc = new UnityEngine.Rect(ordem_serv.jan_rc.x + ordem_serv.jan_rc.width - 29, ordem_serv.jan_rc.y - 3, 32, 30);

    [System.NonSerialized]
    public static UnityEngine.Vector2 descr_scroll_pos = UnityEngine.Vector2.zero;

    [System.NonSerialized]
    public static string descr = string.Empty;

    [System.NonSerialized]
    public static UnityEngine.Vector2 obs_scroll_pos = UnityEngine.Vector2.zero;

    [System.NonSerialized]
    public static string obs = string.Empty;

    /// <summary>
    /// Content heights measured on each Desenha pass and used to size the scroll views.
    /// </summary>
    [System.NonSerialized]
    public static int descr_h;

    [System.NonSerialized]
    public static int obs_h;

    [System.NonSerialized]
    public static float valor;

    [System.NonSerialized]
    public static enum_ui_itens mouse_item = enum_ui_itens.NADA;


    public static void Load()
    {
        if (level_main.id_exercicio == 2)
        {
            ordem_serv.descr = " "
                + "A empresa RJ não está mais comercializando os modelos das estufas X1, X2 e X3 e"
                + " existem grande quantidade das resistências usadas nestes modelos no almoxarifado.\n"
                + " Você deve propor um banco de resistência (três resistores) para a estufa modelo MX1 baseado"
                + " nas resistências disponíveis no almoxarifado, mas atendendo sua especificação técnica.\n"
                + " Esta atividade deverá ser realizada atendendo as normas de segurança.";
        }
        else
        {
            ordem_serv.descr = " "
                + "Medir os parâmetros elétricos do protótipo do Modelo MX1 da estufa no Laboratório de Testes, "
                + "conforme estabelecido no relatório disponível no ambiente do Laboratório de Testes.\n"
                + " Os parâmetros elétricos que deverão ser medidos são:\n"
                + " -A corrente e a tensão elétrica nos três elementos (resistores) do sistema para cada um dos três níveis de potência desta estufa;\n"
                + " -A resistência equivalente dos três resistores do sistema;\n"
                + " -A corrente e resistência elétrica equivalente  do sistema  para os três níveis de potências da estufa.\n"
                + " -A tensão aplicada ao sistema nos três níveis de potência.\n\n"
                + " Esta atividade deverá ser realizada atendendo as normas de segurança e utilizando "
                + "os EPIs estabelecidos devido a operação com instrumentos e o sistema energizado.\n"
                + " Após efetuar a medição clique em finalizar e preencha o relatório com as informações coletadas.";
        }

        // The voltage reads 220 for any val_tensao above 127 and 127 otherwise, followed by the
        // three entries of relatorio_medicao.potencia_eq.
        ordem_serv.obs = "Tensão: " + (simulacao.val_tensao > 127 ? "220" : "127") + " V \n"
            + " Níveis de potência da estufa:    1º - " + relatorio_medicao.potencia_eq[0] + " W;    2º - " + relatorio_medicao.potencia_eq[1] 
            + " W;    3º - " + relatorio_medicao.potencia_eq[2] + " W, ";

        if (level_main.id_exercicio == 2)
        {
            ordem_serv.obs += "respectivamente circuito em série, misto e paralelo.\n\n";
            ordem_serv.obs += "-Para os valores dos três níveis de potências é aceitável uma diferença de até 12 %, superior ou inferior "
                + "ao valor especificado para cada um dos níveis.\n";
        }

        ordem_serv.obs += "\n\nUtilizar o multímetro disponível no Laboratório de Testes para realizar as medições necessárias.";

        // This value is shown as the budget only in the web player layout: 1000 for exercise 2, 0
        // otherwise.
        if (level_main.id_exercicio == 2)
            valor = 1000;
        else
            valor = 0;

        SalvarDados();
    }

    /// <summary>
    /// Stores the exercise number as a string under id, so 2 becomes "2".
    /// </summary>
    public static void SalvarDados()
        => level_main.geren_arq.SetValue("id", string.Empty + level_main.id_exercicio);

    public static void Update()
    {
        // The hint is looked up by the enum's integer value, so gui.vet_hints must follow the
        // order of enum_ui_itens.
        ordem_serv.mouse_item = ordem_serv.calc_mouse_item();

        if (ordem_serv.mouse_item != enum_ui_itens.NADA)
            gui.hint = gui.vet_hints[(int)ordem_serv.mouse_item];

        // Closing needs a left-button press in this frame over the close button; it plays the
        // click sound and swaps the work order for the mesa view.
        if (UnityEngine.Input.GetMouseButtonDown(0) && ordem_serv.mouse_item == enum_ui_itens.FECHAR)
        {
            UnityEngine.Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            gui.mostra_os = false;
            gui.mostra_mesa = true;
        }
    }

    /// <summary>
    /// The close button is tested first because it overlaps the window corner, so a point at x 800,
    /// y 100 returns FECHAR. Bounds are inclusive, the vertical ones use level_main.mouse_y and the
    /// horizontal ones Input.mousePosition.x.
    /// </summary>
    public static enum_ui_itens calc_mouse_item()
    {
        if (level_main.mouse_y >= ordem_serv.btn_close_jan_rc.y
            && level_main.mouse_y <= ordem_serv.btn_close_jan_rc.y + ordem_serv.btn_close_jan_rc.height
            && UnityEngine.Input.mousePosition.x >= ordem_serv.btn_close_jan_rc.x
            && UnityEngine.Input.mousePosition.x <= ordem_serv.btn_close_jan_rc.x + ordem_serv.btn_close_jan_rc.width)
        {
            level_main.cursor_gui = true;
            return enum_ui_itens.FECHAR;
        }
        else if (level_main.mouse_y >= ordem_serv.jan_rc.y
            && level_main.mouse_y <= ordem_serv.jan_rc.y + ordem_serv.jan_rc.height
            && UnityEngine.Input.mousePosition.x >= ordem_serv.jan_rc.x
            && UnityEngine.Input.mousePosition.x <= ordem_serv.jan_rc.x + ordem_serv.jan_rc.width)
        {
            level_main.mouse_gui = true;
            return enum_ui_itens.OS;
        }
        else
        {
            return enum_ui_itens.NADA;
        }
    }

    public static void Desenha()
    {
        // Drawn in order: the full-screen PRETO_A0 backdrop, the close button image, then the
        // window frame.
        Res.mat_ui.SetPass(0);
        myGL.desenhaQuad(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height, 3, Res.vet_cores[(int)cor_enum.PRETO_A0]);

        Res.vet_img[(int)img_enum.BTN_CLOSE].Draw((int)ordem_serv.btn_close_jan_rc.x, (int)ordem_serv.btn_close_jan_rc.y);
        myGL.desenhaJanela(ordem_serv.jan_rc.x, ordem_serv.jan_rc.y, ordem_serv.jan_rc.width, ordem_serv.jan_rc.height);

        UnityEngine.GL.Begin(UnityEngine.GL.LINES);
        UnityEngine.GL.Color(Res.vet_cores[(int)cor_enum.CINZA_62]);
        UnityEngine.GL.Vertex3(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 42, 0);
        UnityEngine.GL.Vertex3(ordem_serv.jan_rc.x + 230, ordem_serv.jan_rc.y + 42, 0);

        UnityEngine.GL.Vertex3(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 45, 0);
        UnityEngine.GL.Vertex3(ordem_serv.jan_rc.x + 230, ordem_serv.jan_rc.y + 45, 0);
        UnityEngine.GL.End();

        Res.vet_img[(int)img_enum.ORDEM_SERV_ICO_JAN].Draw((int)(ordem_serv.jan_rc.x + 14), (int)(ordem_serv.jan_rc.y + 15));
        // These settings change the shared GUI.skin.label and persist after this call; the method
        // ends by leaving its font style bold.
        UnityEngine.GUI.skin.label.fontSize = 20;
        UnityEngine.GUI.skin.label.normal.textColor = Res.vet_cores[(int)cor_enum.BRANCO];
        UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 50, ordem_serv.jan_rc.y + 11, 650, 30), new UnityEngine.GUIContent("ORDEM DE SERVIÇO"));

        UnityEngine.GUI.skin.label.fontSize = 14;
        UnityEngine.GUI.skin.label.normal.textColor = Res.vet_cores[(int)cor_enum.VERDE];
        UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 60, 80, 22), "DESCRIÇÃO:");

        // The web player layout uses scroll views and shows the budget; other platforms draw plain
        // labels at fixed positions without it.
        if (UnityEngine.Application.isWebPlayer)
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 239, 200, 22), "ESPECIFICAÇÕES TÉCNICAS:");
            UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 452, 160, 22), "VALOR DO ORÇAMENTO:");
        }
        else
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 300, 200, 22), "ESPECIFICAÇÕES TÉCNICAS:");
        }

        UnityEngine.GUI.skin.label.normal.textColor = Res.vet_cores[(int)cor_enum.BRANCO];
        UnityEngine.GUI.skin.label.fontStyle = UnityEngine.FontStyle.Normal;
        // Heights are measured at 702, the window width minus 48, which is the scroll content
        // width; the visible scroll area is 722 wide.
        ordem_serv.obs_h = (int)UnityEngine.GUI.skin.label.CalcHeight(new UnityEngine.GUIContent(ordem_serv.obs), ordem_serv.jan_rc.width - 48);
        ordem_serv.descr_h = (int)UnityEngine.GUI.skin.label.CalcHeight(new UnityEngine.GUIContent(ordem_serv.descr), ordem_serv.jan_rc.width - 48);

        if (UnityEngine.Application.isWebPlayer)
        {
            // The description view is 162 high; when descr_h is larger the label scrolls, and
            // descr_scroll_pos keeps the position between passes.
            ordem_serv.descr_scroll_pos = UnityEngine.GUI.BeginScrollView(
                new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 79, ordem_serv.jan_rc.width - 28, 162),
                ordem_serv.descr_scroll_pos,
                new UnityEngine.Rect(0, 0, ordem_serv.jan_rc.width - 48, descr_h));

            UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, ordem_serv.jan_rc.width - 48, descr_h), ordem_serv.descr);

            UnityEngine.GUI.EndScrollView();

            ordem_serv.obs_scroll_pos = UnityEngine.GUI.BeginScrollView(
                new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 258, ordem_serv.jan_rc.width - 28, 194),
                ordem_serv.obs_scroll_pos,
                new UnityEngine.Rect(0, 0, ordem_serv.jan_rc.width - 48, ordem_serv.obs_h));

            UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, ordem_serv.jan_rc.width - 48, ordem_serv.obs_h), ordem_serv.obs);

            UnityEngine.GUI.EndScrollView();

            UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 469, ordem_serv.jan_rc.width - 28, 22), "$" + ordem_serv.valor);
        }
        else
        {
            UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 79, ordem_serv.jan_rc.width - 28, 270), ordem_serv.descr);
            UnityEngine.GUI.Label(new UnityEngine.Rect(ordem_serv.jan_rc.x + 14, ordem_serv.jan_rc.y + 328, ordem_serv.jan_rc.width - 28, 194), ordem_serv.obs);
        }

        UnityEngine.GUI.skin.label.fontStyle = UnityEngine.FontStyle.Bold;
    }
}
