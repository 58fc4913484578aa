/*
 * Keeps the GUI's shared resources in static fields: a colour palette, sound clips, sized images,
 * two fonts and a material built from inline shader source. Assets load through Resources.Load
 * when the class is first used. A missing or wrongly typed asset turns into null through the as
 * casts instead of throwing. Static field initializers run in the order they are written, so ico_w
 * and ico_h must stay above vet_img, which reads them. If they were declared below it, those icons
 * would get sizes of 0. Other code reads entries by index, so reordering any array shifts what
 * every later index means.
 */
using UnityEngine;

[System.Serializable]
public class Res
{
	/// <summary>
	/// Default icon size. Entries 45 to 50 of vet_img use it as is, at 47 by 50. Entries 51 to 53
	/// add 10 to each side, giving 57 by 60.
	/// </summary>
	public static int ico_w = 47;
	public static int ico_h = 50;
	
	/// <summary>
	/// A single shared value that any code can read or overwrite. It starts as NADA of
	/// regioes_interacao.
	/// </summary>
	public static regioes_interacao drop_regiao = regioes_interacao.NADA;
	
	/// <summary>
	/// Palette read by casting a cor_enum value to int, as myGL does with PRETO_A50. The array
	/// order must match the enum order, so inserting or removing a colour shifts every later
	/// colour. Each entry is red, green, blue and alpha, each from 0 to 1.
	/// </summary>
	public static Color[] vet_cores = {
		new Color(0,0,1,1), 			new Color(0,0,1, 0.7f), 			new Color(0, 0.42f, 0.72f, 0.5f),
		new Color(0, 0.42f, 0.72f, 0.8f), 	new Color(0, 0.6f, 0.8f, 0.9f), 		new Color(0, 0, 1, 0.3f),
		new Color(0.7f, 0.76f, 0.8f, 1),	new Color(1, 1, 1, 1), 				new Color(1, 1, 1, 0.7f),
		new Color(1, 1, 1, 0.5f),			new Color(0.75f, 0.75f, 0.75f, 1), 	new Color(0.62f, 0.62f, 0.62f, 1),
		new Color(0, 0, 0, 1), 			new Color(0, 0, 0, 0.7f), 			new Color(0, 0, 0, 0.5f),
		new Color(0, 0, 0, 0.2f), 			new Color(0.13f, 0.98f, 0.95f, 1), 	new Color(0.16f, 0.88f, 0.91f, 0.7f),
		new Color(0.02f, 0.41f, 0.42f, 0.6f),	new Color(0.635f, 0.0627f, 0.0313f, 1),new Color(1, 0, 0, 0.7f),
		new Color(0.81f, 0.53f, 0.53f, 1),	new Color(0.69f, 0, 0.094f, 0.6f), 	new Color(0.41f, 0.086f, 0.145f, 0.7f),
		new Color(0.635f, 0.117f, 0.184f, 0.7f), 	new Color(0.423f, 0.07f, 0.078f, 0.5f), new Color(0.61f, 0.145f, 0.13f, 1),
		new Color(0.48f, 0.07f, 0.06f, 1), 	new Color(0.45f, 0.004f, 0.004f, 0.5f), 	new Color(0.043f, 0.36f, 0, 1),
		new Color(0.09f, 0.72f, 0, 1), 		new Color(0.05f, 0.47f, 0, 1), 		new Color(1, 1, 0, 1),
		new Color(0.52f, 0.59f, 0.67f, 1), 	new Color(0.73f, 0.78f, 0.83f, 1), 	new Color(0.66f, 0.73f, 0.82f, 1),
		new Color(1, 0.7372f, 0.7372f, 1), 	new Color(1, 0.4705f, 0.4705f, 1), 	new Color(1, 0, 0, 1),
		new Color(1, 1, 0.6f, 1),			new Color(0.6f, 0.4f, 0.4f, 1)};
		
	/// <summary>
	/// Clip indices start at 1 because slot 0 is null, and a missing asset also loads as null, so
	/// callers must accept a null clip. The image list below follows the same rule: slot 0 is null so
	/// indices match the numbers in its trailing comments. In that list, entries 47 to 50 load the
	/// same image.
	/// </summary>
	public static AudioClip[] vet_som = {
		null,
		Resources.Load("snd/acerto", typeof(AudioClip)) as AudioClip,
		Resources.Load("snd/erro", typeof(AudioClip)) as AudioClip,
		Resources.Load("snd/menu", typeof(AudioClip)) as AudioClip,
		Resources.Load("snd/chave", typeof(AudioClip)) as AudioClip};
	
		
	// lista de imagens carregadas
	public static Res_img[] vet_img = new Res_img[] {
		null,
		new Res_img("img/detalhe_multimetro", 230, 300),			// 1
		new Res_img("img/base_multimetro",205,387),				// 2
		new Res_img("img/seletor_multimetro",116,116),			// 3
		new Res_img("img/logo_dalvoza", 173,48),					// 4
		new Res_img("img/btn_close",32,30),						// 5
		new Res_img("img/ico_jan_peca",34,22),					// 6
		new Res_img("img/bg_peca_dir_top",592,83),				// 7
		new Res_img("img/seta_dica",64,16),						// 8
		new Res_img("img/seta_alerta",64,16),						// 9
		new Res_img("img/seta_aviso",64,16),						// 10
		new Res_img("img/bg_linhas_3d",44,40),					// 11
		new Res_img("img/bt_mesa_on",43,30),						// 12
		new Res_img("img/bt_mesa_off", 43,30),					// 13
		new Res_img("img/bt_zoom_on", 41,28),						// 14
		new Res_img("img/btn_ajuda_on", 43,30),					// 15
		new Res_img("img/btn_ajuda_off", 43,30),					// 16
		new Res_img("img/btn_ordem_serv_on", 43,30),				// 17
		new Res_img("img/btn_ordem_serv_off", 43,30),				// 18
		new Res_img("img/btn_peca_on", 43,30),					// 19
		new Res_img("img/btn_peca_off", 43,30),					// 20
		new Res_img("img/ordem_serv_ico_jan", 28,21),				// 21
		new Res_img("img/ico_ajuda", 32,32),						// 22
		
		new Res_img("img/cursor_abre_porta", 32,32),				// 23
		new Res_img("img/cursor_ligacao", 32,32),					// 24
		new Res_img("img/cursor_mao", 32,32),						// 25
		new Res_img("img/cursor_move", 32,32),					// 26
		new Res_img("img/cursor_naopode", 32,32),					// 27
		new Res_img("img/cursor_zoom", 32,32),					// 28
		new Res_img("img/bt_finaliza_on", 47,32),					// 29
		new Res_img("img/bt_finaliza_off", 47,32),					// 30
		new Res_img("img/bt_sair_on", 47,32),						// 31
		new Res_img("img/bt_sair_off", 47,32),					// 32
		new Res_img("img/btn_multimetro_on", 47,32),				// 33
		new Res_img("img/btn_multimetro_off", 47,32),				// 34
		new Res_img("img/box_multimetro", 245,534), 				// 35
		new Res_img("img/plug_preto_multimetro", 92, 25),			// 36
		new Res_img("img/plug_vermelho_multimetro", 92, 25),		// 37
		new Res_img("img/ponteira_preta_multimetro", 148, 24),		// 38
		new Res_img("img/ponteira_vermelha_multimetro", 148, 24),		// 39
		new Res_img("img/ico_cat_chicote", 64, 64),					// 40
		new Res_img("img/ico_cat_fusivel", 64, 64),					// 41
		new Res_img("img/ico_cat_rele", 64, 64),					// 42
		new Res_img("img/ico_cat_resistencia", 40, 40),				// 43
		
		new Res_img("img/ico_chicote", 47, 50),					// 44
		new Res_img("img/ico_rele", ico_w, ico_h),				// 45
		new Res_img("img/ico_fusivel_7_5", ico_w, ico_h),			// 46
		new Res_img("img/ico_fusivel_10", ico_w, ico_h),			// 47
		new Res_img("img/ico_fusivel_10", ico_w, ico_h),			// 48
		new Res_img("img/ico_fusivel_10", ico_w, ico_h),			// 49
		new Res_img("img/ico_fusivel_10", ico_w, ico_h),			// 50
		new Res_img("img/ico_res_1", ico_w+10, ico_h+10),					// 51
		new Res_img("img/ico_res_2", ico_w+10, ico_h+10),					// 52
		new Res_img("img/ico_res_3", ico_w+10, ico_h+10),					// 53
		new Res_img("img/seta_down",32,16),						// 54
		new Res_img("img/seta_up",32,16)							// 55
		};
	
	
	// fonte do texto
	public static Font ft_zurch = Resources.Load("fonts/ZURCH", typeof(Font)) as Font;
	/// <summary>
	/// Loaded once when the class initializes. A null result here stays null for every later use,
	/// because nothing reloads it.
	/// </summary>
	public static Font ft_lcd = Resources.Load("fonts/RADIOLAND", typeof(Font)) as Font;
	
	/// <summary>
	/// Compiles a material from inline shader source. It blends by source alpha, writes no depth,
	/// culls no faces and turns fog off. It takes its colour straight from each vertex's colour,
	/// such as the one set by GL.Color. With Cull Off, the mixed winding of the quads in myGL does
	/// not hide any of them.
	/// </summary>
	public static Material mat_ui = new Material
		("Shader \"Transparent/Diffuse\" {" +
		 " SubShader { Pass {" +
		 "  Blend SrcAlpha OneMinusSrcAlpha" +
		 "  ZWrite Off Cull Off Fog { Mode Off }" +
		 "  BindChannels { Bind \"vertex\", vertex Bind \"color\", color }" +
		 " } }" +
		 "}");
}
