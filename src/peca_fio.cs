using System;

/// <summary>
/// A wire joins two parts. vet_pecas[i] and vet_bornes[i] give the part and the terminal index at
/// wire end i.
/// </summary>
[Serializable]
public class peca_fio : peca_base
{
    //---------------------------------------------------------
    //Declaração de variáveis locais.
    public peca_base[] vet_pecas;

    //Conectores
    //Protótipo: 'vet_bornes' é um vetor de inteiros.
    //Esta variável indica se o fio está conectado a um conetor. 
    //Obs: bornes_conectores é declarado apenas para indicar tal conexão pois pode existir mais de um 
    //conetor na simulação e essas informações são necessárias, entretanto o outro objeto (vet_pecas) 
    //ja identifica se o fio está conectado ao conector. A diferença é que vet_pecas identifica 
    //qualquer tipo de ligação (outro objeto).
    public int[] vet_bornes;

    //True se algum borne estiver desconectado, false caso contrario.
    public bool[] vet_bornes_desconectados;

    //Identif tipo de cada terminal: vetor de 2 posições
    //0: comum; 1: entrada de outro fio
    public int tipo;

    //no (node). Esta dentro de vet_nos no peça. Ele é o valor de um unico borne.
    public int no;

    /// <summary>
    /// These fields hold the state from before the short, so setaCurto(false) can restore it.
    /// </summary>
    private peca_base peca_old;
    private bool setouCurto;
    private int borneCurto;
    private int borne_old;
    private int no_old;
    private int no_peca_old;
    private int pos_vet_old;
    private bool curto;

    private bool inicializado = false;

    //----------------------------------------------------
    //Construtor para o objeto fio.
    public peca_fio (string nome):
        base(pecas_categorias.FIO, nome, 2)
    {
        // inicializado is an instance field initialised to false, so this branch always sets it to true.
        if (inicializado){
        }else { inicializado = true; } 

        vet_pecas = new peca_base[2];
        vet_bornes = new int[2];
        vet_bornes_desconectados = new bool[2];
        for (int i = 0; i < vet_bornes_desconectados.Length; i++)
            vet_bornes_desconectados[i] = false;

        tipo = 0;
        no = -1;
        setouCurto = false;
        borneCurto = 0;
    }                          //Fim do construtor

    //Construtor para o objeto fio.
    public peca_fio (peca_fio peca):
        base(peca)
    {
        if (inicializado){
        }else { inicializado = true; } 

        // The copy keeps references to the same connected parts; it does not copy those parts.
        vet_pecas = new peca_base[peca.vet_pecas.Length];
        vet_bornes = new int[peca.vet_bornes.Length];
        vet_bornes_desconectados = new bool[peca.vet_bornes_desconectados.Length];

        //Usando o laço abaixo podemo fazer as mesmas arribuições pois:
        //vet_pecas.length == vet_bornes.length
        for (int i = 0; i < peca.vet_pecas.Length; i++)
        {
            vet_pecas[i] = peca.vet_pecas[i];
            vet_bornes[i] = peca.vet_bornes[i];
        }

        for (int i = 0; i < peca.vet_bornes_desconectados.Length; i++)
            vet_bornes_desconectados[i] = peca.vet_bornes_desconectados[i];                    

        tipo = peca.tipo;
        no = peca.no;
        // The copy does not carry curto, so a copied wire never counts as currently shorted, but
        // it carries the saved state that setaCurto(false) puts back.
        setouCurto = peca.setouCurto;
        borneCurto = peca.borneCurto;
        peca_old = peca.peca_old;
        borne_old = peca.borne_old;
        no_old = peca.no_old;
        no_peca_old = peca.no_peca_old;
    }                          //Fim do construtor

    //--------------------------------------------------------
    //Método para setar curto no fio.
    public override void setaCurto(bool setou, int borne)
    {
        //Checa se é para setar curto.
        if (setou)
        {
            //Checa se ja não está em curto.
            if (!curto)
            {
                //Seta que está no estado se curto.
                curto = true;
                //Seta que o fio teve curto.
                setouCurto = true;

                //Captura o borne em curto.
                borneCurto = borne;

                //-----------------------------
                //Captura a peça conectada ao borne em curto.
                peca_base peca_aux = vet_pecas[borneCurto];
                //Obtem o helf do borne em curto.
                int borneAux = vet_bornes[borneCurto];

                //Captura o fio em questão.
                peca_fio fio_aux = this;

                //Captura valor futuro.
                bool fio_mudou = false;

                //Busca o terminal em series para que o neutro passe para a a peça que está mais 
                //na ponta da serie do fio em curto.
                for (int i = 0; i < simulacao.vet_fios.length; i++)
                {
                    //Verifica se é o mesmo fio e reinicia a busca.
                    if (fio_mudou)
                    {
                        // When the search hops to another wire, i is set to 0 and then incremented
                        // by the loop, so index 0 is skipped on the rescan. The walk stops at a
                        // battery or when one full pass makes no hop.
                        i = 0;
                        fio_mudou = false;
                    }

                    //Verifica se o fio esta ligado a bateria, o caso no qual a peça final em  
                    //serie é a mesma bateria. Essa situação é natural por isso esta sendo
                    //prevista  
                    if (peca_aux.categoria == pecas_categorias.BATERIA)
                        break;


                    //Captura fio.
                    peca_fio fio = simulacao.vet_fios[i] as peca_fio;
                    //Verifica se é o mesmo fio.
                    if (fio == fio_aux)
                        continue;

                    //Busca
                    //Seta peca e no de 'fio_aux'.
                    if (fio.vet_pecas[0] == peca_aux)
                    {
                        //Verifica se a peca é um conector ou um fio naõ outro tipo.
                        if (peca_aux.categoria == pecas_categorias.CONECTOR ||
                             (borneAux == 0 && fio.vet_bornes[0] == 1) ||
                             (borneAux == 1 && fio.vet_bornes[0] == 0) ||
                             (borneAux == 2 && fio.vet_bornes[0] == 3) ||
                             (borneAux == 3 && fio.vet_bornes[0] == 2))
                        {
                            // The search follows the far end of the matching wire. Terminals pair
                            // as 0 with 1 and 2 with 3 unless the part is a connector.
                            peca_aux = fio.vet_pecas[1];
                            borneAux = fio.vet_bornes[1];
                            fio_aux = fio;
                            fio_mudou = true;
                        }
                    }
                    else if (fio.vet_pecas[1] == peca_aux)
                    {
                        //Verifica se a peca é um conector ou um fio naõ outro tipo.
                        if (peca_aux.categoria == pecas_categorias.CONECTOR ||
                             (borneAux == 0 && fio.vet_bornes[1] == 1) ||
                             (borneAux == 1 && fio.vet_bornes[1] == 0) ||
                             (borneAux == 2 && fio.vet_bornes[1] == 3) ||
                             (borneAux == 3 && fio.vet_bornes[1] == 2))
                        {
                            peca_aux = fio.vet_pecas[0];
                            borneAux = fio.vet_bornes[0];
                            fio_aux = fio;
                            fio_mudou = true;
                        }
                    }                   
                }

                //salva as informações antigas da peça e do no antigo nela.
                peca_old = vet_pecas[borne];
                // Restore later depends on peca_old, borne_old and the old part's node there, so
                // they must be saved before that node is overwritten and the ends are rewired.
                borne_old = vet_bornes[borneCurto];
                no_peca_old = peca_old.vet_nos[borne_old];

                //Parte teste
                peca_old.vet_nos[borne_old] = vet_pecas[1].vet_nos[vet_bornes[borneCurto]];                
                //Parte teste

                no_old = no;

                //Coloca a peça e o borne na posição do borne em curto.
                vet_pecas[borneCurto] = peca_aux; 
                // The shorted end now points to terminal 0 of the part found at the end of the
                // series.
                vet_bornes[borneCurto] = 0;              
            }
        }
        else if (setouCurto)   // Caso contrario, seta para os valores antigos. 
        {
            //Seta que não está mais em curto.
            curto = false;
            // This runs only if a short was set at some point. It puts the saved part, terminal
            // and node back.
            vet_pecas[borneCurto] = peca_old;
            vet_bornes[borneCurto] = borne_old;
            no = no_old;

            vet_pecas[borneCurto].vet_nos[vet_bornes[borneCurto]] = no_peca_old;            
        }

        //Seta valores para valores corretos na simulação.
        simulacao.VerificaConectores();
        //Checa o circuito.
        simulacao.validaCkt(true);
    }

    //--------------------------------------------------------
    //Método para por a peça no circuito.
    public override bool addCircuito(int id)
    {
        // A wire always enters the circuit as a resistor, even with no connections.
        simulacao.oCircuito.add(new nodo("R", id, vet_nos[0], vet_nos[1], setaResistencia(false)));
        return true;
    }        //Fim do método 'addCircuito'.

    //--------------------------------------------------------
    //Método para obter a resistência da peça.
    //Obs: não depende de nehum parâmetro.
    public override float setaResistencia(bool multimetro)
    {
        //Checa se o fio está queimado.
        resistencia_base = (queimado ? R_INFINITO :  R_ZERO);

        // A burnt wire reads infinite resistance, and its nodes are set to -1 so it is left out of
        // the node network.
        if (resistencia_base == R_INFINITO)
        {
            //Seta no's para indicar que está desconectado.
            vet_nos[0] = -1;
            vet_nos[1] = -1;
        }

        return resistencia_base;
    }           //Fim do método 'setaResistencia'.
}
