// vim: set sts=2 ts=8 sw=2 tw=99 et:

using UnityEngine;

[System.Serializable]
public class jan_ajuda
{
  // janela
  [System.NonSerialized]
  public static Rect jan_rc = new Rect(Screen.width/2 - 150, Screen.height/2 - 75, 300, 150);
  
  /// <summary>
  /// Relies on jan_rc already being set above. It sits 29 px in from the window's right edge and 3
  /// px above its top: x=521, y=222 on 800x600, reaching 3 px past the right edge.
  /// </summary>
  [System.NonSerialized]
  public static Rect btn_close_jan_rc = new Rect(jan_rc.x + jan_rc.width - 29, jan_rc.y - 3, 32, 30);
  
  // descricao:
  [System.NonSerialized]
  public static Vector2 descr_scroll_pos = Vector2.zero;
  
  [System.NonSerialized]
  public static string descr = string.Empty;
  
  [System.NonSerialized]
  public static int descr_h;
  
  // observacao:
  [System.NonSerialized]
  public static Vector2 obs_scroll_pos = Vector2.zero;
  
  [System.NonSerialized]
  public static string obs = string.Empty;
  
  [System.NonSerialized]
  public static int obs_h;
  
  // link
  [System.NonSerialized]
  public static Rect linkRect;
  
  [System.NonSerialized]
  public static enum_ui_itens mouse_item = enum_ui_itens.NADA;

  /// <summary>
  /// Places linkRect 14 px right of and 60 px below the window's top-left corner. Until this runs,
  /// linkRect is a zero rect and the link hit test cannot match.
  /// </summary>
  public static void Load()
  {
    // descricao
    descr = string.Empty;
    
    // observacao
    obs = string.Empty;
    
    // link:
    linkRect = new Rect(jan_rc.x + 14, jan_rc.y + 60, 250, 60);
  }
  
  public static enum_ui_itens calc_mouse_item()
  {
    Vector2 mousePos = new Vector2(Input.mousePosition.x, level_main.mouse_y);
    
    // botao fechar:
    if(mousePos.y >= btn_close_jan_rc.y && mousePos.y <= btn_close_jan_rc.y + btn_close_jan_rc.height &&
       mousePos.x >= btn_close_jan_rc.x && mousePos.x <= btn_close_jan_rc.x + btn_close_jan_rc.width)
    {
      level_main.cursor_gui = true;
      return enum_ui_itens.FECHAR;
    }
    
    // link:
    if(Application.isWebPlayer && linkRect.Contains(mousePos))
    {
      level_main.cursor_gui = true;
      return enum_ui_itens.ACESSAR_AJUDA;
    }
    
    // janela:
    if(mousePos.y >= jan_rc.y && mousePos.y < jan_rc.y + jan_rc.height &&
       mousePos.x >= jan_rc.x && mousePos.x < jan_rc.x + jan_rc.width)
    {
      level_main.mouse_gui = true;
      return enum_ui_itens.JANELA;
    }
    
    // Anything outside the button, link and window returns NADA, and no GUI flag is set.
    return enum_ui_itens.NADA;
  }
  
  public static void Update()
  {
    mouse_item = calc_mouse_item();
    
    // The enum value indexes vet_hints directly, so the hint array must follow the enum order.
    // With NADA the previous hint is left untouched.
    if(mouse_item != enum_ui_itens.NADA)
      gui.hint = gui.vet_hints[ (int)mouse_item ];
    
    // executa
    if(Input.GetMouseButtonDown(0))
    {
      // Only the item under the cursor at the moment of the press is acted on.
      if(mouse_item == enum_ui_itens.FECHAR)
      {
        Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
        // Closing hides this window and shows the mesa view instead.
        gui.mostra_ajuda = false;
        gui.mostra_mesa = true;
      }
      else if(mouse_item == enum_ui_itens.ACESSAR_AJUDA && Application.isWebPlayer)
      {
        Camera.main.audio.PlayOneShot(Res.vet_som[(int)som_enum.SOM_CLICK]);
        // Opens the tutorial page numbered by level_main.id_exercicio in a browser popup, and
        // alerts when the popup is blocked.
        Application.ExternalEval("var jan=window.open('../ue1/tutorial" + 
                                 level_main.id_exercicio + 
                                 ".html','help','toolbar=no,location=no,directories=no,menubar=yes,scrollbars=yes,status=yes,resizable=yes,top=0,left=0,height=750,width=1024');" +
                                 "if(jan==null) alert('Erro: popup de ajuda bloqueado');" + 
                                 @"else jan.focus();");
      }
    }
  }
  
  public static void Desenha()
  {
    // The material pass must be set before the GL quads and lines below, or they draw with
    // whatever pass was last active.
    Res.mat_ui.SetPass(0);
    // fundo preto transparente:
    myGL.desenhaQuad(0, 0, Screen.width, Screen.height, 3, Res.vet_cores[(int)cor_enum.PRETO_A0]);
    
    // botao fechar:
    Res.vet_img[(int)img_enum.BTN_CLOSE].Draw( (int)btn_close_jan_rc.x, (int)btn_close_jan_rc.y );
    
    // The window is drawn after the close button, so it paints over the part of the button that
    // overlaps it.
    myGL.desenhaJanela(jan_rc.x, jan_rc.y, jan_rc.width, jan_rc.height);
    
    // linha:
    GL.Begin(GL.LINES);
    GL.Color(Res.vet_cores[(int)cor_enum.CINZA_62]);
    GL.Vertex3(jan_rc.x + 14,  jan_rc.y + 42, 0);
    GL.Vertex3(jan_rc.x + 230,  jan_rc.y + 42, 0);
    //------
    GL.Vertex3(jan_rc.x + 14,  jan_rc.y + 45, 0);
    GL.Vertex3(jan_rc.x + 230,  jan_rc.y + 45, 0);
    GL.End();
    
    // icone ajuda 30 x 30 px:
    Res.vet_img[(int)img_enum.ICO_AJUDA].Draw( (int)(jan_rc.x + 14), (int)(jan_rc.y + 10) );
    
    // These GUI.skin changes are shared state and stay in effect for later labels.
    GUI.skin.label.fontSize = 20;
    GUI.skin.label.normal.textColor = Res.vet_cores[(int)cor_enum.BRANCO];
    GUI.Label( new Rect(jan_rc.x + 50, jan_rc.y + 11, 650, 30), new GUIContent("AJUDA") );
    
    GUI.skin.label.fontSize = 16;
    
    // link:
    if(Application.isWebPlayer)
      GUI.Label(linkRect, "Clique aqui para acessar o manual.");
    else
      GUI.Label(linkRect, "Procure o manual em PDF na pasta de instalação.");
    
    GUI.skin.label.fontStyle = FontStyle.Normal;
  }
}
