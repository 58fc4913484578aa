using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two scenes in build order, built in code in place of the engine's scene files. They hold
/// only what the project's code looks up by name or tag, reads from the inspector, or meets in a
/// ray or a trigger. No art: blank placeholders. Screen boxes (GUI coordinates, per camera view)
/// and positions are made up; colliders touch only where a terminal and a wire end meet.
/// </summary>
public static class Cenas
{
    public const string CAM_MAIN="camera_main";
    public const string CAM_TOMADA="camera_tomada";
    public const string CAM_ESTUFA="camera_estufa";
    public const string CAM_FRENTE="camera_frente_estufa";

    // Terminals and wire ends have radius 0.3 and a wire end sits 0.45 above the terminal it joins,
    // so they touch; a probe (radius 0.1) dropped on a terminal touches the terminal only.
    const float RAIO=0.3f;
    const float RAIO_PONTEIRA=0.1f;
    static readonly Vector3 ACIMA=new Vector3(0,0.45f,0);

    // Wires per level, as simulacao.cktSerie, cktMisto and cktParalelo number them: the first id
    // and, per wire, the piece and terminal at its end 0 and end 1 (B battery, R1..R3, C1 and C2
    // the connectors obj5 and obj6).
    static readonly string[] NIVEIS={"serie","misto","paralelo"};
    static readonly int[] PRIMEIRO_FIO={5,7,7};
    static readonly string[][] FIOS={
        new string[]{"R1.1 B.0","R2.1 R1.0","R3.1 R2.0","B.1 R3.0"},
        new string[]{"C2.0 B.0","R2.1 C2.2","R1.1 C2.1","C1.2 R2.0","C1.3 R1.0","R3.1 C1.1","B.1 R3.0"},
        new string[]{"C2.2 B.0","R2.1 C2.1","R3.1 C2.3","R1.1 C2.0","C1.3 R3.0","C1.1 R2.0","C1.2 R1.0","B.1 C1.0"}};

    static readonly Rect TELA=new Rect(0,0,1024,768);

    public static void Registra()
    {
        Player.AddScene("level_load",LevelLoad);
        Player.AddScene("level_main",LevelMain);
    }

    /// <summary>
    /// Scene 0: the main menu.
    /// </summary>
    public static void LevelLoad()
    {
        menu m=new GameObject("menu").AddComponent<menu>();
        m.menuSkin=new GUISkin();
        m.menuSkin.customStyles=new GUIStyle[]{Estilo("buttonMainMenu"),Estilo("buttonForm"),Estilo("buttonVermSemBorda"),
            Estilo("labelWinTitulo"),Estilo("labelConfirma"),Estilo("textFieldForm")};
        m.logo=new Texture2D(256,64){name="logo"};
        m.vetImgGUI=new Texture2D[]{Textura("gui_fundo"),Textura("gui_botao"),Textura("cursor_mao")};
    }

    /// <summary>
    /// Scene 1: the bench. camera_main sees the greenhouse, camera_frente_estufa its front panel,
    /// camera_estufa the resistors (slot k at x=10(k-1), seen 200 px apart) and camera_tomada the
    /// socket.
    /// </summary>
    public static void LevelMain()
    {
        clips.Clear();
        // Prefabs are inactive scene objects: resistor models X1..X3 (seen as if in slot 1) and the smoke.
        GameObject prefabs=Obj("prefabs",null,Vector3.zero);
        prefabs.SetActive(false);
        GameObject fumaca=Obj("fumaca",prefabs,Vector3.zero);
        fumaca.AddComponent<fumacaScript>().duracao=2f;
        GameObject[] modelos=new GameObject[3];
        for (int k=0;k<3;k++) modelos[k]=Resistencia("X"+(k+1),prefabs,Vector3.zero,"obj",0,k,fumaca);

        GameObject cam=Cam(CAM_MAIN,true);
        level_main lm=cam.AddComponent<level_main>();
        lm.vet_3d_inspector=new GameObject[]{modelos[0],modelos[1],modelos[2],Obj("pos_peca_3d",null,new Vector3(0,-50,0)),fumaca};
        lm.vet_mesh_fusiveis_inspector=new Mesh[6];
        for (int i=0;i<6;i++) lm.vet_mesh_fusiveis_inspector[i]=new Mesh(){name="fusivel_"+i};
        lm.render_tex_view_3d=new RenderTexture(){name="view_3d"};
        cam.AddComponent<ava_dados>();
        Cam(CAM_TOMADA,false);
        Cam(CAM_ESTUFA,false);
        Cam(CAM_FRENTE,false);

        // A backdrop in every view, so that a ray always hits something.
        GameObject cenario=Clicavel("cenario",null,new Vector3(500,500,500),CAM_MAIN,TELA,1000);
        foreach (string c in new string[]{CAM_TOMADA,CAM_ESTUFA,CAM_FRENTE}) cenario.GetComponent<Collider>().SetScreenBox(c,TELA,1000);

        // The greenhouse seen from camera_main; the lid opens with its animation.
        Clicavel("estufa_superior",null,new Vector3(1000,0,0),CAM_MAIN,new Rect(250,150,300,100),10).AddComponent<Animation>().AddState("abre",0.2f);
        Clicavel("zoom_resistencias",null,new Vector3(1010,0,0),CAM_MAIN,new Rect(250,260,300,100),12);
        Clicavel("zoom_frente_estufa",null,new Vector3(1020,0,0),CAM_MAIN,new Rect(250,380,300,100),10);
        Clicavel("tomada",null,new Vector3(1030,0,0),CAM_MAIN,new Rect(600,400,100,80),10);

        // The front panel: power switch and level selector.
        string[] painel={"tomada_liga","tomada_desliga","seletor_serie","seletor_misto","seletor_paralelo"};
        for (int i=0;i<painel.Length;i++)
            Clicavel(painel[i],null,new Vector3(1040+10*i,0,0),CAM_FRENTE,new Rect(i<2? 150:450,250+100*(i<2? i:i-2),120,60),10);
        Obj("botao_liga_desliga",null,new Vector3(1100,0,0));
        Obj("botao_seletor",null,new Vector3(1110,0,0));
        Obj("luz_liga_desliga",null,new Vector3(1120,0,0)).AddComponent<Light>();

        // The multimeter's pens (clicked) and probes (dropped on terminals), parked far away.
        string[] canetas={"caneta_preta","caneta_vermelha"};
        for (int i=0;i<2;i++)
            Clicavel(canetas[i],null,new Vector3(1200+10*i,0,0),CAM_ESTUFA,new Rect(120+180*i,450,120,40),5)
                .GetComponent<Collider>().SetScreenBox(CAM_TOMADA,new Rect(120+180*i,450,120,40),5);
        Ponteira("ponteira_preta",0);
        Ponteira("ponteira_vermelha",1);

        // Resistor slots, each holding the resistor of exercise 1 (obj2..obj4, destroyed in exercise 2).
        for (int k=0;k<3;k++) {
            float x=10*k;
            GameObject pos=Clicavel("pos_resistencia_"+(k+1),null,new Vector3(x,0,0),CAM_ESTUFA,new Rect(120+x*20,200,180,140),20);
            Resistencia("resistencia_"+(k+1),pos,new Vector3(x,0,0),"obj"+(k+2),k+2,k,fumaca);
        }

        // The socket: the wall outlet (parent battery, its terminals seen in camera_tomada) and the
        // plug (child battery, terminals one level down), both piece obj1, joined by the wire ends.
        GameObject animTomada=Obj("GameObject_animacao_tomada",null,new Vector3(40,0,0));
        animTomada.AddComponent<Animation>().AddState("plugue",0.2f);
        GameObject parede=Obj("obj1",Obj("tomada_parede",null,new Vector3(40,0,0)),new Vector3(40,0,0));
        GameObject plugue=Obj("obj1",animTomada,new Vector3(40,0.9f,0));
        peca_bateria pai=Bateria(parede,parede,true);
        peca_bateria filho=Bateria(plugue,Obj("pinos",plugue,new Vector3(40,0.9f,0)),false);
        pai.outra_bateria=plugue;
        filho.outra_bateria=parede;
        pai.bornes_obj[0].GetComponent<Collider>().SetScreenBox(CAM_TOMADA,new Rect(300,300,40,40),5);
        pai.bornes_obj[1].GetComponent<Collider>().SetScreenBox(CAM_TOMADA,new Rect(460,300,40,40),5);

        // The wires of each level; those at the socket belong to the plug's cable.
        for (int n=0;n<3;n++) {
            GameObject grupo=Obj("fios_"+NIVEIS[n],null,Vector3.zero);
            grupo.AddComponent<Animation>().AddState("retira",0.2f);
            for (int i=0;i<FIOS[n].Length;i++) {
                string[] pontas=FIOS[n][i].Split(' ');
                GameObject fio=Obj("obj"+(PRIMEIRO_FIO[n]+i),FIOS[n][i].Contains("B.")? animTomada:grupo,Vector3.zero);
                fio.tag=NIVEIS[n];
                for (int j=0;j<2;j++) {
                    GameObject ponta=Obj("borne_"+j,fio,Ponto(pontas[j]));
                    ponta.tag="fio";
                    Colisor(ponta,true,RAIO);
                    if (pontas[j][0]=='R') Levanta(ponta,fio.name.Substring(3),j,pontas[j]);
                    else if (pontas[j][0]=='B') ponta.GetComponent<Collider>().SetScreenBox(CAM_TOMADA,new Rect(pontas[j]=="B.0"? 300:460,275,40,20),4);
                }
            }
        }
    }

    /// <summary>
    /// Screen boxes (camera_estufa) of a resistor from where its root stands: body and terminals.
    /// The start program calls it again for a clone installed in a slot.
    /// </summary>
    public static void CaixasResistencia(GameObject raiz)
    {
        float x=120+raiz.transform.position.x*20;
        foreach (Transform obj in raiz.transform) {
            obj.GetComponent<Collider>().SetScreenBox(CAM_ESTUFA,new Rect(x+50,240,80,60),10);
            foreach (Transform b in obj)
                if (b.name.StartsWith("borne_")) b.GetComponent<Collider>().SetScreenBox(CAM_ESTUFA,new Rect(b.name=="borne_0"? x+10:x+140,250,30,40),5);
        }
    }

    // A resistor: root (tag resistencia, an Animation that bancada removes it by), the piece (body,
    // named objN, with peca_resistencia) with terminals borne_0/borne_1, the box whose colour shows
    // the current and the smoke spawn point.
    static GameObject Resistencia(string nome,GameObject pai,Vector3 pos,string nome_peca,int id,int tipo,GameObject fumaca)
    {
        GameObject raiz=Obj(nome,pai,pos);
        raiz.tag="resistencia";
        raiz.AddComponent<Animation>().AddState("retira",0.2f);
        GameObject obj=Obj(nome_peca,raiz,pos);
        Colisor(obj,false,RAIO);
        peca_resistencia r=obj.AddComponent<peca_resistencia>();
        Peca(r,pecas_categorias.RESISTENCIA,id,nome_peca,Borne(obj,0,pos+new Vector3(-1,0,0)),Borne(obj,1,pos+new Vector3(1,0,0)));
        r.tipo=tipo;
        r.resistencia_box=Obj("resistencia_box",obj,pos).transform;
        r.resistencia_box.gameObject.AddComponent<Renderer>();
        r.pos_inst_fumaca=Obj("pos_inst_fumaca",obj,pos+new Vector3(0,1,0)).transform;
        r.fumaca=fumaca;
        CaixasResistencia(raiz);
        return raiz;
    }

    // A wire end on a resistor terminal can be lifted off it (and put back) by a click on its wire,
    // "fio_N_j", to put the multimeter in series: its Animation's clip moves it up 3 units.
    static void Levanta(GameObject ponta,string id,int j,string borne)
    {
        float x=120+10*(borne[1]-'1')*20+(borne[3]=='0'? 10:140);
        ponta.GetComponent<Collider>().SetScreenBox(CAM_ESTUFA,new Rect(x,225,30,20),4);
        Animation anim=ponta.AddComponent<Animation>();
        anim.AddState("retira",0.2f);
        clips.Add(new Clip(){anim=anim,inicio=ponta.transform.localPosition,desloc=new Vector3(0,3,0)});
        Clicavel("fio_"+id+"_"+j,ponta,ponta.transform.position,CAM_ESTUFA,new Rect(x-5,205,40,18),4).GetComponent<Collider>().radius=0.01f;
    }

    // The clips of the scene: the host moves what an animation animates (the engine's part).
    class Clip { public Animation anim; public Vector3 inicio; public Vector3 desloc; }
    static List<Clip> clips=new List<Clip>();

    /// <summary>
    /// Poses what the clips animate at their state's time; the start program calls it every frame.
    /// </summary>
    public static void Anima()
    {
        foreach (Clip c in clips)
            if (c.anim!=null)
                foreach (AnimationState a in c.anim) {
                    float t=a.length>0? a.time/a.length:0;
                    c.anim.transform.localPosition=c.inicio+new Vector3(c.desloc.x*t,c.desloc.y*t,c.desloc.z*t);
                }
    }

    static peca_bateria Bateria(GameObject dono,GameObject pai_bornes,bool eh_pai)
    {
        Vector3 pos=pai_bornes.transform.position;
        peca_bateria b=dono.AddComponent<peca_bateria>();
        Peca(b,pecas_categorias.BATERIA,1,"obj1",Borne(pai_bornes,0,pos+new Vector3(-1,0,0)),Borne(pai_bornes,1,pos+new Vector3(1,0,0)));
        b.eh_pai=eh_pai;
        b.vet_nos_ant=new int[]{-1,-1};
        return b;
    }

    // Inspector fields of a piece script: id, name, terminals, all unconnected.
    static void Peca(peca_base p,pecas_categorias categoria,int id,string nome,Transform b0,Transform b1)
    {
        p.categoria=categoria;
        p.id=id;
        p.nome=nome;
        p.desconectado=true;
        p.vet_nos=new int[]{-1,-1};
        p.vet_bornes_conectados=new bool[2];
        p.bornes_obj=new Transform[]{b0,b1};
    }

    static Transform Borne(GameObject pai,int n,Vector3 pos)
    {
        GameObject b=Obj("borne_"+n,pai,pos);
        b.AddComponent<borne>();
        Colisor(b,true,RAIO);
        return b.transform;
    }

    static void Ponteira(string nome,int id)
    {
        GameObject p=Obj(nome,null,new Vector3(2000,0,0));
        p.tag="ponteira";
        p.AddComponent<testa_ponteira_multimetro>().id_ponteira=id;
        Colisor(p,true,RAIO_PONTEIRA);
    }

    // Where a wire end lies: just above the terminal it joins ("R2.1": terminal 1 of R2), or at
    // its connector, which is not in the scene.
    static Vector3 Ponto(string ponta)
    {
        int borne=ponta[ponta.Length-1]-'0';
        switch (ponta.Substring(0,ponta.Length-2)) {
            case "B": return new Vector3(borne==0? 39:41,0,0)+ACIMA;
            case "C1": return new Vector3(60,0,0);
            case "C2": return new Vector3(70,0,0);
            default: return new Vector3(10*(ponta[1]-'1')+(borne==0? -1:1),0,0)+ACIMA;
        }
    }

    static GameObject Cam(string nome,bool ligada)
    {
        GameObject go=Obj(nome,null,new Vector3(0,0,-100));
        go.tag="MainCamera";
        go.AddComponent<Camera>().enabled=ligada;
        go.AddComponent<AudioSource>();
        return go;
    }

    static GameObject Clicavel(string nome,GameObject pai,Vector3 pos,string camera,Rect caixa,float dist)
    {
        GameObject go=Obj(nome,pai,pos);
        Colisor(go,false,RAIO).SetScreenBox(camera,caixa,dist);
        return go;
    }

    static Collider Colisor(GameObject go,bool gatilho,float raio)
    {
        Collider c=go.AddComponent<Collider>();
        c.isTrigger=gatilho;
        c.radius=raio;
        return c;
    }

    static GameObject Obj(string nome,GameObject pai,Vector3 pos)
    {
        GameObject go=new GameObject(nome);
        if (pai!=null) go.transform.parent=pai.transform;
        go.transform.position=pos;
        return go;
    }

    static GUIStyle Estilo(string nome) { return new GUIStyle(){name=nome}; }

    static Texture2D Textura(string nome) { return new Texture2D(32,32){name=nome}; }
}
