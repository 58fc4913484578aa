/*
 * Keeps one shared log of icon-tagged messages, capped at 70, and draws it as a scrolling panel
 * near the screen's lower right. Add and AddCheck append entries and mark the cached total height
 * stale by setting msgs_h to -1. desenha rebuilds the per-message heights whenever that flag is
 * set, before laying out the rows, and seta_msgs_w clears the cache the same way when the width
 * changes.
 */
using UnityEngine;
[System.Serializable]
public class Cmsg {
static public Vector2 scrollPos=Vector2.zero;
static public UnityScript.Lang.Array vet_msgs=new UnityScript.Lang.Array ();
static public int msgs_w=-1;
static public int msgs_h=-1;
public img_enum ico;
public string msg;
public int h;
public Cmsg(img_enum ico, string msg){
    this.ico=ico ;
    this.msg=msg ;
    }
static public void Add (img_enum ico ,string msg ) {
                vet_msgs.Push(new Cmsg(ico,msg));
                // Dropping the oldest entry keeps the log at 70 at most; the very large scroll y
                // moves the view toward the bottom so the newest message shows.
                if(vet_msgs.length>70) vet_msgs.Shift();
                scrollPos=new Vector2(0,99999);
                msgs_h=-1;
            }
static public void AddCheck (img_enum ico ,string msg ) {
                // Only a repeat of the most recent text is skipped; an older duplicate is still
                // added.
                if((vet_msgs.length==0) || (msg != ((Cmsg)vet_msgs[vet_msgs.length-1]).msg)) {
                    Add(ico,msg);
                    msgs_h=-1;
                }
            }
static public void desenha () {
                int i=0;int y=4;
                GUI.skin.label.fontStyle=FontStyle.Normal;
                GUI.skin.label.fontSize=14;
                if(msgs_h<0 && vet_msgs.length>0) {
                    // Each row takes 26 px for the icon plus its wrapped text height at width
                    // msgs_w-22, so three messages of 17 px each give 78+51=129.
                    msgs_h=26*vet_msgs.length;
                    for (i = 0; i < vet_msgs.length; i++) {
                        ((Cmsg)vet_msgs[i]).h= (int)GUI.skin.label.CalcHeight(new GUIContent(((Cmsg)vet_msgs[i]).msg),msgs_w-22);
                        msgs_h=msgs_h+((Cmsg)vet_msgs[i]).h;
                    }
                }
                myGL.desenhaQuad(Screen.width-msgs_w-8,Screen.height-134,msgs_w+3,115,0,Res.vet_cores[(int)cor_enum.PRETO_A50]);
                scrollPos=GUI.BeginScrollView(new Rect(Screen.width-msgs_w-5,Screen.height-134,msgs_w,115), scrollPos, new Rect(0, 0,msgs_w-19,msgs_h));
                for (i = 0; i < vet_msgs.length; i++) {
                    Res.vet_img[(int)((Cmsg)vet_msgs[i]).ico].Draw(3,y+2);
                    // Messages with the SETA_DICA icon are drawn blue and all others red.
                    GUI.skin.label.normal.textColor=Res.vet_cores[(vet_msgs[i] as Cmsg).ico!=img_enum.SETA_DICA ? (int)cor_enum.VERMELHO_2:(int)cor_enum.AZUL_2];
                    GUI.Label(new Rect(3,y+18,msgs_w-22,((Cmsg)vet_msgs[i]).h),((Cmsg)vet_msgs[i]).msg);
                    y=y+26+((Cmsg)vet_msgs[i]).h;
                }
                GUI.EndScrollView();
            }
static public void seta_msgs_w (int msgs_w ) {
            if(msgs_w>250) msgs_w=250;
                if(!(Cmsg.msgs_w==msgs_w)) {
                    Cmsg.msgs_w=msgs_w;
                    msgs_h=-1;
                }
             }
}
