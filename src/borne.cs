/*
 * Tracks which wire end touches this terminal. Entering a trigger tagged "fio" records the wire
 * part, the end's index and its node number, and leaving clears them. Both cases refresh the
 * multimeter display.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class borne : MonoBehaviour {
public int no;
private peca_base fio;
private int pontaFio;
private bool enter;
private bool fioFalso;
void  Start (){
    no=-1;
    fioFalso=true;
}
void  OnTriggerEnter ( Collider other  ){
                        if(other.tag=="fio") {
                            enter=true;
                            fio=simulacao.AchaPeca(simulacao.AchaPai(other.transform));
                            pontaFio=int.Parse(other.name.Substring(6));
                            if(fio!=null) {
                                no=RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(fio,"no"));
                                fioFalso=false;
                            } else {
                                // -2 marks contact with a wire object that has no part behind it,
                                // while -1 means no contact.
                                no=-2;
                                fioFalso=true;
                            }
                            simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
                        }
                    }
void  OnTriggerExit ( Collider other  ){
                    if(other.tag=="fio") {
                        enter=false;
                        no=-1;
                        simulacao.multimetro.imprimeLcd(simulacao.oCircuito);
                    }
                }
public void  setaPecaFio ( peca_base peca  ){
                // Writes the part into the wire's vet_pecas at the touching end, or null once that
                // end has left. Nothing is written until a real wire has been found.
                if(fioFalso==false) RuntimeServices.SetSlice(fio,"vet_pecas",new object[]{pontaFio,(enter)? peca : null});
            }
}
