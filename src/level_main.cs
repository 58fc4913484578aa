/*
 * Unity behaviour that starts the simulator scene and runs its windows every frame, sharing mouse,
 * cursor and exercise state with other classes through static fields. Awake copies the inspector
 * arrays into statics and takes the file manager from the menu when a "menu" object exists, or
 * else creates one. It then reads the exercise id and loads the subsystems. Update clears the
 * cursor flags, refreshes mouse and raycast data, runs the subsystems, and then turns the flags
 * into a cursor image, which OnGUI draws after the windows. The bench and parts windows run only
 * when the exercise id is 2.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class level_main:MonoBehaviour {
	public GameObject[] vet_3d_inspector;
	static public GameObject[] vet_3d;
	public RenderTexture render_tex_view_3d;
	public GUISkin gui_skin;

	static public string relatorio="Relatório dos passos realizados pelo aluno:\n\n";

	static public int mouse_y;
	static public Vector3 mouse_world_pos=new Vector3(0,0,0);
	static public bool mouse_over_ui;
	static public bool usou_esc;
	static public RaycastHit mouse_hit;
	static public RaycastHit mouse_hit2;	
	static public RaycastHit[] vet_hits;
	static public Ray mouse_ray;
	public Mesh[] vet_mesh_fusiveis_inspector;
	static public Mesh[] vet_mesh_fusiveis;
	
	static public float screen_w_ant;
	static public float screen_h_ant;
	
	static public float dec_x_tela;
	static public float dec_y_tela;
	
	static public bool drag_on;
	static public int teste_drag_y;
	static public int teste_drag_x;
	static public Transform obj_clicou;
	
	static public bool cursor_gui;
	static public bool cursor_obj;
	static public bool cursor_borne;
	static public bool cursor_zoom;
	static public bool cursor_pode;
	
	static public img_enum img_cursor=img_enum.NADA;
	
	static public bool mouse_gui;
	
	static public bool iniciando_simulador;
	
	private bool estaTestandoCkt=false;
	private bool estaTrocandoCkt=false;
	
	static public int id_exercicio=1;
	
	
	static public geren_arquivos geren_arq;
	
	virtual public void  Awake (){
			iniciando_simulador=true;
			screen_w_ant=Screen.width;
			screen_h_ant=Screen.height;
			
			// Screen offsets start at 10% of the screen, for example 128 for a width of 1280.
			// Update later reuses the same fields to hold the mouse-press position for drag
			// detection.
			dec_x_tela=Screen.width*0.1f;
			dec_y_tela=Screen.height*0.1f;
			
			jan_pecas.render_tex_view_3d=this.render_tex_view_3d;
			
			GameObject menu1=GameObject.Find("menu");
			
			if(menu1!=null) {
				geren_arq=menu.geren_arq;
			}
			else {
				geren_arq=new geren_arquivos();
				geren_arq.Inicializa();
			}
			
			//objs 3D
			if(!RuntimeServices.EqualityOperator(vet_3d_inspector ,null)) {
				vet_3d=new GameObject[vet_3d_inspector.Length];
				for(var i=0;i<vet_3d_inspector.Length;i++) vet_3d[i]=vet_3d_inspector[i];
				// Index 3 needs at least four inspector objects, or this line throws.
				jan_pecas.pos_peca_3d=vet_3d[3];
			}
			if(!RuntimeServices.EqualityOperator(vet_mesh_fusiveis_inspector ,null)) {
				vet_mesh_fusiveis=new Mesh[vet_mesh_fusiveis_inspector.Length];
				for(var i=0;i<vet_mesh_fusiveis_inspector.Length;i++) vet_mesh_fusiveis[i]=vet_mesh_fusiveis_inspector[i];
			}
			
			// Takes the text after the last '=' in the player URL, so "...?id=2" gives exercise 2.
			// With no '=', LastIndexOf returns -1, so the whole string is parsed.
			if(Application.isWebPlayer) id_exercicio=int.Parse(Application.srcValue.Substring(Application.srcValue.LastIndexOf("=")+1));
			else {
				if(!RuntimeServices.EqualityOperator(geren_arquivos.json_global ,null)) {
					var val=geren_arq.GetValue("id",geren_arquivos.json_global);
					id_exercicio=int.Parse(val);
				} else {
					id_exercicio=1;
				}
			}
			
			simulacao.Load();
			if(id_exercicio==2	){
				bancada.Load();
				jan_pecas.Load();
			}
			barra_superior.Load();
			gui.Load();
			ordem_serv.Load();
			jan_ajuda.Load();
			relatorio_medicao.Load();
			// The flag is true only while the Load calls above run.
			iniciando_simulador=false;
			
			if(Application.isWebPlayer) Cmsg.AddCheck(img_enum.SETA_DICA,"Bem Vindo ao simulador de Eletrotécnica!");
			else Cmsg.AddCheck(img_enum.SETA_DICA,"Bem Vindo ao simulador de Protótipo Estufa MX1!");
		}
		
	virtual public void  Update (){
			// The flags are cleared first, so each frame's cursor depends only on setters that run
			// after this reset.
			cursor_gui=false;
			cursor_obj=false;
			cursor_borne=false;
			cursor_zoom=false;
			
			mouse_gui=false;
			cursor_pode=false;
			
			img_cursor=img_enum.NADA;
			
			mouse_over_ui=usou_esc=false;
			
			// Flips to a top-left origin. With a height of 720, a mouse y of 700 becomes 20.
			mouse_y=(int)(Screen.height-Input.mousePosition.y);
			mouse_world_pos=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,Camera.main.nearClipPlane));
			mouse_ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			// obj_clicou changes only on a click frame that hits something. Otherwise it keeps the
			// last clicked object.
			if(Physics.Raycast(mouse_ray,out mouse_hit,Mathf.Infinity,Camera.main.cullingMask)&&Input.GetMouseButtonDown(0)) {
				obj_clicou=mouse_hit.transform;
			}
			
			vet_hits=Physics.RaycastAll(mouse_ray,Mathf.Infinity,Camera.main.cullingMask);
			// Takes the third hit in the array. With fewer than three hits it falls back to the
			// nearest hit from Physics.Raycast.
			if(vet_hits.Length>2) mouse_hit2=vet_hits[2];
			else mouse_hit2=mouse_hit;
			
			
			//click nao arrasta direito
			if(Input.GetMouseButtonDown(0)) {
				// The press position is stored here, and any movement while the button stays held
				// marks a drag.
				dec_x_tela=Input.mousePosition.x;
				dec_y_tela=mouse_y;
			} else if(Input.GetMouseButton(0)) {
				if(dec_x_tela!=Input.mousePosition.x || dec_y_tela!=mouse_y) {
					drag_on=true;
				}
			}
	
			// The guard flags stop a second coroutine from starting while one is still waiting out
			// its frame.
			if(simulacao.validouCkt && !estaTestandoCkt)
				StartCoroutine(TesteCkt());
			if(simulacao.trocouCkt && !estaTrocandoCkt)
				StartCoroutine(TrocaCkt());
			
			// After a resize, the windows recompute their rects and the offsets go back to 10% of
			// the new size.
			if(screen_w_ant!=Screen.width || screen_h_ant!=Screen.height) {
				screen_w_ant=Screen.width;
				screen_h_ant=Screen.height;
				
				dec_x_tela=Screen.width*0.1f;
				dec_y_tela=Screen.height*0.1f;
				
				gui.AtualizaRect();
				relatorio_medicao.AtualizaRect();
				if(id_exercicio==2){
					bancada.AtualizaRect();
					jan_pecas.AtualizaRect();
				}
			}
			gui.Update();
			
			// Only one of these windows gets input per frame.
			if(gui.mostra_relatorio) relatorio_medicao.Update();
			else if(gui.mostra_os) ordem_serv.Update();
			else if(gui.mostra_ajuda) jan_ajuda.Update();
			
			if(id_exercicio==2){
				bancada.Update();
				if(gui.mostra_jan_pecas) jan_pecas.Update();
			}
			
			if(cursor_gui) mouse_gui=true;
			else if(menu.show || menu.showExplorador) mouse_gui=true;
			
			if(!gui.mostra_jan_pecas) barra_superior.Update();
			simulacao.Update();
			
			//click nao arrasta
			if(Input.GetMouseButtonUp(0)) {
				// Drag is cleared after the subsystems run, so they still see drag_on on the
				// release frame.
				drag_on=false;
			}
			
			if(!menu.showExplorador)
			{
				if(cursor_gui || cursor_obj) img_cursor=img_enum.CURSOR_MAO;
				else if(cursor_borne) img_cursor=img_enum.CURSOR_LIGACAO;
				else if(cursor_zoom) img_cursor=img_enum.CURSOR_ZOOM;
			}
			else img_cursor=img_enum.NADA;
	}
	
	virtual public void LateUpdate ()
	{
		if(Input.GetKeyDown(KeyCode.D)) {
			geren_arq.ShowDebug();
		}
	}
	
	/// <summary>
	/// Keeps simulacao.validouCkt true for one more frame and then clears it.
	/// </summary>
	public IEnumerator TesteCkt()
	{
		estaTestandoCkt=true;
		
		yield return null;
		
		estaTestandoCkt=false;
		simulacao.validouCkt=false;
	}
	
	/// <summary>
	/// After one frame, clears the swap flag, revalidates the circuit with false and refreshes the
	/// multimeter.
	/// </summary>
	public IEnumerator TrocaCkt()
	{
		estaTrocandoCkt=true;
		
		yield return null;
		
		estaTrocandoCkt=false;
		simulacao.trocouCkt=false;
		simulacao.validaCkt(false);
		simulacao.multimetro.AtualizaTrocaCkt();
	}
	
	public IEnumerator RetiraPonteira(Transform ponteira, Transform posicao)
	{
		// Waits one fixed physics step plus 0.06 s before moving the probe to the target position.
		yield return new WaitForSeconds(Time.fixedDeltaTime+0.06f);
		
		ponteira.position=posicao.position;
	}
	
	virtual public void  OnGUI (){
			GL.PushMatrix ();
			// Sets pixel coordinates with the origin at the top left, to match mouse_y.
			GL.LoadPixelMatrix(0,Screen.width,Screen.height,0);
			GUI.skin.font = Res.ft_zurch;
			GUI.skin.box.font = Res.ft_zurch;
			GUI.skin.button.font = Res.ft_zurch;
			GUI.skin.label.font = Res.ft_zurch;
			GUI.skin.label.fontStyle = FontStyle.Bold;
			
			
			if(id_exercicio==2){
				bancada.Desenha();
				if(gui.mostra_jan_pecas) jan_pecas.Desenha();
			}
			
			if(gui.mostra_os) ordem_serv.Desenha();
			else if(gui.mostra_ajuda) jan_ajuda.Desenha();
			else if(gui.mostra_relatorio) relatorio_medicao.Desenha();
			
			gui.Desenha();
			
			// Hides the system cursor whenever a custom cursor image will be drawn, unless the
			// explorer is open.
			if(!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(typeof(menu),"showExplorador"))) Screen.showCursor=(img_cursor==img_enum.NADA);
			if(img_cursor!=img_enum.NADA)
				Res.vet_img[(int)img_cursor].Draw((int)(Input.mousePosition.x-((img_cursor!=img_enum.CURSOR_MAO)?0:12)),(int)(Screen.height-Input.mousePosition.y));
			gui.desenha_hint();
			GL.PopMatrix ();
			
	}
}
