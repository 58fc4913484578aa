/*
 * Serializable enums that give numbers to the simulation's colours, cameras, windows, multimeter
 * selector settings, UI hit targets, closing states, images, part-window items, fuse meshes, part
 * categories, rotation axes and sounds. None holds logic. Each member counts up from 0 unless it
 * is set to an earlier member, in which case it is an alias with that member's value. Unity stores
 * serialized enums by number, so inserting or reordering members changes what saved values and
 * indexes point at.
 */
using System;

/// <summary>
/// Members run from 0 to 40 in declaration order, and enum_cores copies four of them by value, so
/// moving CINZA_75 (10) or AMARELO_CLARO (39) moves the matching enum_cores entry too.
/// </summary>
[Serializable]
public enum cor_enum
{
    AZUL,
    AZUL_A70,
    AZUL_A50,
    AZUL_A80,
    AZUL_A90,
    AZUL_A30,
    AZUL_2,
    BRANCO,
    BRANCO_A70,
    BRANCO_A50,
    CINZA_75,
    CINZA_62,
    PRETO,
    PRETO_A70,
    PRETO_A50,
    PRETO_A0,
    VERDE,
    VERDE_A70,
    VERDE_A60,
    VERMELHO,
    VERMELHO_A70,
    VERMELHO_2,
    VERMELHO_3,
    VERMELHO2,
    VERMELHO3,
    VERMELHO4,
    VERMELHO_ESCURO,
    VERMELHO_MEIO,
    VERMELHO_A50,
    VERDE_ESCURO,
    VERDE_CLARO,
    VERDE_MEIO,
    AMARELO,
    GRAD_1,
    GRAD_2,
    DESTAQUE,
    COR_RESISTENCIA_1,
    COR_RESISTENCIA_2,
    COR_RESISTENCIA_3,
    AMARELO_CLARO,
    CINZA_VEMELHO
}

/// <summary>
/// Colour keys gui uses; each value is an index into Res.vet_cores.
/// </summary>
[Serializable]
public enum enum_cores
{
    /// <summary>
    /// Casting either way between enum_cores and cor_enum keeps the number, so CINZA_MEDIO_CLARO is
    /// 10 and CINZA_VEMELHO is 40 under both types.
    /// </summary>
    AMARELO_CLARO = cor_enum.AMARELO_CLARO,
    CINZA_MEDIO_CLARO = cor_enum.CINZA_75,
    CINZA_MEDIO_ESCURO = cor_enum.CINZA_62,
    CINZA_VEMELHO = cor_enum.CINZA_VEMELHO
}

[Serializable]
public enum enum_cameras
{
    MAIN,
    TOMADA,
    ESTUFA,
    FRENTE_ESTUFA,
    /// <summary>
    /// NUM_ITENS is not a camera; it comes last so its value, 4, equals the number of members
    /// before it, and new cameras belong above it.
    /// </summary>
    NUM_ITENS
}

[Serializable]
public enum enum_janelas_ativas
{
    NADA,
    PECAS
}

[Serializable]
public enum enum_seletor_tipo
{
    OFF,
    TENSAO_CONTINUA,
    TENSAO_ALTERNADA,
    CORRENTE,
    RESISTENCIA
}

[Serializable]
public enum enum_seletor_valor
{
    NOFF,
    /// <summary>
    /// Values are positions, not the numbers in the names: NOFF is 0, N10 is 1 and N2000 is 6.
    /// </summary>
    N10,
    N20,
    N200,
    N750,
    N1000,
    N2000
}

[Serializable]
public enum enum_ui_itens
{
    NADA,
    JAN_PECAS,
    AJUDA,
    OS,
    MESA,
    PLUG_PRETO,
    PLUG_VERMELHO,
    PONTEIRA_PRETA,
    PONTEIRA_VERMELHA,
    POS_PLUGS,
    SELETOR_MULTIMETRO,
    TROCA_MULTIMETRO,
    MOSTRA_MULTIMETRO,
    FINALIZA,
    SAIR,
    ANIMA_ESTUFA_SUPERIOR,
    FIO,
    ZOOM_RESISTENCIAS,
    ZOOM_FRENTE_ESTUFA,
    ZOOM_TOMADA,
    ZOOM_MAIN,
    BORNE,
    BORNE_ISOLADO,
    LIGA,
    DESLIGA,
    SELETOR_SERIE,
    SELETOR_MISTO,
    SELETOR_PARALELO,
    PECA,
    GUI_OS,
    FECHAR,
    ACESSAR_AJUDA,
    NIVEL,
    ENVIAR,
    /// <summary>
    /// JAN_SALVAR, 34, is the last member with its own value. A new member belongs here, because
    /// one added after JANELA would take GUI_OS plus one, 30, and equal FECHAR.
    /// </summary>
    JAN_SALVAR,
    // Other names for the items above: each shares that item's value, and so its hint. BLOCO (the
    // open explorer) and JANELA (the help window body) take the empty hints of JAN_SALVAR and GUI_OS.
    RODA_ANIMACAO = ANIMA_ESTUFA_SUPERIOR,
    /// <summary>
    /// An alias and its original are the same constant, so a switch cannot list both as cases, and
    /// ToString on a shared value may return either name.
    /// </summary>
    CAMERA_FRENTE_ESTUFA = ZOOM_FRENTE_ESTUFA,
    CAMERA_ESTUFA = ZOOM_RESISTENCIAS,
    CAMERA_TOMADA = ZOOM_TOMADA,
    TOMADA_LIGA = LIGA,
    TOMADA_DESLIGA = DESLIGA,
    RETIRAR_FIO = FIO,
    BORNE_PECA = BORNE,
    BORNE_PECA_RETIRAR = BORNE_ISOLADO,
    CANETA_VERMELHA = PONTEIRA_VERMELHA,
    CANETA_PRETA = PONTEIRA_PRETA,
    BLOCO = JAN_SALVAR,
    JANELA = GUI_OS
}

[Serializable]
public enum finaliza_estados
{
    INICIO,
    DADOS_ENVIO_INI,
    DADOS_ENVIO,
    ENVIO_ERRO,
    FINALIZADO
}

[Serializable]
public enum img_enum
{
    NADA,
    MULTIMETRO,
    BASE_MULTIMETRO,
    SELETOR_MULTIMETRO,
    LOGO_DALVOZA,
    BTN_CLOSE,
    ICO_JAN_PECA,
    BG_PECA_DIR_TOP,
    SETA_DICA,
    SETA_ALERTA,
    SETA_AVISO,
    BG_LINHAS_3D,
    BT_MESA_ON,
    BT_MESA_OFF,
    BT_ZOOM_ON,
    BTN_AJUDA_ON,
    BTN_AJUDA_OFF,
    BTN_ORDEM_SERV_ON,
    BTN_ORDEM_SERV_OFF,
    BTN_PECA_ON,
    BTN_PECA_OFF,
    ORDEM_SERV_ICO_JAN,
    ICO_AJUDA,
    CURSOR_ABRE_PORTA,
    CURSOR_LIGACAO,
    CURSOR_MAO,
    CURSOR_MOVE,
    CURSOR_NAOPODE,
    CURSOR_ZOOM,
    BT_FINALIZA_ON,
    BT_FINALIZA_OFF,
    BT_SAIR_ON,
    BT_SAIR_OFF,
    BTN_MULTIMETRO_ON,
    BTN_MULTIMETRO_OFF,
    BOX_MULTIMETRO,
    PLUG_PRETO_MULTIMETRO,
    PLUG_VERMELHO_MULTIMETRO,
    PONTEIRA_PRETA_MULTIMETRO,
    PONTEIRA_VERMELHA_MULTIMETRO,
    ICO_CAT_CHICOTE,
    ICO_CAT_FUSIVEL,
    ICO_CAT_RELE,
    ICO_CAT_RESISTENCIA,
    ICO_CHICOTE,
    ICO_RELE,
    ICO_FUSIVEL_7_5,
    ICO_FUSIVEL_10,
    ICO_FUSIVEL_15,
    ICO_FUSIVEL_20,
    ICO_FUSIVEL_30,
    ICO_RES_1,
    ICO_RES_2,
    ICO_RES_3,
    SETA_DOWN,
    /// <summary>
    /// SETA_UP, 55, is the last member with its own value. A member added after the aliases would
    /// follow IMG_MENU_MULT (34) and duplicate BOX_MULTIMETRO (35).
    /// </summary>
    SETA_UP,
    // Names gui draws with; each is the image above that it shows.
    IMG_PECA_MULT_CAPA1 = BOX_MULTIMETRO,
    IMG_PECA_MULT_CAPA = BASE_MULTIMETRO,
    IMG_PECA_MULT_SELETOR = SELETOR_MULTIMETRO,
    IMG_PECA_MULT_PLUG = PLUG_VERMELHO_MULTIMETRO,
    IMG_PECA_MULT_PLUG_PRETO = PLUG_PRETO_MULTIMETRO,
    IMG_PECA_MULT_PONTEIRA_PRETO = PONTEIRA_PRETA_MULTIMETRO,
    IMG_PECA_MULT_PONTEIRA_VERMELHO = PONTEIRA_VERMELHA_MULTIMETRO,
    IMG_MENU_PEQUENO = LOGO_DALVOZA,
    IMG_MENU_MOCHILA_ATIVO = BTN_PECA_ON,
    IMG_MENU_MOCHILA = BTN_PECA_OFF,
    IMG_MENU_OS_ATIVO = BTN_ORDEM_SERV_ON,
    IMG_MENU_OS = BTN_ORDEM_SERV_OFF,
    IMG_MENU_AJUDA_ATIVO = BTN_AJUDA_ON,
    IMG_MENU_AJUDA = BTN_AJUDA_OFF,
    IMG_MENU_MESA_ATIVO = BT_MESA_ON,
    IMG_MENU_MESA = BT_MESA_OFF,
    IMG_MENU_MESA_INATIVO = BT_ZOOM_ON,
    IMG_MENU_X = BT_SAIR_OFF,
    IMG_MENU_CHECK_ATIVO = BT_FINALIZA_ON,
    IMG_MENU_CHECK = BT_FINALIZA_OFF,
    IMG_MENU_MULT_ATIVO = BTN_MULTIMETRO_ON,
    IMG_MENU_MULT = BTN_MULTIMETRO_OFF
}

[Serializable]
public enum jan_bancada_ui_itens
{
    NADA,
    ITEM,
    REGIAO_RESISTENCIA,
    REGIAO_RELE,
    REGIAO_CHICOTE,
    PECA,
    BANCADA_0,
    BANCADA_1
}

[Serializable]
public enum jan_pecas_ui_itens
{
    NADA,
    MENU,
    SUB_MENU,
    BTN_CLOSE_JAN,
    BTN_CLOSE_JAN_ITENS,
    TENSAO_UP,
    TENSAO_DOWN,
    POTENCIA_UP,
    POTENCIA_DOWN
}

[Serializable]
public enum mesh_fusiveis_enum
{
    /// <summary>
    /// Each good mesh is followed by its burnt one, so a burnt value is the good value plus one:
    /// BOM_15 is 4 and QUEIMADO_15 is 5.
    /// </summary>
    BOM_75,
    QUEIMADO_75,
    BOM_10,
    QUEIMADO_10,
    BOM_15,
    QUEIMADO_15,
    BOM_20,
    QUEIMADO_20,
    BOM_30,
    QUEIMADO_30
}

[Serializable]
public enum pecas_categorias
{
    MULTIMETRO,
    BATERIA,
    FUSIVEL,
    RESISTENCIA,
    RELE,
    BUZINA,
    INTERRUPTOR,
    FIO,
    CONECTOR,
    CHICOTE
}

[Serializable]
public enum regioes_interacao
{
    NADA,
    ROT_EIXO_X,
    ROT_EIXO_Y,
    ROT_EIXO_Z
}

[Serializable]
public enum som_enum
{
    NADA,
    ACERTO,
    ERRO,
    MENU,
    SOM_CHAVE,
    /// <summary>
    /// SOM_CLICK is MENU, value 3, so both names pick the same sound.
    /// </summary>
    SOM_CLICK = MENU
}
