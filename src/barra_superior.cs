/*
 * Turns clicks on scene objects into actions: switching which camera in vet_cameras is shown,
 * running the animations of estufa_superior and of wires, switching the socket, setting the
 * circuit selector and picking up the pens. calc_mouse_item names the object under the mouse
 * according to the enabled camera. Update uses that result for the hint and, on a release over the
 * object that was pressed, for the action. Load must run first, since it fills vet_cameras and the
 * button objects through GameObject.Find.
 */
using UnityEngine;
[System.Serializable]
public class barra_superior {
static public int mouse_item_param;
static public bool retirou_estufa=false;
static public enum_ui_itens mouse_item=enum_ui_itens.NADA;
static public int id_obj=-1;
static public GameObject [] vet_cameras=new GameObject[(int)enum_cameras.NUM_ITENS];
static public int id_clicou_obj=-1;
static public int id_borne=-1;
static public bool pressionou_liga_desliga=true;
static public GameObject botao_liga_desliga;
static public GameObject botao_seletor;
static public bool liga;
static public void Load () {
    vet_cameras[(int)enum_cameras.MAIN]=GameObject.Find("camera_main");
    vet_cameras[(int)enum_cameras.ESTUFA]=GameObject.Find("camera_estufa");
    vet_cameras[(int)enum_cameras.FRENTE_ESTUFA]=GameObject.Find("camera_frente_estufa");
    vet_cameras[(int)enum_cameras.TOMADA]=GameObject.Find("camera_tomada");
    botao_liga_desliga=GameObject.Find("botao_liga_desliga");
    botao_seletor=GameObject.Find("botao_seletor");
    luz_liga_desliga=GameObject.Find("luz_liga_desliga");
}
/// <summary>
/// Toggles the object's animation. The first state at its start is played forward and gives true,
/// and the first state at or past its end is played backward from the end and gives false. A state
/// that is mid-way is passed over, and false is returned when no state is at either end.
/// </summary>
static public bool RodaAnimacao (Transform hit) {
    int i=0;
    Transform obj;
    obj=simulacao.AchaAnimacao(hit);
    foreach (AnimationState aux in obj.animation) {
        if(aux.time<=0) {
            obj.animation.Play(aux.name);
            aux.time=0;
            aux.speed=1;
            return true;
        }else if(aux.time>=aux.length) {
            obj.animation.Play(aux.name);
            aux.time=aux.length;
            aux.speed=-1;
            return false;
        }
        i++;
        }
    return false;
    }
static public bool ponteira_vermelha;
static public bool ponteira_preta;
static public int pos_seletor_atual;
static public GameObject luz_liga_desliga;
static public enum_ui_itens calc_mouse_item () {
    // Scene hits are ignored while the mouse is over the GUI or while any of these windows is
    // open.
    if (!level_main.mouse_gui && !gui.mostra_jan_pecas && !gui.mostra_os && !gui.mostra_ajuda) {
        if (vet_cameras[(int)enum_cameras.MAIN].camera.enabled) {
            if ((level_main.mouse_hit.transform.name=="estufa_superior")) {
                level_main.cursor_obj=true;
                return enum_ui_itens.RODA_ANIMACAO;
            } else if ((level_main.mouse_hit.transform.name=="zoom_frente_estufa")) {
                level_main.cursor_zoom=true;
                return enum_ui_itens.CAMERA_FRENTE_ESTUFA;
            } else if ((retirou_estufa && (level_main.mouse_hit.transform.name=="zoom_resistencias"))) {
                level_main.cursor_zoom=true;
                return enum_ui_itens.CAMERA_ESTUFA;
            } else if ((level_main.mouse_hit.transform.name=="tomada")) {
                level_main.cursor_zoom=true;
                return enum_ui_itens.CAMERA_TOMADA;
            }
        } else if (vet_cameras[(int)enum_cameras.FRENTE_ESTUFA].camera.enabled) {
            if ((level_main.mouse_hit.transform.name=="tomada_liga")) {
                level_main.cursor_obj=true;
                return enum_ui_itens.TOMADA_LIGA;
            } else if ((level_main.mouse_hit.transform.name=="tomada_desliga")) {
                level_main.cursor_obj=true;
                return enum_ui_itens.TOMADA_DESLIGA;
            } else if (((level_main.mouse_hit.transform.name=="seletor_serie") && (pos_seletor_atual!=0))) {
                level_main.cursor_obj=true;
                return enum_ui_itens.SELETOR_SERIE;
            } else if (((level_main.mouse_hit.transform.name=="seletor_misto") && (pos_seletor_atual!=1))) {
                level_main.cursor_obj=true;
                return enum_ui_itens.SELETOR_MISTO;
            } else if (((level_main.mouse_hit.transform.name=="seletor_paralelo") && (pos_seletor_atual!=2))) {
                level_main.cursor_obj=true;
                return enum_ui_itens.SELETOR_PARALELO;
            }
        } else if ((vet_cameras[(int)enum_cameras.ESTUFA].camera.enabled || vet_cameras[(int)enum_cameras.TOMADA].camera.enabled)) {
            if ((level_main.mouse_hit.transform.name.IndexOf("fio")==0)) {
                level_main.cursor_obj=true;
                return enum_ui_itens.RETIRAR_FIO;
            } else if ((level_main.mouse_hit.transform.name.IndexOf("borne_")==0)) {
                // The 6-character prefix "borne_" is cut off, so "borne_12" gives id_borne 12.
                id_borne=int.Parse(level_main.mouse_hit.transform.name.Substring(6));
                level_main.cursor_borne=true;
                // A terminal is offered for removal instead of as a plain terminal in two cases:
                // it holds a wire whose child testa_colisao_animacao reports tocaIsolado, or it is
                // tagged isolado.
                if(level_main.mouse_hit.transform.tag=="fio") {
                    testa_colisao_animacao aux=level_main.mouse_hit.transform.GetComponentInChildren<testa_colisao_animacao>();
                    if(aux!=null) {
                        if(aux.tocaIsolado) return enum_ui_itens.BORNE_PECA_RETIRAR;
                        }
                    }
                if(level_main.mouse_hit.transform.tag=="isolado") return enum_ui_itens.BORNE_PECA_RETIRAR;
                return enum_ui_itens.BORNE_PECA;
            }
            else if((level_main.mouse_hit.transform.name.IndexOf("obj")==0)) {
                // The part is looked up when the hover starts or moves onto another part, and is
                // cached until then.
                if(peca==null || peca.id!=simulacao.AchaPai(level_main.mouse_hit.transform)) peca=simulacao.AchaPeca(simulacao.AchaPai(level_main.mouse_hit.transform));
                if(!bancada.drag_bancada && !bancada.drag_mesa) level_main.cursor_obj=true;
                return enum_ui_itens.PECA;
                }
        }
        // The pens are checked whatever camera is enabled, after the camera-specific names.
        if(level_main.mouse_hit.transform.name=="caneta_vermelha") {
                level_main.cursor_obj=true;
            return enum_ui_itens.CANETA_VERMELHA;
        }
        else if((level_main.mouse_hit.transform.name=="caneta_preta")) {
                level_main.cursor_obj=true;
            return enum_ui_itens.CANETA_PRETA;
        }
    }
    // When nothing matches, the cached part is dropped as well.
    peca=null;
    return enum_ui_itens.NADA;
}
static public peca_base peca;
/// <summary>
/// Runs once per frame after gui and the windows: the 3D item under the mouse gives the hint, and a
/// click (released on the object it was pressed on, without a drag) acts on it. A zoom shows one
/// camera and sets gui.mostra_zoom; once that flag is cleared (gui's table icon, which reads "Sair
/// do Zoom" while zoomed, or Esc) camera_main is shown again.
/// </summary>
static public void Update () {
    int id_camera=-1;
    bool clicou=true;
    mouse_item=calc_mouse_item();
    // The hint only changes while something is hovered, so NADA leaves the previous text in place.
    if(mouse_item!=enum_ui_itens.NADA) gui.hint=gui.vet_hints[(int)mouse_item];
    if(gui.mostra_zoom) {
        if(gui.mouse_item==enum_ui_itens.MESA) gui.hint=gui.vet_hints[(int)enum_ui_itens.ZOOM_MAIN];
        if(Input.GetKeyDown(KeyCode.Escape)) {
            level_main.usou_esc=true;
            gui.mostra_zoom=false;
        }
    }
    // A cleared zoom flag while camera_main is off queues a switch back to camera_main.
    if(!gui.mostra_zoom && !vet_cameras[(int)enum_cameras.MAIN].camera.enabled) id_camera=(int)enum_cameras.MAIN;
    // A pen resting on a terminal is picked up like the multimeter's probes; gui.Update drops it
    // on the terminal under the mouse when the button is released.
    if(Input.GetMouseButtonDown(0) && (mouse_item==enum_ui_itens.CANETA_VERMELHA || mouse_item==enum_ui_itens.CANETA_PRETA)) {
        if(mouse_item==enum_ui_itens.CANETA_VERMELHA) gui.ponteira_vermelha=true;
        else gui.ponteira_preta=true;
        Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
    }
    // A release acts only when no drag happened and the mouse is still on the object that was
    // pressed.
    if(Input.GetMouseButtonUp(0) && !level_main.drag_on && level_main.obj_clicou==level_main.mouse_hit.transform) {
        switch(mouse_item) {
            case enum_ui_itens.RODA_ANIMACAO:
                // The returned value records whether estufa_superior is now open, which unlocks
                // zoom_resistencias.
                retirou_estufa=RodaAnimacao(level_main.mouse_hit.transform);
                break;
            case enum_ui_itens.RETIRAR_FIO:
                RodaAnimacao(level_main.mouse_hit.transform);
                break;
            case enum_ui_itens.CAMERA_TOMADA: id_camera=(int)enum_cameras.TOMADA; break;
            case enum_ui_itens.CAMERA_ESTUFA: id_camera=(int)enum_cameras.ESTUFA; break;
            case enum_ui_itens.CAMERA_FRENTE_ESTUFA: id_camera=(int)enum_cameras.FRENTE_ESTUFA; break;
            // peca_bateria consumes the press: off disconnects the supply, on reconnects it.
            case enum_ui_itens.TOMADA_LIGA:
            case enum_ui_itens.TOMADA_DESLIGA:
                liga=(mouse_item==enum_ui_itens.TOMADA_LIGA);
                pressionou_liga_desliga=true;
                break;
            // Each rebuilds and solves its circuit and sets pos_seletor_atual.
            case enum_ui_itens.SELETOR_SERIE: simulacao.cktSerie(false); break;
            case enum_ui_itens.SELETOR_MISTO: simulacao.cktMisto(false); break;
            case enum_ui_itens.SELETOR_PARALELO: simulacao.cktParalelo(false); break;
            default: clicou=false; break;
        }
        // Unmatched items fall to the default case, so only real actions play the click.
        if(clicou) Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
    }
    if(id_camera>=0) {
        // Exactly one camera stays enabled, and any camera other than camera_main counts as
        // zoomed.
        for (int i = 0; i < vet_cameras.Length; i++) vet_cameras[i].camera.enabled=(i==id_camera);
        gui.mostra_zoom=(id_camera!=(int)enum_cameras.MAIN);
    }
}
}
