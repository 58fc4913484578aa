/*
 * Runs the parts bench, a strip of slots along the bottom of the screen that shows the parts held
 * in vet_itens. A part can be dragged from a slot onto an empty resistor position in the scene,
 * and a placed part can be dragged back onto the strip. Update classifies what is under the mouse
 * through calc_mouse_item, starts a drag on press (drag_bancada from a slot, drag_mesa from a
 * placed part) and completes it on release. Desenha draws the panel, scrollbar, slots, hint and
 * dragged icon from the same static state: item_esq, mouse_item_param, peca and pos_peca_aux. Load
 * sets the rectangles and slot count that both drawing and hit tests rely on.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class bancada {
public static Rect quad_principal_rect;
public static Rect quad_troca_rect;
public static Rect quad_itens_rect;
static public int num_slots=9;
static public int item_esq;
static public int mouse_item_param=-1;
static public UnityScript.Lang.Array vet_itens=new UnityScript.Lang.Array();
/// <summary>
/// This is read once at class setup, while the list above is still empty; Update refreshes it every
/// frame.
/// </summary>
static public int num_itens=   vet_itens.length;
static public jan_bancada_ui_itens mouse_item=jan_bancada_ui_itens.NADA;
/// <summary>
/// Searches pai's hierarchy depth first for the first child whose name starts with "obj". It stamps
/// that child with the next part id, its name, the resistor position and the connection state,
/// writing the properties late-bound on the component named nome_componente. It then clones prefab
/// at pos, parents the clone there and gives it unit scale. Update passes the same transform as pai
/// and prefab, so the stamped values are already on the source when it is cloned. Returns null when
/// no "obj" child is found.
/// </summary>
static public Transform InstanciaPeca  (Transform pai, Transform prefab,Transform pos, string nome_componente,peca_base pecaBase) {
    Transform instancia=null;
    foreach (Transform filho in pai) {
        if(filho.name.IndexOf("obj")==0) {
            filho.name="obj"+(simulacao.ID_PROX_PECA);
            RuntimeServices.SetProperty(filho.GetComponent(nome_componente),"id",simulacao.ID_PROX_PECA);
            RuntimeServices.SetProperty(filho.GetComponent(nome_componente),"nome","obj"+(simulacao.ID_PROX_PECA));
            RuntimeServices.SetProperty(filho.GetComponent(nome_componente),"pos_resistencia",RuntimeServices.GetProperty(pecaBase,"pos_resistencia"));

            // Terminal entries 0 and 1 of vet_bornes_conectados both follow the part's
            // desconectado flag.
            if(pecaBase.desconectado==false) {
                RuntimeServices.SetProperty(filho.GetComponent(nome_componente),"desconectado",false);
                RuntimeServices.SetSlice(filho.GetComponent(nome_componente),"vet_bornes_conectados",new object[]{0,true});
                RuntimeServices.SetSlice(filho.GetComponent(nome_componente),"vet_bornes_conectados",new object[]{1,true});
            } else {
                RuntimeServices.SetProperty(filho.GetComponent(nome_componente),"desconectado",true);
                RuntimeServices.SetSlice(filho.GetComponent(nome_componente),"vet_bornes_conectados",new object[]{0,false});
                RuntimeServices.SetSlice(filho.GetComponent(nome_componente),"vet_bornes_conectados",new object[]{1,false});
            }

            instancia=Object.Instantiate(prefab,pos.position,pos.transform.rotation) as Transform;
            instancia.parent=pos.transform;
            instancia.localScale=Vector3.one;
            break;//Close a busca apos uma folha
        }
        else
            instancia=InstanciaPeca(filho,prefab, pos, nome_componente, pecaBase);
        }
        return instancia;
    }
/// <summary>
/// Climbs parents until a name starting with "pos" is found, so the object itself or one of its
/// ancestors must have such a name.
/// </summary>
static public Transform AchaPos(Transform obj_pos){
        while(obj_pos.name.IndexOf("pos")!=0) obj_pos=obj_pos.parent;
        return obj_pos;
}
static public jan_bancada_ui_itens calc_mouse_item () {
        // Bench slots are tested before the scene, so a slot lying over a 3D object wins.
        if ((level_main.mouse_y>=quad_itens_rect.y) && (level_main.mouse_y<=(quad_itens_rect.y+quad_itens_rect.height))) {

            for (int i = 0; i < num_slots; i++) {
                // Slots are 60 px wide on a 66 px stride (width*1.1): with the rect's x at 87,
                // slot 2 spans 219 to 279.
                if((Input.mousePosition.x>=(quad_itens_rect.x+quad_itens_rect.width*1.1f*i)) && (Input.mousePosition.x<=(quad_itens_rect.x+quad_itens_rect.width*1.1f*i+quad_itens_rect.width))) {
                    // Maps the visible slot to a vet_itens index, which can point past the end of
                    // the list when the slot is empty.
                    mouse_item_param=item_esq+i;
                    if(drag_mesa||jan_pecas.selecionou_peca) level_main.cursor_pode=true;
                    else level_main.cursor_gui=true;
                    return jan_bancada_ui_itens.ITEM;
                }
            }
        }
        if(!gui.mouse_gui &&!level_main.mouse_gui && !gui.mostra_jan_pecas && !gui.mostra_ajuda && !gui.mostra_os && level_main.mouse_hit.transform) {
            if(level_main.mouse_hit.transform.name.IndexOf("pos_resistencia_")==0) {
                // The 16-character prefix "pos_resistencia_" is cut off, so "pos_resistencia_3"
                // yields 3.
                id_pos_resistencia=int.Parse(level_main.mouse_hit.transform.name.Substring(16));
                pos_peca_aux=level_main.mouse_hit.transform;
                // The drop cursor is allowed only while dragging from the bench over a position
                // that holds no part.
                if(drag_bancada && pos_peca_aux.childCount==0) level_main.cursor_pode=true;
                return jan_bancada_ui_itens.REGIAO_RESISTENCIA;
            }
            if(level_main.mouse_hit.transform.name.IndexOf("obj")==0) {
                pos_peca_aux=level_main.mouse_hit.transform;
                if(!drag_bancada && !drag_mesa) level_main.cursor_obj=true;
                return jan_bancada_ui_itens.PECA;
            }
        }
        // Only this fall-through path clears the slot index.
        mouse_item_param=-1;
        return jan_bancada_ui_itens.NADA;
    }
static public bool drag_bancada=false;
static public bool drag_mesa=false;
static public Transform pos_peca;
static public Transform pos_peca_aux;
static public peca_base peca;
static public Transform obj;
static public string hint="";
static public int id_pos_resistencia;

/// <summary>
/// Draws a yellow box with the hint text above the hovered slot, taking its x from the visible slot
/// index times the icon width plus 15. A box that would run off the right edge is pulled back and
/// moved 16 px down, and one that would pass the bottom is pulled up.
/// </summary>
static public void desenha_hint () {
        Vector2 size=new Vector2();
        Vector2 offset=new Vector2();
        Vector2 loc=new Vector2();
        offset=new Vector2(12,16);
        loc=new Vector2(100+(mouse_item_param-item_esq)*(jan_pecas.ico_w+15),Screen.height-jan_pecas.ico_h-85);
        if(hint!="") {
            Res.mat_ui.SetPass(0);
            GUI.skin.label.fontSize=14;
            GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.PRETO];
            GUI.skin.label.fontStyle=FontStyle.Normal;
            size=GUI.skin.label.CalcSize(new GUIContent(hint));
            if(loc.x+size.x+7>Screen.width) {loc.x=Screen.width-size.x-7; loc.y+=offset.y;}
            if(loc.y+size.y+5>Screen.height) loc.y=Screen.height-size.y-5;
            GL.Begin(GL.QUADS);
            GL.Color(Res.vet_cores[(int)cor_enum.AMARELO]);
            GL.Vertex3(loc.x-7,loc.y-5,0);
            GL.Vertex3(loc.x+size.x+7,loc.y-5,0);
            GL.Vertex3(loc.x+size.x+7,loc.y+size.y+5,0);
            GL.Vertex3(loc.x-7,loc.y+size.y+5,0);
            GL.End();
            GUI.Label(new Rect(loc.x,loc.y,size.x,size.y),hint);
        }
}
static public void Update () {
    // The drop target on release is whatever is under the mouse in this same frame.
    mouse_item=calc_mouse_item();
    num_itens=vet_itens.length;
    if(Input.GetMouseButtonDown(0)) {
        if(mouse_item==jan_bancada_ui_itens.ITEM) {
            drag_bancada=true;
            gui.mostra_jan_pecas=false;
            gui.mostra_mesa=true;
            // A click on an empty slot clears peca, which is why the release path checks peca for
            // null.
            if(num_itens>mouse_item_param) peca=(peca_base)vet_itens[mouse_item_param];
            else peca=null;
        }
        else if(mouse_item==jan_bancada_ui_itens.PECA) {
            // pos_peca becomes the "pos" ancestor of the clicked object, while obj keeps the hit
            // itself for the later Destroy of its animation root.
            pos_peca=AchaPos(pos_peca_aux);
            drag_mesa=true;
            gui.mostra_jan_pecas=false;
            gui.mostra_mesa=true;
            obj=level_main.mouse_hit.transform;
            peca=simulacao.AchaPeca(simulacao.AchaPai(obj));
        }
    }
    if(Input.GetMouseButtonUp(0)) {
        // Installing needs a bench drag, a resistor-category part and an empty position; in any
        // other case the part stays on the bench.
        if(drag_bancada && (mouse_item==jan_bancada_ui_itens.REGIAO_RESISTENCIA) && ((peca != null))) {
            if((peca.categoria==pecas_categorias.RESISTENCIA)) {
                pos_peca=pos_peca_aux;
                if(pos_peca.childCount==0) {
                    	// The id counter is advanced before use, so the part and the clone stamped
                    	// by InstanciaPeca share the incremented value.
                    	simulacao.ID_PROX_PECA=simulacao.ID_PROX_PECA+1;
                    	peca.id=simulacao.ID_PROX_PECA;
                    	peca.nome="obj"+(simulacao.ID_PROX_PECA);
                    	RuntimeServices.SetProperty(peca,"pos_resistencia",id_pos_resistencia);
                        simulacao.vet_pecas.Push(peca);
                        InstanciaPeca(peca.obj_3d.transform,peca.obj_3d.transform, pos_peca.transform, "peca_resistencia",peca);
                        level_main.relatorio=level_main.relatorio+("-Instalou uma resistencia de "+((peca_resistencia)peca).val_resistencia+" Ω na posição "+pos_peca.name+"\n");
                        // Clearing peca after the match stops any later element from matching
                        // during the rest of the loop.
                        for (int i = 0; i < vet_itens.length; i++) {
                            if((vet_itens[i]==(object)peca)) {
                                vet_itens.RemoveAt(i);
                                peca=null;
                            }
                        }
                }
            }
        }
        if(drag_mesa && mouse_item==jan_bancada_ui_itens.ITEM) {
            // A burnt part is not returned to the bench, but it is still removed from vet_pecas
            // and the scene below.
            if(!peca.verificaQueimado()) {
                vet_itens.Push(peca);
                level_main.relatorio=level_main.relatorio+("-Removeu a peça "+peca.categoria+" que estava na posição "+ pos_peca.name+"\n");
            }
            for (int i = 0; i < simulacao.vet_pecas.length; i++) {
                    if((simulacao.vet_pecas[i]==(object)peca)) simulacao.vet_pecas.RemoveAt(i);
            }
            Object.Destroy(simulacao.AchaAnimacao(obj).gameObject);
            simulacao.validaCkt(false);
        }
        // Both drag flags end on every release, so a drop anywhere else leaves the part where it
        // was.
        drag_bancada=false;
        drag_mesa=false;
    }
}
static public void Load () {
    AtualizaRect();
}
static public void AtualizaRect () {
    // On a 1024 px wide screen the panel is 674 px wide, which gives round(674/70)=10 slots.
    quad_principal_rect= new Rect(77,Screen.height-130,Screen.width-350,120);
    quad_itens_rect= new Rect(quad_principal_rect.x+10,quad_principal_rect.y+35,60,60);
    num_slots=Mathf.RoundToInt(quad_principal_rect.width/ (70));
}

static public void Desenha () {
        Res.mat_ui.SetPass(0);
        myGL.desenhaQuad(quad_principal_rect,0,Res.vet_cores[(int)cor_enum.VERMELHO4]);
        //-hud
        GUI.skin.label.fontStyle=FontStyle.Bold;
        GUI.skin.label.fontSize=16;
        GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
        GUI.Label(new Rect(quad_principal_rect.x+10,quad_principal_rect.y+5,200,50),"BANCADA DE PEÇAS:");
        // The upper end is items minus slots plus 1 with a thumb size of 1, so item_esq runs from
        // 0 to items minus slots. For example, 12 items in 10 slots allow 0 to 2. Without overflow
        // the range is 0 to 1 with a thumb of 1, which holds item_esq at 0.
        item_esq=(int)GUI.HorizontalScrollbar(new Rect(quad_principal_rect.x+5,quad_principal_rect.y+quad_principal_rect.height-20,quad_principal_rect.width-10,17),item_esq,1,0,(num_itens<=num_slots)? 1 : num_itens-num_slots+1);
        for (int i = 0; i < num_slots; i++) {
            Res.mat_ui.SetPass(0);
            myGL.desenhaQuad(quad_itens_rect.x+quad_itens_rect.width*1.1f*i,quad_itens_rect.y,quad_itens_rect.width,quad_itens_rect.height,0,Res.vet_cores[(int)cor_enum.PRETO_A70]);
            GUI.skin.label.normal.textColor=Res.vet_cores[(int)cor_enum.BRANCO];
            // Slots past the end of the list stay dark and empty, while filled slots get a grey
            // square and the part's icon.
            if((vet_itens.length-1)>=i+item_esq) {
                Res.mat_ui.SetPass(0);
                myGL.desenhaQuad(quad_itens_rect.x+quad_itens_rect.width*1.1f*i,quad_itens_rect.y,quad_itens_rect.width,quad_itens_rect.height,0,Res.vet_cores[(int)cor_enum.CINZA_62]);
                Res.vet_img[(int)((peca_base)vet_itens[i+item_esq]).ico].Draw((int)(quad_itens_rect.x+quad_itens_rect.width*1.1f*i+2),(int)quad_itens_rect.y);
                // The hint is drawn inside the slot loop, and only for the hovered item.
                if((i+item_esq)==mouse_item_param) {
                    hint=((peca_base)vet_itens[i+item_esq]).to_str();
                    desenha_hint();
                }
            }
        }
		if(level_main.drag_on) {
            if(drag_bancada||drag_mesa) {
                if(peca != null) {
                float x=Input.mousePosition.x;
                int y=level_main.mouse_y;
                Res.mat_ui.SetPass(0);
                GL.Begin(GL.QUADS);
                // The dragged icon sits on a red square unless level_main.cursor_pode is set.
                GL.Color(Res.vet_cores[(int)((!level_main.cursor_pode)? cor_enum.VERMELHO:cor_enum.DESTAQUE)]);
                GL.Vertex3(x,y,0);
                GL.Vertex3(x+jan_pecas.ico_w+10,y,0);
                GL.Vertex3(x+jan_pecas.ico_w+10,y+jan_pecas.ico_h+10,0);
                GL.Vertex3(x,y+jan_pecas.ico_h+10,0);
                GL.End();
                Res.vet_img[(int)peca.ico].Draw((int)x,y);
                }
            }
        }
}
}
