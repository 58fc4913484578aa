/*
 * Keeps the static state and per-frame logic for an on-screen multimeter and icon bar over a 3D
 * bench scene. Load resets the state, finds the two probe objects and builds the layout rectangles
 * with AtualizaRect, so it must run before Update or Desenha. Each frame, Update calls
 * calc_mouse_item to hit-test the mouse against those rectangles and picks hint text by item. On
 * mouse down and up it then toggles window flags, moves plugs and probes, and pushes selector and
 * plug changes into simulacao.multimetro and multimetro. Desenha and desenha_hint draw the same
 * elements at the offsets the hit tests use, so layout changes must be made in both places.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class gui
{
    
    /// <summary>
    /// Indexed by (int)mouse_item in Update, so entry order must follow the enum_ui_itens values.
    /// Empty entries give no tooltip because desenha_hint skips empty text. Entry 33 is chosen
    /// once, at static initialisation, from Application.isWebPlayer.
    /// </summary>
    [System.NonSerialized]
    public static string[] vet_hints =
            {
               string.Empty, //0
               "Janela de Peças", //1
               "Ajuda",	//2
               "Ordem de Serviço",	//3
               "Mostrar Mesa",	//4
               "Mover Plug",//5
               "Mover Plug",//6
               "Mover Ponteira",//7
               "Mover Ponteira",//8
               "Posicione os Plugs",//9
               string.Empty,//10
               string.Empty,//11
               "Multímetro",//12
               "Relatório",//13
               "Sair",//14
               "Abrir/Fechar Estufa",//15
               "Mover Fio",//16
               "Zoom Resistências",//17
               "Zoom Painel",//18
               "Zoom Tomada",//19
               "Sair do Zoom",//20
               "Borne",//21
               "Borne Isolado",//22
               "Ligar",//23
               "Desligar",//24
               "Nível 1",//25
               "Nível 2",//26
               "Nível 3",//27
               "Peça",//28
               string.Empty, //29
               "Fechar", //30
               "Acessar Ajuda", //31
               "Selecionar Nível", //32
               !Application.isWebPlayer ? "Concluir serviço" : "Enviar Relatório", //33
               string.Empty, //34
            };
    /// <summary>
    /// Rebuilt by every Update call; an empty string makes desenha_hint draw nothing.
    /// </summary>
    [System.NonSerialized]
    public static string hint=string.Empty;

    /// <summary>
    /// Result of the latest calc_mouse_item call; the mouse-down and mouse-up handlers in Update
    /// branch on it.
    /// </summary>
    [System.NonSerialized]
    public static enum_ui_itens mouse_item=enum_ui_itens.NADA;
    // Read by bancada; nothing sets it, so it stays false.
    [System.NonSerialized]
    public static bool mouse_gui;

    [System.NonSerialized]
    public static enum_janelas_ativas janelas_ativas=enum_janelas_ativas.NADA;

    /// <summary>
    /// Drag flags for the probes: set by a mouse-down on PONTEIRA_VERMELHA or PONTEIRA_PRETA, and
    /// cleared at the end of every mouse-up in Update. While set, Desenha draws the probe at the
    /// cursor instead of at its resting slot.
    /// </summary>
    [System.NonSerialized]
    public static bool ponteira_vermelha=false;
    [System.NonSerialized]
    public static bool ponteira_preta=false;

    /// <summary>
    /// Found by name in Load; Update sends these back to pos_original after dropping a probe on a
    /// terminal or replacing the meter.
    /// </summary>
    [System.NonSerialized]
    public static GameObject ponteira_vermelha_obj;
    [System.NonSerialized]
    public static GameObject ponteira_preta_obj;

    [System.NonSerialized]
    public static bool ponteira_teste_maior=false;
    [System.NonSerialized]
    public static bool ponteira_teste_menor=false;

    /// <summary>
    /// Set in Load from simulacao.AchaPeca(0); Update writes the plug positions to its
    /// plug_preto_pos and plug_verm_pos properties through late-bound calls.
    /// </summary>
    [System.NonSerialized]
    public static peca_base multimetro;
    
    /// <summary>
    /// Position of the black probe object when Load ran; both probe objects are moved back to this
    /// same point.
    /// </summary>
    [System.NonSerialized]
    public static Vector3 pos_original;

    /// <summary>
    /// Window toggles. Update keeps jan_pecas, ajuda and os mutually exclusive and sets mostra_mesa
    /// to the opposite of the one just toggled. Desenha picks the active or plain icon image from
    /// these flags. mostra_os starts true, so the order window is open at start.
    /// </summary>
    [System.NonSerialized]
    public static bool mostra_jan_pecas = false;
    [System.NonSerialized]
    public static bool mostra_ajuda = false;
    [System.NonSerialized]
    public static bool mostra_os = true;
    [System.NonSerialized]
    public static bool mostra_mesa = false;
    [System.NonSerialized]
    public static bool mostra_zoom = false;
    [System.NonSerialized]
    public static bool mostra_multimetro = false;
    [System.NonSerialized]
    public static bool mostra_relatorio = false;

    /// <summary>
    /// Plug states: -1 means resting in its default slot (drawn at x+130), 0 to 2 means seated in
    /// one of three jacks, and 3 means being dragged (drawn at the cursor). For example, state 2 is
    /// drawn at y = multimetro_rect.y+15+height-60-70.
    /// </summary>
    [System.NonSerialized]
    public static int pos_plug_preto=-1;
    [System.NonSerialized]
    public static int pos_plug_vermelho=-1;
    /// <summary>
    /// Index of the jack under the mouse. calc_mouse_item sets it only when returning POS_PLUGS,
    /// and both mouse handlers read it in the same frame.
    /// </summary>
    [System.NonSerialized]
    public static int pos_plugs=-1;

    

    /// <summary>
    /// Computed by AtualizaRect; calc_mouse_item and Desenha derive every icon, probe, plug and
    /// jack position from these three rectangles.
    /// </summary>
    [System.NonSerialized]
    public static Rect icones_bancada_rect;
    [System.NonSerialized]
    public static Rect icones_superiores_rect;
    [System.NonSerialized]
    public static Rect multimetro_rect;

    /// <summary>
    /// Set by Desenha to 18 degrees per selector position, for example 270 for position 15.
    /// </summary>
    [System.NonSerialized]
    public static float rotAngle=0f;
    /// <summary>
    /// Written by Desenha only while the meter is shown. calc_mouse_item reads the value from the
    /// previous frame for the replace-meter button, and it is zero until the first such draw.
    /// </summary>
    [System.NonSerialized]
    public static Vector2 pivotPoint;
    /// <summary>
    /// Selector position actually applied, 0 to 19. Index 0 is OFF, and the other indices are
    /// mapped to a mode and range in Update.
    /// </summary>
    [System.NonSerialized]
    public static int pos_multimetro=0;
    /// <summary>
    /// Selector position under the mouse, set by calc_mouse_item and copied into pos_multimetro
    /// only on click.
    /// </summary>
    [System.NonSerialized]
    public static int pos_multimetro_aux=0;
    /// <summary>
    /// Range label for the selector segment under the mouse; Update appends it to the hint text.
    /// </summary>
    [System.NonSerialized]
    public static string hint_seletor=string.Empty;
    
    

    /// <summary>
    /// Resets probe flags and the selector and fetches scene objects. Both named probe objects must
    /// exist, because the black probe's transform is read straight away.
    /// </summary>
    static public void Load()
    {
        ponteira_vermelha = false;
        ponteira_preta = false;
        ponteira_teste_maior = false; 
        ponteira_teste_menor = false;
        multimetro =simulacao.AchaPeca(0);
        ponteira_vermelha_obj=GameObject.Find("ponteira_vermelha");
        ponteira_preta_obj=GameObject.Find("ponteira_preta");
        pos_original=ponteira_preta_obj.transform.position;
        pos_multimetro=0;
        // Starts the simulated meter at OFF, position 0, matching pos_multimetro so the drawn knob
        // and the simulation agree.
        simulacao.multimetro.seletor_tipo=enum_seletor_tipo.OFF;
        simulacao.multimetro.seletor_pos=pos_multimetro;

        // Rebuilds the rectangles, which depend on Screen size and level_main.id_exercicio.
        AtualizaRect();
    }


    
    

	/// <summary>
	/// Hit-tests the mouse in a fixed priority order and returns the first item found. Every hit
	/// except SELETOR_MULTIMETRO with a gap angle also sets level_main.cursor_gui. Y is compared
	/// against level_main.mouse_y, not Input.mousePosition.y.
	/// </summary>
	static public enum_ui_itens calc_mouse_item()
	{
        Vector2 pivot,pos_mouse;
        float ang,dist;

        // Knob centre used for the selector ring. dif points from the mouse to the pivot, and
        // Atan2(x, y) gives 0 degrees when the mouse has the pivot's x and a smaller y. Example:
        // mouse at (pivot.x-60, pivot.y) gives dif=(60,0), ang=90 and dist=60.
        pivot=new Vector2(multimetro_rect.x+45+53,multimetro_rect.y+135+53);
        pos_mouse=new Vector2(Input.mousePosition.x,level_main.mouse_y);
        
        Vector2 dif=pivot-pos_mouse;
        ang=Mathf.Atan2(dif.x,dif.y)*Mathf.Rad2Deg;
        dist=Vector2.Distance(pivot,pos_mouse);

        // Cleared on each call so that only the selector branch can leave range text behind.
        hint_seletor=string.Empty;

        // An open explorer overrides everything: the meter is hidden and no other item is tested.
        if (menu.showExplorador)
        {
            mostra_multimetro=false;
            return enum_ui_itens.BLOCO;
        }

        // Over the meter's cover image this only sets level_main.mouse_gui and does not return, so
        // the tests below still run. The x range runs from x-23 to x plus the image width.
        if ((mostra_multimetro)&&(level_main.mouse_y>=multimetro_rect.y-50)&&(level_main.mouse_y<=multimetro_rect.y-50+Res.vet_img[(int)img_enum.IMG_PECA_MULT_CAPA1].h))
            if ((Input.mousePosition.x>=multimetro_rect.x-23)&&(Input.mousePosition.x<=multimetro_rect.x+Res.vet_img[(int)img_enum.IMG_PECA_MULT_CAPA1].w))
                level_main.mouse_gui=true;
                
        // Bottom-left icon stack: rows at y, y-2-h, y-4-2h and y-6-3h, the same offsets Desenha
        // uses. With h=28 the rows are OS at y-30, AJUDA at y-60 and MESA at y-90. The top slot is
        // tested only in exercise 2.
        if ((level_main.id_exercicio==2)&&(level_main.mouse_y>=icones_bancada_rect.y)&&(level_main.mouse_y<=icones_bancada_rect.y+icones_bancada_rect.height))
            if ((Input.mousePosition.x>=icones_bancada_rect.x)&&(Input.mousePosition.x<=icones_bancada_rect.x+icones_bancada_rect.width))
            {
                level_main.cursor_gui=true;
                return enum_ui_itens.JAN_PECAS;
            }   

        if ((level_main.mouse_y>=icones_bancada_rect.y-2-icones_bancada_rect.height)&&(level_main.mouse_y<=icones_bancada_rect.y-2-icones_bancada_rect.height+icones_bancada_rect.height))
            if ((Input.mousePosition.x>=icones_bancada_rect.x)&&(Input.mousePosition.x<=icones_bancada_rect.x+icones_bancada_rect.width))
            {
                level_main.cursor_gui=true;
                return enum_ui_itens.OS;
            }   

        if ((level_main.mouse_y>=icones_bancada_rect.y-4-icones_bancada_rect.height*2)&&(level_main.mouse_y<=icones_bancada_rect.y-4-icones_bancada_rect.height*2+icones_bancada_rect.height))
            if ((Input.mousePosition.x>=icones_bancada_rect.x)&&(Input.mousePosition.x<=icones_bancada_rect.x+icones_bancada_rect.width))
            {
                level_main.cursor_gui=true;
                return enum_ui_itens.AJUDA;
            }  

        if ((level_main.mouse_y>=icones_bancada_rect.y-6-icones_bancada_rect.height*3)&&(level_main.mouse_y<=icones_bancada_rect.y-6-icones_bancada_rect.height*3+icones_bancada_rect.height))
            if ((Input.mousePosition.x>=icones_bancada_rect.x)&&(Input.mousePosition.x<=icones_bancada_rect.x+icones_bancada_rect.width))
            {
                level_main.cursor_gui=true;
                return enum_ui_itens.MESA;
            }  
            
       
        // Top-right column with h=32 and y=10: SAIR covers y 10 to 42, FINALIZA covers 47 to 79,
        // and MOSTRA_MULTIMETRO covers 94 to 126, matching where Desenha draws the three icons.
        if ((level_main.mouse_y>=icones_superiores_rect.y+20+icones_superiores_rect.height*2)&&(level_main.mouse_y<=icones_superiores_rect.y+20+icones_superiores_rect.height*2+icones_superiores_rect.height))
            if ((Input.mousePosition.x>=icones_superiores_rect.x)&&(Input.mousePosition.x<=icones_superiores_rect.x+icones_superiores_rect.width))
            {
                level_main.cursor_gui=true;
                return enum_ui_itens.MOSTRA_MULTIMETRO;
            }

        if ((Input.mousePosition.x>=icones_superiores_rect.x)&&(Input.mousePosition.x<=icones_superiores_rect.x+icones_superiores_rect.width)&&
                ((level_main.mouse_y>=icones_superiores_rect.y+5+icones_superiores_rect.height)&&(level_main.mouse_y<=icones_superiores_rect.y+5+icones_superiores_rect.height*2)))
        {
                level_main.cursor_gui=true;
                return enum_ui_itens.FINALIZA;
        }

        if ((Input.mousePosition.x>=icones_superiores_rect.x)&&(Input.mousePosition.x<=icones_superiores_rect.x+icones_superiores_rect.width)&&
                 ((level_main.mouse_y>=icones_superiores_rect.y)&&(level_main.mouse_y<=icones_superiores_rect.y+icones_superiores_rect.height)))
         {
                level_main.cursor_gui=true;
                return enum_ui_itens.SAIR;
         } 


        // Meter parts are tested only while the meter is shown. A burnt meter exposes only the
        // replace button.
        if (mostra_multimetro)
        {  
           if (!simulacao.multimetro.verificaQueimado())
           {            
                // Resting plug slots span x+130 to x+210: the black plug's row is at y+15+height
                // and the red plug's row at y+60+height, each 25 pixels tall.
                if ((Input.mousePosition.x>=multimetro_rect.x+130)&&(Input.mousePosition.x<=multimetro_rect.x+130+80))
                {
                        if ((level_main.mouse_y>=multimetro_rect.y+15+multimetro_rect.height)&&(level_main.mouse_y<=multimetro_rect.y+15+multimetro_rect.height+25))
                        {
                            level_main.cursor_gui=true;
                            return enum_ui_itens.PLUG_PRETO;
                        }
                        else 
                        if ((level_main.mouse_y>=multimetro_rect.y+60+multimetro_rect.height)&&(level_main.mouse_y<=multimetro_rect.y+60+multimetro_rect.height+25))
                        {
                            level_main.cursor_gui=true;
                            return enum_ui_itens.PLUG_VERMELHO; 
                        }
                }
                // Probe resting slots use the same two rows as the plugs, but the x range runs
                // from x-50 to x+125.
                if ((Input.mousePosition.x>=multimetro_rect.x-50)&&(Input.mousePosition.x<=multimetro_rect.x+125))
                {

                        if ((level_main.mouse_y>=multimetro_rect.y+15+multimetro_rect.height)&&(level_main.mouse_y<=multimetro_rect.y+15+multimetro_rect.height+25))
                        {
                            level_main.cursor_gui=true;
                            return enum_ui_itens.PONTEIRA_PRETA;
                        }
                        else 
                        if ((level_main.mouse_y>=multimetro_rect.y+60+multimetro_rect.height)&&(level_main.mouse_y<=multimetro_rect.y+60+multimetro_rect.height+25))
                        {
                            level_main.cursor_gui=true;
                            return enum_ui_itens.PONTEIRA_VERMELHA;
                        }
                }
                // Three jacks in x+155 to x+235, each 20 pixels tall and 35 pixels apart going up.
                // With height 380 their rows start at y+335, y+300 and y+265 for i = 0, 1 and 2.
                if ((Input.mousePosition.x>=multimetro_rect.x+155)&&(Input.mousePosition.x<=multimetro_rect.x+155+80))
                {
                    
                        for (int i=0;i<3;i++) 
                        if ((level_main.mouse_y>=multimetro_rect.y+15+multimetro_rect.height-60-35*i)&&(level_main.mouse_y<=multimetro_rect.y+15+multimetro_rect.height-60-35*i+20))
                        {
                            pos_plugs=i;
                            level_main.cursor_gui=true;
                            return enum_ui_itens.POS_PLUGS;
                        }
                        
                }
                // A ring 50 to 80 pixels from the pivot. Each position k covers a band of about 18
                // degrees centred near -18k modulo 360. For example, k=15 gives -270, which equals
                // 90 and falls in the 83 to 100 band. The bands leave gaps of about one degree; a
                // mouse in a gap keeps the previous pos_multimetro_aux, leaves hint_seletor empty
                // and still returns SELETOR_MULTIMETRO.
                if ((dist>50)&&(dist<80))
                {
                    level_main.cursor_gui=true;                
                    if ((ang>-9)&&(ang<9))
                    {
                        pos_multimetro_aux=0;
                        hint_seletor="OFF";
                    }
                    else if ((ang>10)&&(ang<28))
                    {
                        pos_multimetro_aux=19;
                        hint_seletor="1000 V";
                    }
                    else if ((ang>29)&&(ang<47))
                    {
                        pos_multimetro_aux=18;
                        hint_seletor="200 V";
                    }
                    else if ((ang>48)&&(ang<63))
                    {
                        pos_multimetro_aux=17;
                        hint_seletor="20 V";
                    }
                    else if ((ang>64)&&(ang<82))
                    {
                        pos_multimetro_aux=16;
                        hint_seletor="2000 mV";
                    }
                    else if ((ang>83)&&(ang<100))
                    {
                        pos_multimetro_aux=15;
                        hint_seletor="200 mV";
                    }
                    else if ((ang>101)&&(ang<118))
                    {
                        pos_multimetro_aux=14;
                        hint_seletor="2000 KΩ";
                    }
                    else if ((ang>119)&&(ang<133))
                    {
                        pos_multimetro_aux=13;
                        hint_seletor="200 KΩ";
                    }

                    else if ((ang>134)&&(ang<154))
                    {
                        pos_multimetro_aux=12;
                        hint_seletor="20 KΩ";
                    }
                    else if ((ang>155)&&(ang<173))
                    {
                        pos_multimetro_aux=11;
                        hint_seletor="2 KΩ";
                    }
                    else if ((ang>174)||(ang<-167))
                    {
                        pos_multimetro_aux=10;
                        hint_seletor="200 Ω";
                    }
                    else if ((ang>-168)&&(ang<-155))
                    {
                        pos_multimetro_aux=9;
                        hint_seletor="Continuidade";
                    }
                    else if ((ang>-155)&&(ang<-136))
                    {
                        pos_multimetro_aux=8;
                        hint_seletor="Ganho";
                    }
                    else if ((ang>-135)&&(ang<-121))
                    {
                        pos_multimetro_aux=7;
                        hint_seletor="10 A";
                    }
                    else if ((ang>-120)&&(ang<-102))
                    {
                        pos_multimetro_aux=6;
                        hint_seletor="200 mA";
                    }
                    else if ((ang>-101)&&(ang<-82))
                    {
                        pos_multimetro_aux=5;
                        hint_seletor="20 mA";
                    }
                    else if ((ang>-81)&&(ang<-67))
                    {
                        pos_multimetro_aux=4;
                        hint_seletor="2000 µA";
                    }
                    else if ((ang>-66)&&(ang<-50))
                    {
                        pos_multimetro_aux=3;
                        hint_seletor="200 µA";
                    }
                    else if ((ang>-49)&&(ang<-30))
                    {
                        pos_multimetro_aux=2;
                        hint_seletor="200 V";
                    }
                    else if ((ang>-29)&&(ang<-10))
                    {
                        pos_multimetro_aux=1;
                        hint_seletor="750 V";
                    }

                    return enum_ui_itens.SELETOR_MULTIMETRO;
                }
            }
            else
            if ((Input.mousePosition.x>=pivotPoint.x-75)&&(Input.mousePosition.x<=pivotPoint.x-75+150)&&            
                ((level_main.mouse_y>=pivotPoint.y)&&(level_main.mouse_y<=pivotPoint.y+50)))
            {
                level_main.cursor_gui=true;
                return enum_ui_itens.TROCA_MULTIMETRO;
            }
        }

		// Nothing was hit; cursor_gui is left untouched here.
		return enum_ui_itens.NADA;
	}

    /// <summary>
    /// Draws the current hint in a yellow box next to the cursor. The box is offset right by the
    /// cursor image width (12 by 16 when there is no cursor image) and 3 pixels down, then clamped
    /// to the screen.
    /// </summary>
    static public void desenha_hint()
    {
        Vector2 tam_hint;
        Vector2 tam=new Vector2();
        Vector2 pos=new Vector2();

        if (level_main.img_cursor==img_enum.NADA)
            tam=new Vector2(12,16);
        else
            tam=new Vector2(Res.vet_img[(int)level_main.img_cursor].w,Res.vet_img[(int)level_main.img_cursor].h);


        pos=new Vector2(Input.mousePosition.x+tam.x,level_main.mouse_y+3);

        if (hint!=string.Empty)
        {
            // The material is set before the immediate-mode GL quad below.
            Res.mat_ui.SetPass(0);

            // The label style is set before CalcSize so the measured size matches the drawn text.
            GUI.skin.label.fontSize=14;
            GUI.skin.label.normal.textColor=Res.vet_cores[(int)enum_cores.AMARELO_CLARO];
            GUI.skin.label.fontStyle=FontStyle.Normal;
           
            tam_hint = GUI.skin.label.CalcSize(new GUIContent(hint));
            
            // On right overflow the box is pinned to the right edge and moved down by the cursor
            // height so it does not cover the cursor. Example: width 800, hint 100, mouse x 720
            // and cursor width 12 give pos.x=732; 732+107 is more than 800, so x becomes 693 and y
            // grows by 16.
            if (pos.x+tam_hint.x+7>Screen.width)
            {    
                pos.x=Screen.width-tam_hint.x-7;
                pos.y=pos.y+tam.y;
            }

            if (pos.y+tam_hint.y+5>Screen.height)
                pos.y=Screen.height-tam_hint.y-5;


            // Background padded by 7 pixels horizontally and 5 vertically around the label.
            GL.Begin(GL.QUADS);
            GL.Color(Res.vet_cores[(int)cor_enum.AMARELO]);
            GL.Vertex3(pos.x-7, pos.y-5, 0);
            GL.Vertex3(pos.x+tam_hint.x+7, pos.y-5, 0);
            GL.Vertex3(pos.x+tam_hint.x+7, pos.y+tam_hint.y+5, 0);
            GL.Vertex3(pos.x-7, pos.y+tam_hint.y+5, 0);
            GL.End();

            
            GUI.Label(new Rect(pos.x,pos.y,tam_hint.x,tam_hint.y),hint);
        }
    }

    /// <summary>
    /// Example on a 1024 by 768 screen: icones_superiores_rect is (959,10,47,32) and
    /// multimetro_rect is (791,138,200,380). icones_bancada_rect is (20,723) in exercise 2 and
    /// otherwise (20,753), so the stack moves down one 30-pixel slot when the parts icon is absent.
    /// </summary>
    static public void AtualizaRect()
    {
        if (level_main.id_exercicio==2)
            icones_bancada_rect=new Rect(20,Screen.height-45,42,28);
        else
            icones_bancada_rect=new Rect(20,Screen.height-45+2+28,42,28);

        icones_superiores_rect=new Rect(Screen.width-65,10,47,32);
        multimetro_rect=new Rect(icones_superiores_rect.x-168, icones_superiores_rect.y+64+icones_superiores_rect.height*2,200,380);
    }

    /// <summary>
    /// Runs each frame: hit-test, then the hint, then clicks. mouse_item must be computed first
    /// because every branch below reads it.
    /// </summary>
    static public void Update()
    {
        mouse_item=calc_mouse_item();

        // Relies on vet_hints having an entry for every enum_ui_itens value returned.
        hint=vet_hints[(int)mouse_item];

        if (mouse_item==enum_ui_itens.SELETOR_MULTIMETRO)
            hint=hint+hint_seletor;

        // Press handling; most branches also play the click sound.
        if (Input.GetMouseButtonDown(0))
        {
            // Clicking a plug's resting slot lifts it into the drag state 3.
            if (mouse_item==enum_ui_itens.PLUG_PRETO)
            {
                pos_plug_preto=3;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
            else
            if (mouse_item==enum_ui_itens.PLUG_VERMELHO)
            {
                pos_plug_vermelho=3;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
                
            // Clicking a jack lifts whichever plug sits in it, checking the black plug first.
            if (mouse_item==enum_ui_itens.POS_PLUGS)
                if (pos_plug_preto==pos_plugs)
                {
                    pos_plug_preto=3;
                    Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
                }    
                else
                if (pos_plug_vermelho==pos_plugs)
                {
                    pos_plug_vermelho=3;
                    Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
                }
                
            // Starts a probe drag; the mouse-up block below finishes it.
            if (mouse_item==enum_ui_itens.PONTEIRA_PRETA)
            {
                ponteira_preta=true;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
            else
            if (mouse_item==enum_ui_itens.PONTEIRA_VERMELHA)
            {
                ponteira_vermelha=true;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
            
            // Toggles the parts window, which exists only in exercise 2. Closing it reopens the
            // table view because mostra_mesa follows the inverse.
            if (((level_main.id_exercicio==2)&&(mouse_item==enum_ui_itens.JAN_PECAS)))
            {
                mostra_jan_pecas=!mostra_jan_pecas;
                jan_pecas.mostra_itens=true;
                mostra_ajuda=false;
                mostra_os=false;
                mostra_mesa=!mostra_jan_pecas;
                mostra_relatorio=false;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }

            if (mouse_item==enum_ui_itens.AJUDA)
            {
                mostra_jan_pecas=false;
                mostra_ajuda=!mostra_ajuda;
                mostra_os=false;
                mostra_mesa=!mostra_ajuda;
                mostra_relatorio=false;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
            else if (mouse_item==enum_ui_itens.OS)
            {
                mostra_jan_pecas=false;
                mostra_ajuda=false;
                mostra_os=!mostra_os;
                mostra_mesa=!mostra_os;
                mostra_relatorio=false;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
            else if (mouse_item==enum_ui_itens.MESA)
            {
                // Returns to the table view: closes the three windows and the zoom, leaving the
                // report flag as it is.
                mostra_jan_pecas=false;
                mostra_ajuda=false;
                mostra_os=false;
                mostra_zoom=false;
                mostra_mesa=true;                
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }
                
            if (mouse_item==enum_ui_itens.MOSTRA_MULTIMETRO)
            {
                mostra_multimetro=!mostra_multimetro;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }

            // Toggles the report. Opening it first calls PegaResistenciasOS2. The table view is
            // forced on unless zoomed.
            if (mouse_item==enum_ui_itens.FINALIZA)
            {
                mostra_relatorio=!mostra_relatorio;
                if (mostra_relatorio)
                    relatorio_medicao.PegaResistenciasOS2();

                mostra_jan_pecas=false;
                mostra_ajuda=false;
                mostra_os=false;
                if (!mostra_zoom)
                    mostra_mesa=true;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
            }

            // Web player builds finish the service order for the current exercise. Other builds
            // reset the shared state and load the level_load scene.
            if (mouse_item==enum_ui_itens.SAIR)
            {
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
                if (Application.isWebPlayer)
                {
                    if (level_main.id_exercicio==1)
                        relatorio_medicao.FinalizarOs1();
                    else
                        relatorio_medicao.FinalizarOs2();
                }
                else
                {
                    // Cleared so the later mouse_item checks in this call see no item.
                    mouse_item=enum_ui_itens.NADA;
                    level_main.geren_arq.Reinicia();
                    simulacao.Reinicia();
                    relatorio_medicao.Reinicia();
                    Application.LoadLevel("level_load");
                }
            }
            
            
                
            // Commits the hovered position and maps it to a mode and a 0-based range. Positions 0,
            // 8 and 9 become OFF with their raw index; 1 to 2, 3 to 7, 10 to 14 and 15 to 19
            // subtract 1, 3, 10 and 15. Example: position 17 becomes TENSAO_CONTINUA with range 2.
            if (mouse_item==enum_ui_itens.SELETOR_MULTIMETRO)
            {
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
                pos_multimetro=pos_multimetro_aux;
                if ((pos_multimetro==0)||((pos_multimetro>=8)&&(pos_multimetro<=9)))
                {
                    simulacao.multimetro.seletor_tipo=enum_seletor_tipo.OFF; 
                    simulacao.multimetro.seletor_pos=pos_multimetro;
                }
                else
                if ((pos_multimetro>=1)&&(pos_multimetro<=2))
                {
                    simulacao.multimetro.seletor_tipo=enum_seletor_tipo.TENSAO_ALTERNADA; 
                    simulacao.multimetro.seletor_pos=pos_multimetro-1;
                }
                else
                if ((pos_multimetro>=3)&&(pos_multimetro<=7))
                {
                    simulacao.multimetro.seletor_tipo=enum_seletor_tipo.CORRENTE; 
                    simulacao.multimetro.seletor_pos=pos_multimetro-3;
                }
                else
                if ((pos_multimetro>=10)&&(pos_multimetro<=14))
                {
                    simulacao.multimetro.seletor_tipo=enum_seletor_tipo.RESISTENCIA; 
                    simulacao.multimetro.seletor_pos=pos_multimetro-10;
                }
                else
                if ((pos_multimetro>=15)&&(pos_multimetro<=19))
                {
                    simulacao.multimetro.seletor_tipo=enum_seletor_tipo.TENSAO_CONTINUA; 
                    simulacao.multimetro.seletor_pos=pos_multimetro-15;
                }
                
                // Refreshes the display so the new mode takes effect at once.
                simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
                
            }

            // Replaces a burnt meter. It clears the burnt state, sends both probes back, empties
            // probe slots 0 (black) and 1 (red), returns both plugs to rest, sets the selector to
            // OFF and refreshes the display.
            if (mouse_item==enum_ui_itens.TROCA_MULTIMETRO)
            {
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
                simulacao.multimetro.setaQueimado(false);

                ponteira_preta_obj.transform.position=pos_original;
                simulacao.multimetro.ponteira[0]=-1;
                simulacao.multimetro.id_bornes[0]=-1;
                pos_plug_preto=-1;
        
                ponteira_vermelha_obj.transform.position=pos_original;
                simulacao.multimetro.ponteira[1]=-1;
                simulacao.multimetro.id_bornes[1]=-1;
                pos_plug_vermelho=-1;

                pos_multimetro=0;
                simulacao.multimetro.seletor_tipo=enum_seletor_tipo.OFF; 
                simulacao.multimetro.seletor_pos=pos_multimetro;
                simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
            }
        }
        
        // Release handling: finishes drags in a fixed order, syncs plug positions to the meter
        // part, and clears the drag flags.
        if (Input.GetMouseButtonUp(0))
        {
            int id;
            Transform tr=null;
            
            if (ponteira_vermelha)
            {
                ponteira_vermelha=false;
                
                // A dragged probe does something only when released over a terminal, as reported
                // by barra_superior.mouse_item.
                if ((barra_superior.mouse_item==enum_ui_itens.BORNE)||(barra_superior.mouse_item==enum_ui_itens.BORNE_ISOLADO))
                {
                    Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
                    // The terminal number is the text after the six-character prefix, so borne_12
                    // gives 12. The first hit is checked before the second.
                    if (level_main.mouse_hit.transform.name.IndexOf("borne_")==0)
                    {
                        id=int.Parse(level_main.mouse_hit.transform.name.Substring(6));
                        tr=level_main.mouse_hit.transform;
                    }
                    else 
                    if (level_main.mouse_hit2.transform.name.IndexOf("borne_")==0)
                    {
                        id=int.Parse(level_main.mouse_hit2.transform.name.Substring(6));
                        tr=level_main.mouse_hit2.transform;
                    }

                    ponteira_vermelha_obj.transform.position=pos_original;

                    // Late-bound call to RetiraPonteira on the level_main component of the main
                    // camera, passing the probe transform and the terminal transform.
                    UnityRuntimeServices.Invoke(barra_superior.vet_cameras[(int)enum_cameras.MAIN].GetComponent("level_main"), "RetiraPonteira", new object[]{ponteira_vermelha_obj.transform,tr.transform}, typeof(MonoBehaviour));
                }

            }
            else
            if (ponteira_preta)
            {
                ponteira_preta=false;

                if ((barra_superior.mouse_item==enum_ui_itens.BORNE)||(barra_superior.mouse_item==enum_ui_itens.BORNE_ISOLADO))
                {
                    Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
                    if (level_main.mouse_hit.transform.name.IndexOf("borne_")==0)
                    {
                        id=int.Parse(level_main.mouse_hit.transform.name.Substring(6));
                        tr=level_main.mouse_hit.transform;
                    }
                    else 
                    if (level_main.mouse_hit2.transform.name.IndexOf("borne_")==0)
                    {
                        id=int.Parse(level_main.mouse_hit2.transform.name.Substring(6));
                        tr=level_main.mouse_hit2.transform;
                    }

                    

                    ponteira_preta_obj.transform.position=pos_original;

                    UnityRuntimeServices.Invoke(barra_superior.vet_cameras[(int)enum_cameras.MAIN].GetComponent("level_main"), "RetiraPonteira", new object[]{ponteira_preta_obj.transform,tr.transform}, typeof(MonoBehaviour));
                }
            }

            // Drops a dragged plug into the hovered jack unless the other plug occupies it; the
            // black plug is checked first.
            if (mouse_item==enum_ui_itens.POS_PLUGS)
                if ((pos_plug_preto==3)&&(pos_plugs!=pos_plug_vermelho))
                {
                    Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
                    pos_plug_preto=pos_plugs;
                }
                else
                if ((pos_plug_vermelho==3)&&(pos_plugs!=pos_plug_preto))
                {
                    Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
                    pos_plug_vermelho=pos_plugs;
                }
            

            // A plug still in drag state 3 was not seated, so it returns to its resting slot at
            // -1.
            if (pos_plug_preto==3)
            {
                pos_plug_preto=-1;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
            }
            if (pos_plug_vermelho==3)
            {
                pos_plug_vermelho=-1;
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
            }

            // The probe flags handled above are cleared by now, so releasing over a probe's
            // resting slot plays the sound.
            if ((mouse_item==enum_ui_itens.PONTEIRA_PRETA)&&!ponteira_preta)
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);
            if ((mouse_item==enum_ui_itens.PONTEIRA_VERMELHA)&&!ponteira_vermelha)
                Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CHAVE]);


            // Values are compared and set by late binding; the part and the display are updated
            // only when a plug position changed.
            if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(multimetro, "plug_preto_pos"),pos_plug_preto))
            {
                RuntimeServices.SetProperty(multimetro, "plug_preto_pos",pos_plug_preto);
                simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
            }
            if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(multimetro, "plug_verm_pos"),pos_plug_vermelho))
            {
                RuntimeServices.SetProperty(multimetro, "plug_verm_pos",pos_plug_vermelho);
                simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
            }

            // Both drag flags always end a release cleared, even when no terminal was hit.
            ponteira_preta=false;
            ponteira_vermelha=false;
           
        }
    }

    /// <summary>
    /// Draws the header bar, title, messages and icons, and, when shown, the meter with its plugs,
    /// probes, knob, display and burnt overlay, using the same offsets that calc_mouse_item tests.
    /// </summary>
    static public void Desenha()
    {
        Res.mat_ui.SetPass(0);

        // The header uses two slanted quads, then stripes 11 pixels apart from x=510 while x is
        // less than Screen.width-120. On an 800-pixel screen that gives 16 stripes, ending with
        // x=686, where the three tapering quads below start.
        GL.Begin(GL.QUADS);
        GL.Color(Res.vet_cores[(int)enum_cores.CINZA_MEDIO_CLARO]);
        GL.Vertex3(140 ,40 ,0);
        GL.Vertex3(450,40 ,0);
        GL.Vertex3(450,76 ,0);
        GL.Vertex3(170,76 ,0);

        GL.Vertex3(510 ,40 ,0);
        GL.Vertex3(450,40 ,0);
        GL.Vertex3(450,76 ,0);
        GL.Vertex3(540,76,0);
        int x=0;

        for (x=510;x<Screen.width-120;x=x+11)
        {
            GL.Vertex3(x,40 ,0);
            GL.Vertex3(5+x,40 ,0);
            GL.Vertex3(35+x,76 ,0);
            GL.Vertex3(30+x,76 ,0);
        }

        GL.Vertex3(x,40 ,0);
        GL.Vertex3(5+x,40 ,0);
        GL.Vertex3(35+x-11,64 ,0);
        GL.Vertex3(35+x-11,69 ,0);

        GL.Vertex3(x+10,40 ,0);
        GL.Vertex3(5+x+10,40 ,0);
        GL.Vertex3(35+x-11,54 ,0);
        GL.Vertex3(35+x-11,59 ,0);

        GL.Vertex3(x+20,40 ,0);
        GL.Vertex3(5+x+20,40 ,0);
        GL.Vertex3(35+x-11,43 ,0);
        GL.Vertex3(35+x-11,47,0);

        GL.End();


        Res.vet_img[(int)img_enum.IMG_MENU_PEQUENO].Draw(10,30);
        GUI.skin.label.fontStyle=FontStyle.Bold;
        GUI.skin.label.fontSize=18;
        GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
        GUI.Label(new Rect(200,45,300,50),"PROTÓTIPO DA ESTUFA MX1");

        // The UI material is set again before the message drawing that follows the image and label
        // draws.
        Res.mat_ui.SetPass(0);
        Cmsg.seta_msgs_w(Screen.width);
        Cmsg.desenha();


        // Each icon's image is chosen from its flag and drawn at the same offsets calc_mouse_item
        // tests.
        if (level_main.id_exercicio==2)
            if (mostra_jan_pecas)
                Res.vet_img[(int)img_enum.IMG_MENU_MOCHILA_ATIVO].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y));
            else
                Res.vet_img[(int)img_enum.IMG_MENU_MOCHILA].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y));

        if (mostra_os)
            Res.vet_img[(int)img_enum.IMG_MENU_OS_ATIVO].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-2-icones_bancada_rect.height));
        else
            Res.vet_img[(int)img_enum.IMG_MENU_OS].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-2-icones_bancada_rect.height));

        if (mostra_ajuda)
             Res.vet_img[(int)img_enum.IMG_MENU_AJUDA_ATIVO].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-4-icones_bancada_rect.height*2));
        else
            Res.vet_img[(int)img_enum.IMG_MENU_AJUDA].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-4-icones_bancada_rect.height*2));

        // While zoomed, the table icon shows its inactive image instead.
        if (!mostra_zoom)
        {   
            if (mostra_mesa)
                Res.vet_img[(int)img_enum.IMG_MENU_MESA_ATIVO].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-6-icones_bancada_rect.height*3));
            else
                Res.vet_img[(int)img_enum.IMG_MENU_MESA].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-6-icones_bancada_rect.height*3));
        }
        else
            Res.vet_img[(int)img_enum.IMG_MENU_MESA_INATIVO].Draw((int)icones_bancada_rect.x,(int)(icones_bancada_rect.y-6-icones_bancada_rect.height*3));


        Res.vet_img[(int)img_enum.IMG_MENU_X].Draw((int)icones_superiores_rect.x,(int)icones_superiores_rect.y);

        if (!mostra_relatorio)
            Res.vet_img[(int)img_enum.IMG_MENU_CHECK_ATIVO].Draw((int)icones_superiores_rect.x,(int)(icones_superiores_rect.y+5+icones_superiores_rect.height));
        else
            Res.vet_img[(int)img_enum.IMG_MENU_CHECK].Draw((int)icones_superiores_rect.x,(int)(icones_superiores_rect.y+5+icones_superiores_rect.height));
        
        if (!mostra_multimetro)
            Res.vet_img[(int)img_enum.IMG_MENU_MULT].Draw((int)icones_superiores_rect.x,(int)(icones_superiores_rect.y+20+icones_superiores_rect.height*2));
        else
        {
            // The cover image sits at (-23,-50) from multimetro_rect, the area that sets
            // level_main.mouse_gui.
            Res.vet_img[(int)img_enum.IMG_PECA_MULT_CAPA1].Draw((int)(multimetro_rect.x-23),(int)(multimetro_rect.y-50));
            Res.vet_img[(int)img_enum.IMG_MENU_MULT_ATIVO].Draw((int)icones_superiores_rect.x,(int)(icones_superiores_rect.y+20+icones_superiores_rect.height*2));

            Res.vet_img[(int)img_enum.IMG_PECA_MULT_CAPA].Draw((int)multimetro_rect.x,(int)multimetro_rect.y);

            // A probe is drawn at rest only when it is neither being dragged nor attached, which
            // the code tracks as id_bornes equal to -1.
            if ((!ponteira_preta)&&(simulacao.multimetro.id_bornes[0]==-1))
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PONTEIRA_PRETO].Draw((int)(multimetro_rect.x-25),(int)(multimetro_rect.y+15+multimetro_rect.height));
            if ((!ponteira_vermelha)&&(simulacao.multimetro.id_bornes[1]==-1))
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PONTEIRA_VERMELHO].Draw((int)(multimetro_rect.x-25),(int)(multimetro_rect.y+60+multimetro_rect.height));

            // Plug state -1 draws at the resting slot, 0 to 2 at the matching jack, and 3 is
            // skipped here and drawn at the cursor further down.
            if (pos_plug_vermelho==-1)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PLUG].Draw((int)(multimetro_rect.x+130),(int)(multimetro_rect.y+60+multimetro_rect.height));
            else
            if (pos_plug_vermelho!=3)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PLUG].Draw((int)(multimetro_rect.x+155),(int)(multimetro_rect.y+15+multimetro_rect.height-60-35*pos_plug_vermelho));
                
            if (pos_plug_preto==-1)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PLUG_PRETO].Draw((int)(multimetro_rect.x+130),(int)(multimetro_rect.y+15+multimetro_rect.height));
            else
            if (pos_plug_preto!=3)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PLUG_PRETO].Draw((int)(multimetro_rect.x+155),(int)(multimetro_rect.y+15+multimetro_rect.height-60-35*pos_plug_preto));
            

            // The knob image is rotated about this pivot by 18 degrees per position, so the drawn
            // knob lines up with the ring bands in calc_mouse_item.
            pivotPoint=new Vector2(multimetro_rect.x+45+58,multimetro_rect.y+135+58);
            rotAngle = 18*pos_multimetro;
            // RotateAroundPivot changes GUI.matrix, which GL.PushMatrix/PopMatrix do not save, so
            // GUI.matrix is kept here and restored after the selector is drawn.
            Matrix4x4 matriz_gui=GUI.matrix;
            GL.PushMatrix();
            GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
            GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.AMARELO];
            Res.vet_img[(int)img_enum.IMG_PECA_MULT_SELETOR].Draw((int)(multimetro_rect.x+45),(int)(multimetro_rect.y+135));
            GL.PopMatrix();
            GUI.matrix=matriz_gui;

            Res.mat_ui.SetPass(0);
            GUI.skin.label.normal.textColor=Res.vet_cores[(int)enum_cores.AMARELO_CLARO];
            GUI.skin.label.fontStyle=FontStyle.Bold;
            GUI.skin.label.fontSize=20;
            GUI.skin.label.font=Res.ft_lcd;
            // Display text comes from simulacao.multimetro.lcd in the LCD font; the font is
            // switched back to ft_zurch afterwards so later labels use it.
            GUI.Label(new Rect(multimetro_rect.x+90,multimetro_rect.y+60,100,25), ""+simulacao.multimetro.lcd);
            GUI.skin.label.font=Res.ft_zurch;

            // Dragged items follow the cursor; Screen.height minus mousePosition.y turns Unity's
            // bottom-up mouse y into GUI's top-down y.
            if (ponteira_preta)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PONTEIRA_PRETO].Draw((int)(Input.mousePosition.x),(int)(Screen.height-Input.mousePosition.y-15));
            else
            if (ponteira_vermelha)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PONTEIRA_VERMELHO].Draw((int)(Input.mousePosition.x),(int)(Screen.height-Input.mousePosition.y-15));

            if (pos_plug_preto==3)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PLUG_PRETO].Draw((int)(Input.mousePosition.x-15),(int)(Screen.height-Input.mousePosition.y-15));
            else
            if (pos_plug_vermelho==3)
                Res.vet_img[(int)img_enum.IMG_PECA_MULT_PLUG].Draw((int)(Input.mousePosition.x-15),(int)(Screen.height-Input.mousePosition.y-15));
    

            // A burnt meter is covered with a grey quad plus the replace-meter box, matching the
            // hit area calc_mouse_item tests against pivotPoint.
            if (simulacao.multimetro.verificaQueimado())
            {
                Res.mat_ui.SetPass(0);
                myGL.desenhaQuad(multimetro_rect,0,Res.vet_cores[(int)enum_cores.CINZA_MEDIO_ESCURO]);
                myGL.desenhaQuad(pivotPoint.x-75,pivotPoint.y,150,50,0,Res.vet_cores[(int)enum_cores.CINZA_VEMELHO]);
                GUI.skin.label.fontStyle=FontStyle.Bold;
                GUI.skin.label.fontSize=18;
                GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
                GUI.Label(new Rect(pivotPoint.x-70,pivotPoint.y+10,150,50),"Trocar Multímetro");
            }
                
        }

    }

    /// <summary>
    /// Closes the parts, order, help and report windows, leaving the table, zoom and meter flags as
    /// they are.
    /// </summary>
    static public void FechaJanelas()
    {
        mostra_jan_pecas=false;
        mostra_os=false;
        mostra_ajuda=false;
        mostra_relatorio=false;
        
    }
}
