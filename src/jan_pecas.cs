using UnityEngine;

/// <summary>
/// Parts window of exercise 2: the warehouse resistors (peca_resistencia.vet_almoxarifado), models X1
/// to X3 with two power ratings each, for 127 V or 220 V. The chosen part is put on the bench
/// (bancada.vet_itens) by a click on it or by carrying it onto a bench slot.
/// </summary>
[System.Serializable]
public class jan_pecas {
static public RenderTexture render_tex_view_3d;
static public GameObject pos_peca_3d;
// Icon size of a part, the same that bancada uses for its slots and drag preview.
static public int ico_w=Res.ico_w;
static public int ico_h=Res.ico_h;
static public bool mostra_itens=true;
static public bool selecionou_peca=false;

static public Rect jan_rc;
static public Rect btn_close_jan_rc;
static public Rect menu_rc;
static public Rect itens_rc;
static public Rect btn_close_itens_rc;
static public Rect[] vet_sub_menu_rc=new Rect[3];
static public Rect tensao_down_rc;
static public Rect tensao_up_rc;
static public Rect potencia_down_rc;
static public Rect potencia_up_rc;
static public Rect peca_rc;

static public jan_pecas_ui_itens mouse_item=jan_pecas_ui_itens.NADA;
static public int mouse_item_param=-1;
static public bool mouse_peca;
// Chosen part: model (tipo 0..2), rating (index into vet_almoxarifado[tipo]) and voltage.
static public int tipo;
static public int val;
static public int tensao=127;
// The model icons follow the ones peca_resistencia gives each tipo.
static public img_enum[] vet_ico={img_enum.ICO_RES_3,img_enum.ICO_RES_2,img_enum.ICO_RES_1};
static public string[] vet_hints={string.Empty,"Categoria: Resistências","Modelo da Resistência","Fechar","Fechar Lista",
    "Aumentar Tensão","Diminuir Tensão","Aumentar Potência","Diminuir Potência"};

static public void Load () {
    tipo=0;
    val=0;
    tensao=127;
    selecionou_peca=false;
    AtualizaRect();
}
/// <summary>
/// The window sits above the bench bar (bancada.quad_principal_rect), so a press inside it never
/// reaches a bench slot.
/// </summary>
static public void AtualizaRect () {
    jan_rc=new Rect(77,95,710,400);
    btn_close_jan_rc=new Rect(jan_rc.x+jan_rc.width-29,jan_rc.y-3,32,30);
    menu_rc=new Rect(jan_rc.x+14,jan_rc.y+40,90,65);
    itens_rc=new Rect(jan_rc.x+110,jan_rc.y+40,Res.vet_img[(int)img_enum.BG_PECA_DIR_TOP].w,350);
    btn_close_itens_rc=new Rect(itens_rc.x+itens_rc.width-34,itens_rc.y+2,32,30);
    for (int i = 0; i < vet_sub_menu_rc.Length; i++)
        vet_sub_menu_rc[i]=new Rect(itens_rc.x+14+i*(ico_w+70),itens_rc.y+12,ico_w+60,ico_h+10);
    tensao_down_rc=new Rect(itens_rc.x+100,itens_rc.y+100,90,20);
    tensao_up_rc=new Rect(itens_rc.x+200,itens_rc.y+100,90,20);
    potencia_down_rc=new Rect(itens_rc.x+100,itens_rc.y+130,90,20);
    potencia_up_rc=new Rect(itens_rc.x+200,itens_rc.y+130,90,20);
    peca_rc=new Rect(itens_rc.x+14,itens_rc.y+165,250,170);
}
/// <summary>
/// A control sets cursor_gui, the rest of the window mouse_gui, as in ordem_serv.
/// </summary>
static public jan_pecas_ui_itens calc_mouse_item () {
    Vector2 pos=new Vector2(Input.mousePosition.x,level_main.mouse_y);
    jan_pecas_ui_itens item=calc_item(pos);
    if(item!=jan_pecas_ui_itens.NADA || mouse_peca) level_main.cursor_gui=true;
    else if(jan_rc.Contains(pos)) level_main.mouse_gui=true;
    return item;
}
/// <summary>
/// Close buttons are tested before the areas they overlap; the list's controls only while it is
/// shown. Over the chosen part it sets mouse_peca and returns NADA, as no item of the enum names it.
/// </summary>
static jan_pecas_ui_itens calc_item (Vector2 pos) {
    mouse_peca=false;
    mouse_item_param=-1;
    if(btn_close_jan_rc.Contains(pos)) return jan_pecas_ui_itens.BTN_CLOSE_JAN;
    if(menu_rc.Contains(pos)) return jan_pecas_ui_itens.MENU;
    if(mostra_itens) {
        if(btn_close_itens_rc.Contains(pos)) return jan_pecas_ui_itens.BTN_CLOSE_JAN_ITENS;
        for (int i = 0; i < vet_sub_menu_rc.Length; i++) {
            if(vet_sub_menu_rc[i].Contains(pos)) {
                mouse_item_param=i;
                return jan_pecas_ui_itens.SUB_MENU;
            }
        }
        if(tensao_up_rc.Contains(pos)) return jan_pecas_ui_itens.TENSAO_UP;
        if(tensao_down_rc.Contains(pos)) return jan_pecas_ui_itens.TENSAO_DOWN;
        if(potencia_up_rc.Contains(pos)) return jan_pecas_ui_itens.POTENCIA_UP;
        if(potencia_down_rc.Contains(pos)) return jan_pecas_ui_itens.POTENCIA_DOWN;
        if(peca_rc.Contains(pos)) {
            mouse_peca=true;
            return jan_pecas_ui_itens.NADA;
        }
    }
    return jan_pecas_ui_itens.NADA;
}
/// <summary>
/// Runs after bancada.Update, so bancada.mouse_item already says whether the pointer is over a
/// bench slot. A press on the chosen part picks it up; the release over a bench slot, or over the
/// part itself (a plain click), puts a new warehouse resistor on the bench, where bancada's drag
/// installs it and names it.
/// </summary>
static public void Update () {
    mouse_item=calc_mouse_item();
    if(mouse_item!=jan_pecas_ui_itens.NADA) gui.hint=vet_hints[(int)mouse_item];
    else if(mouse_peca) gui.hint="Arraste para a bancada";
    if(Input.GetMouseButtonDown(0)) {
        if(mouse_item!=jan_pecas_ui_itens.NADA) Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
        if(mouse_item==jan_pecas_ui_itens.BTN_CLOSE_JAN) {
            gui.mostra_jan_pecas=false;
            gui.mostra_mesa=true;
        }
        else if(mouse_item==jan_pecas_ui_itens.MENU) mostra_itens=true;
        else if(mouse_item==jan_pecas_ui_itens.BTN_CLOSE_JAN_ITENS) mostra_itens=false;
        else if(mouse_item==jan_pecas_ui_itens.SUB_MENU) tipo=mouse_item_param;
        else if(mouse_item==jan_pecas_ui_itens.TENSAO_UP) tensao=220;
        else if(mouse_item==jan_pecas_ui_itens.TENSAO_DOWN) tensao=127;
        else if(mouse_item==jan_pecas_ui_itens.POTENCIA_UP) val=peca_resistencia.vet_almoxarifado[tipo].Length-1;
        else if(mouse_item==jan_pecas_ui_itens.POTENCIA_DOWN) val=0;
        else if(mouse_peca) selecionou_peca=true;
    }
    if(Input.GetMouseButtonUp(0) && selecionou_peca) {
        if(mouse_peca || bancada.mouse_item==jan_bancada_ui_itens.ITEM)
            bancada.vet_itens.Push(new peca_resistencia("obj"+simulacao.ID_PROX_PECA,tipo,val,tensao,true));
        selecionou_peca=false;
    }
}
/// <summary>
/// Same text as peca_resistencia.to_str gives the part once made, e.g. "RESISTENCIA 25 W 127 V".
/// </summary>
static public string descricao () {
    return pecas_categorias.RESISTENCIA+" "+peca_resistencia.vet_almoxarifado[tipo][val]+" W "+tensao+" V";
}
static void desenha_controle (Rect rc, img_enum img, string texto, bool ativo) {
    Res.vet_img[(int)img].Draw((int)rc.x,(int)rc.y+2);
    GUI.skin.label.normal.textColor=Res.vet_cores[(int)(ativo? cor_enum.AMARELO:cor_enum.BRANCO)];
    GUI.Label(new Rect(rc.x+36,rc.y,rc.width-36,rc.height),texto);
}
static public void Desenha () {
    Res.mat_ui.SetPass(0);
    myGL.desenhaJanela(jan_rc.x,jan_rc.y,jan_rc.width,jan_rc.height);
    Res.vet_img[(int)img_enum.BTN_CLOSE].Draw((int)btn_close_jan_rc.x,(int)btn_close_jan_rc.y);
    Res.vet_img[(int)img_enum.ICO_JAN_PECA].Draw((int)(jan_rc.x+14),(int)(jan_rc.y+3));
    GUI.skin.label.fontStyle=FontStyle.Bold;
    GUI.skin.label.fontSize=16;
    GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
    GUI.Label(new Rect(jan_rc.x+55,jan_rc.y+3,300,25),"PEÇAS");
    GUI.Label(btn_close_jan_rc,"X");
    //-categorias
    GUI.skin.label.fontSize=14;
    Res.vet_img[(int)img_enum.ICO_CAT_RESISTENCIA].Draw((int)(menu_rc.x+25),(int)menu_rc.y);
    GUI.Label(new Rect(menu_rc.x,menu_rc.y+43,menu_rc.width,22),"Resistências");
    if(mostra_itens) {
        Res.mat_ui.SetPass(0);
        myGL.desenhaQuad(itens_rc,0,Res.vet_cores[(int)cor_enum.PRETO_A50]);
        Res.vet_img[(int)img_enum.BG_PECA_DIR_TOP].Draw((int)itens_rc.x,(int)itens_rc.y);
        Res.vet_img[(int)img_enum.BTN_CLOSE].Draw((int)btn_close_itens_rc.x,(int)btn_close_itens_rc.y);
        GUI.Label(btn_close_itens_rc,"Fechar lista");
        //-modelos X1 a X3
        for (int i = 0; i < vet_sub_menu_rc.Length; i++) {
            Res.mat_ui.SetPass(0);
            myGL.desenhaQuad(vet_sub_menu_rc[i],0,Res.vet_cores[(int)((i==tipo)? cor_enum.CINZA_62:cor_enum.PRETO_A70)]);
            Res.vet_img[(int)vet_ico[i]].Draw((int)vet_sub_menu_rc[i].x,(int)vet_sub_menu_rc[i].y);
            GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
            GUI.Label(new Rect(vet_sub_menu_rc[i].x+ico_w+14,vet_sub_menu_rc[i].y+20,40,22),"X"+(i+1));
        }
        //-tensao e potencia
        GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
        GUI.Label(new Rect(itens_rc.x+14,tensao_down_rc.y,80,22),"Tensão:");
        GUI.Label(new Rect(itens_rc.x+14,potencia_down_rc.y,80,22),"Potência:");
        float[] vet_pot=peca_resistencia.vet_almoxarifado[tipo];
        desenha_controle(tensao_down_rc,img_enum.SETA_DOWN,"127 V",tensao==127);
        desenha_controle(tensao_up_rc,img_enum.SETA_UP,"220 V",tensao==220);
        desenha_controle(potencia_down_rc,img_enum.SETA_DOWN,vet_pot[0]+" W",val==0);
        desenha_controle(potencia_up_rc,img_enum.SETA_UP,vet_pot[vet_pot.Length-1]+" W",val==vet_pot.Length-1);
        //-peca escolhida, vista 3D
        GUI.DrawTexture(peca_rc,render_tex_view_3d);
        GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
        GUI.Label(new Rect(peca_rc.x+peca_rc.width+14,peca_rc.y,300,22),"X"+(tipo+1)+": "+descricao());
        GUI.Label(new Rect(peca_rc.x,peca_rc.y+peca_rc.height-22,peca_rc.width,22),"Adicionar à bancada");
    }
    //-peca sendo levada para a bancada
    if(selecionou_peca && level_main.drag_on) {
        float x=Input.mousePosition.x;
        int y=level_main.mouse_y;
        Res.mat_ui.SetPass(0);
        myGL.desenhaQuad(x,y,ico_w+10,ico_h+10,3,Res.vet_cores[(int)((!level_main.cursor_pode)? cor_enum.VERMELHO:cor_enum.DESTAQUE)]);
        Res.vet_img[(int)vet_ico[tipo]].Draw((int)x,y);
    }
}
}
