/*
 * Reads learner settings from the hosting web page through the page's LMS api object, then builds
 * an evaluation report when the report state asks for it. Start runs pegaParametros, whose
 * JavaScript calls back into the setters through SendMessage to fill the static fields. Update
 * watches relatorio_medicao.estado and starts finaliza, which writes score and interaction values,
 * builds the report with montaPagina and dadosFormulario or dadosString, sends or saves it, and
 * ends by setting the state to FINALIZADO.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ava_dados : MonoBehaviour
{
    /// <summary>
    /// Index of the LMS objective slot for this exercise, set by the page's search in
    /// pegaParametros; finaliza uses it for both cmi.objectives and cmi.interactions paths.
    /// </summary>
    static public int objective_pos;

    static public string acao = string.Empty;
    static public string param = string.Empty;
    static public bool relIsHtml = true;
    static public bool relHasLinebreaks = true;

    /// <summary>
    /// Minimum media_final for a pass; for example, with 80 a score of 80 passes and 79.99 fails.
    /// </summary>
    static public float mastery_score = 80;
    static public string nome_aluno = "Aluno";

    public virtual void Start()
    {
        pegaParametros();
    }

    public virtual void Update()
    {
        // finaliza sets the state to DADOS_ENVIO before its first yield, so this check starts the
        // coroutine once rather than on every frame, provided seta_estado stores that state.
        if (relatorio_medicao.estado == finaliza_estados.DADOS_ENVIO_INI)
            StartCoroutine(finaliza());
    }

    public virtual void setLogin(string value)
    {
    }

    public virtual void setName(string value)
    {
        nome_aluno = value;
    }

    /// <summary>
    /// Any positive value turns HTML output on; zero or a negative value selects the plain text
    /// report.
    /// </summary>
    public virtual void setRelIsHtml(int relIsHtml)
    {
        ava_dados.relIsHtml = relIsHtml > 0;
    }

    public virtual void setRelHasLinebreaks(int value)
    {
        relHasLinebreaks = value > 0;
    }

    public virtual void setMastery(string value)
    {
        // An empty value keeps the current score, 80 by default; text that is not a number makes
        // float.Parse throw.
        if (value != string.Empty)
            mastery_score = float.Parse(value);
    }

    public virtual void setObjectivePos(int value)
    {
        objective_pos = value;
    }

    public virtual void pegaParametros()
    {
        // Outside the web player nothing is requested, so the static fields keep their initial
        // values.
        if (Application.isWebPlayer)
        {

            // relIsHtml inside the string is a JavaScript variable of the page, not this class's
            // field; its value returns through SendMessage to setRelIsHtml.
            Application.ExternalEval("GetUnity().SendMessage('/camera_main','setRelIsHtml',relIsHtml)");

            Application.ExternalEval("GetUnity().SendMessage('/camera_main','setRelHasLinebreaks',relHasLinebreaks)");

            // The LMS session must be initialized before the student values below are read.
            Application.ExternalCall("api.LMSInitialize", string.Empty);

            Application.ExternalEval("GetUnity().SendMessage('/camera_main','setLogin'," +
                                     "api.LMSGetValue('cmi.core.student_id'))");

            Application.ExternalEval("GetUnity().SendMessage('/camera_main','setName'," +
                                     "api.LMSGetValue('cmi.core.student_name'))");

            // Scans the page's objectives for the id estufa_ plus the exercise id and reports its
            // index; when none matches, the loop ends at the count, which points to a new slot,
            // for example 3 when three objectives exist.
            Application.ExternalEval("var pos_id=0,num=api.LMSGetValue('cmi.objectives._count');\n" +
                                     "for(; pos_id<num; pos_id++) {\n" +
                                     "  if(api.LMSGetValue('cmi.objectives.'+pos_id+'.id')=='estufa_" + level_main.id_exercicio + "')\n" +
                                     "    break;\n" +
                                     "}\n" +
                                     "GetUnity().SendMessage('/camera_main','setObjectivePos',pos_id);"
                );

        }
    }

    /// <summary>
    /// Wraps whatever is in param in a printable XHTML page, hands it to the page's imprime_html
    /// function and then clears param and acao; outside the web player nothing happens.
    /// </summary>
    public virtual void imprime()
    {
        if (Application.isWebPlayer)
        {
            Application.ExternalCall("imprime_html", "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n" +
                                     "<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"pt-br\" lang=\"pt-br\">\n" +
                                     "<head>\n" +
                                     "  <meta http-equiv=\"Content-Type\" content=\"text/html;charset=iso-8859-1\"/>\n" +
                                     "  <title>SIMULADOR DE ELETROTÉCNICA- Imprimir</title>\n" +
                                     "</head>\n" +
                                     "<body style=\"padding:15px;margin:0px\">\n" + param + "</body>\n" +
                                     "</html>\n"
                );

            param = acao = string.Empty;
        }
    }

    public virtual System.Collections.IEnumerator finaliza()
    {
        // A report already finished is never sent twice; the coroutine exits at once.
        if (relatorio_medicao.estado == finaliza_estados.FINALIZADO)
            yield break;

        relatorio_medicao.seta_estado(finaliza_estados.DADOS_ENVIO, string.Empty);

        // Pads minutes and seconds to two digits under a zero hour; for example, 5 minutes and 7
        // seconds give 00:05:07, and 12 and 30 give 00:12:30.
        var sTempo = "00:" + (relatorio_medicao.resp_min >= 10 ? string.Empty : "0") + relatorio_medicao.resp_min +
                     (relatorio_medicao.resp_seg >= 10 ? ":" : ":0") + relatorio_medicao.resp_seg;

        Cmsg.Add(img_enum.SETA_AVISO, "Finalizando Simulação...");

        if (Application.isWebPlayer)
        {
            // Novo Padrao SCORM >= 1.2
            // API Global = api
            Application.ExternalCall("api.LMSSetValue", "cmi.core.session_time", sTempo);

            Application.ExternalCall("api.LMSSetValue", "cmi.objectives." + objective_pos + ".id",
                                     "estufa_" + level_main.id_exercicio);
            // Score is sent with two decimals, so 85.5 becomes 85.50 in the current culture's
            // format.
            Application.ExternalCall("api.LMSSetValue", "cmi.objectives." + objective_pos + ".score.raw",
                                     relatorio_medicao.media_final.ToString("f2"));
            Application.ExternalCall("api.LMSSetValue", "cmi.objectives." + objective_pos + ".status",
                                     (relatorio_medicao.media_final >= mastery_score) ? "passed" : "failed");

            Application.ExternalCall("api.LMSSetValue", "cmi.interactions." + objective_pos + ".id", "estufa_" + level_main.id_exercicio);
            Application.ExternalCall("api.LMSSetValue", "cmi.interactions." + objective_pos + ".objectives.0.id",
                                     "estufa_" + level_main.id_exercicio);
            Application.ExternalCall("api.LMSSetValue", "cmi.interactions." + objective_pos + ".time",
                                     System.DateTime.Now.ToString("HH:mm:ss"));
            Application.ExternalCall("api.LMSSetValue", "cmi.interactions." + objective_pos + ".type", "performance");
            // Uses the same mastery comparison as the objective status, so a passed objective
            // always pairs with a correct interaction.
            Application.ExternalCall("api.LMSSetValue", "cmi.interactions." + objective_pos + ".result",
                                     (relatorio_medicao.media_final >= mastery_score) ? "correct" : "wrong");
            Application.ExternalCall("api.LMSSetValue", "cmi.interactions." + objective_pos + ".latency", sTempo);
        }

        var relatorio = string.Empty;
        string relatorio_html = string.Empty;

        // From here sTempo no longer holds the session time; it accumulates the report text that
        // is sent or saved.
        sTempo = string.Empty;

        var subject = "RELATÓRIO DE AVALIAÇÃO DO SERVIÇO VIRTUAL\nAnálise da estufa MX1 - " +
                      (level_main.id_exercicio == 2 ? "OS 2: Readequação do banco de resistências" : "OS 1: Medição dos parâmetros elétricos");
        subject += (!Application.isEditor) ? "." : " - Generated from Editor.";

        if (relIsHtml)
        {
            // In the report text, newlines become line breaks and six underscores mark a separator
            // rule.
            relatorio_html = relatorio_medicao.str_resp.Replace("\n", "<br/>").Replace("______", "<hr/>");
            // Correction marks are turned into a green check or a red X before the report is
            // embedded.
            relatorio = relatorio_medicao.str_correc.Replace("\n", "<br/>")
                                                    .Replace("Acertou", "<font color=\"green\">&radic;</font>")
                                                    .Replace("Errou", "<font color=\"red\">X</font>")
                                                    .Replace("______", "<hr/>");
            // Accented letters become HTML entities so the text survives the Base64 round trip and
            // the page's byte-wise decoder.
            var visualizacao = relatorio.Replace("______", "<hr/>")
                         .Replace("í", "&iacute;")
                         .Replace("ç", "&ccedil;")
                         .Replace("õ", "&otilde;")
                         .Replace("ã", "&atilde;")
                         .Replace("ê", "&ecirc;")
                         .Replace("Í", "&Iacute;")
                         .Replace("Ç", "&Ccedil;")
                         .Replace("Õ", "&Otilde;")
                         .Replace("é", "&eacute;");

            // Base64 keeps quotes and markup from breaking the single-quoted JavaScript string
            // that montaPagina writes.
            var stringBase64 = System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(visualizacao));

            // The standalone file needs the page head and decoding script first; the web player
            // report is only a fragment.
            if (!Application.isWebPlayer) sTempo = montaPagina(stringBase64);

            // Outside the web player the two empty divs are filled by the page's init function on
            // load; inside it the HTML is inlined directly.
            sTempo += "<div style=\"font:normal 12px Arial,Helvetica,sans-serif;padding:7px;margin-bottom:10px;border:5px solid #CECECE;background:#E9E9E9\">\n" +
                      "<div style=\"font-size:18px;font-weight:bold;margin-bottom:5px\">" + subject.Replace("\n", "<br/>") + "</div>\n" +
                      "<div style=\"border:1px solid #CECECE;background:#FFFFFF;padding:5px;margin:5px 0px\">\n" +
                      (!Application.isWebPlayer ? "<div id=\"cadastro\"></div><br/>\n" :
                       "<div style=\"font-size:14px;font-weight:bold;margin-bottom:5px\">ANÁLISE APRESENTADA</div>\n" +
                       "<br/><div>\n" + relatorio_html + "</div><br/><br/>") +
                      "<div style=\"font-size:14px;font-weight:bold\">RESPOSTA DO ALUNO</div>\n" +
                      (!Application.isWebPlayer ? "<div id=\"correc\"></div><br/>\n" :
                       "<br/><div>\n" + relatorio + "</div><br/><br/>") +
                      "<div style=\"padding-top:5px\"><b>Em:</b> " + System.DateTime.Now.ToString("dd/MM/yyyy") +
                      "&nbsp;&nbsp;&nbsp;<b>Hora:</b> " + System.DateTime.Now.ToString("HH:mm:ss") + "</div>\n" +
                      "</div></div>\n";

            // Closes the body and html tags that montaPagina opened.
            if (!Application.isWebPlayer)
                sTempo += "</body>\n</html>";
        }
        else
        {
            // The plain text report includes the presented analysis only in the web player and
            // ends with the interaction index.
            sTempo = subject + "\n" +
                     (!Application.isWebPlayer ? "\n" : ("ANÁLISE APRESENTADA\n" + relatorio_medicao.str_resp + "\n")) +
                     "========================================================================================\n" +
                     "RESPOSTA DO ALUNO\n" + relatorio_medicao.str_correc + "\n" +
                     "Em: " + System.DateTime.Now.ToString("dd/MM/yyyy") + "   Hora: " + System.DateTime.Now.ToString("HH:mm:ss") +
                     " - Interaction " + objective_pos + "\n" +
                     "========================================================================================\n\n\n";
        }

        // Applied after both branches, so every newline in HTML or text output becomes a space.
        if (!relHasLinebreaks)
            sTempo = sTempo.Replace("\n", " ");

        Cmsg.AddCheck(img_enum.SETA_AVISO, "Enviando relatório de " + sTempo.Length + " caracteres...");

        if (Application.isWebPlayer)
        {
            // Reports up to 255 characters go into the interaction's student_response; longer ones
            // are written to cmi.comments instead.
            Application.ExternalCall("api.LMSSetValue", (sTempo.Length <= 255) ? "cmi.interactions." + objective_pos + ".student_response" : "cmi.comments", sTempo);
            Application.ExternalCall("api.LMSCommit", string.Empty);
            Application.ExternalCall("SetCoreScore",string.Empty);

            // Reports over 4096 characters only change the message shown and add a two second
            // pause.
            if (sTempo.Length <= 4096)
                Cmsg.Add(img_enum.SETA_AVISO, "Relatório enviado com sucesso.");
            else
            {
                Cmsg.Add(img_enum.SETA_ALERTA, "ERRO: O relatório excedeu o tamanho máximo.");
                yield return new WaitForSeconds(2);
            }
        }
        else
        {
            // Saved under the name relessim with the html extension in both HTML and text modes.
            level_main.geren_arq.SalvaArquivo(sTempo, "relessim", "html");
            yield return new WaitForSeconds(1);

            Cmsg.Add(img_enum.SETA_AVISO, "Relatório enviado com sucesso.");
        }

        // Leaves the last message visible before the state changes to FINALIZADO.
        yield return new WaitForSeconds(2);

        relatorio_medicao.seta_estado(finaliza_estados.FINALIZADO, string.Empty);
    }

    /// <summary>
    /// Returns the head of a standalone XHTML page with a Base64 decoder and an init function that
    /// fills #cadastro with the learner data and #correc with the given Base64 correction; it stops
    /// after the opening body tag, so the caller must append the body content and closing tags.
    /// </summary>
    public virtual string montaPagina(string correc)
    {
        var saida = string.Empty;

        saida += "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n" +
                 "<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"pt-br\" lang=\"pt-br\">\n" +
                 "<head><title>Relatório - Estufa: Medição Multímetro</title>\n" +
                 "<script type=\"text/javascript\">\n" +
                 "//<![CDATA[\n" +
                 "var b64='ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=';\n" +
                 "function base64_decode(data) {\n" +
                 "var o1, o2, o3, h1, h2, h3, h4, bits, i=0, ac=0, tmp_arr=[], dec='';\n" +
                 "if(!data) return data;\n" +
                 "data+='';\n" +
                 "do { // unpack four hexets into three octets using index points in b64\n" +
                 "h1=b64.indexOf(data.charAt(i++));\n" +
                 "h2=b64.indexOf(data.charAt(i++));\n" +
                 "h3=b64.indexOf(data.charAt(i++));\n" +
                 "h4=b64.indexOf(data.charAt(i++));\n" +
                 "bits=h1<<18|h2<<12|h3<<6|h4;\n" +
                 "o1=bits>>16&0xff;\n" +
                 "o2=bits>>8&0xff;\n" +
                 "o3=bits&0xff;\n" +
                 "if(h3==64) tmp_arr[ac++]=String.fromCharCode(o1);\n" +
                 "else if(h4==64) tmp_arr[ac++]=String.fromCharCode(o1,o2);\n" +
                 "else tmp_arr[ac++] = String.fromCharCode(o1,o2,o3);\n" +
                 "} while(i < data.length);\n" +
                 "dec=tmp_arr.join('');\n" +
                 "return dec;\n" +
                 "}\n";

        saida += "function init() {";

        // dadosFormulario already returns Base64, so it is embedded like the correction text.
        saida += "document.getElementById(\"cadastro\").innerHTML = base64_decode('" + dadosFormulario() + "')\n";

        saida += "document.getElementById(\"correc\").innerHTML = base64_decode('" + correc + "')\n";

        saida += "}\n";

        saida += "//]]>\n" +
                 "</script>\n" +
                 "</head>";

        saida += "<body onload=\"init()\">\n";

        return saida;
    }

    /// <summary>
    /// Builds the learner identification as HTML and returns it in Base64; without a loaded JSON
    /// object it falls back to dadosString.
    /// </summary>
    public virtual string dadosFormulario()
    {
        if (geren_arquivos.json_global == null)
            return dadosString();

        var dados = string.Empty;
        var fVide = string.Empty;

        dados += "<b>Nome:</b> " + level_main.geren_arq.GetValue("nome", geren_arquivos.json_global) + "&nbsp;&nbsp;";
        dados += "<b>CPF:</b> " + level_main.geren_arq.GetValue("cpf", geren_arquivos.json_global) + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("curso", geren_arquivos.json_global);

        // Optional fields are added only when non-empty and different from their placeholder,
        // which matches the key except for prof, whose placeholder is professor.
        if (fVide != string.Empty && fVide != "curso") dados += "<b>Curso:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("uo", geren_arquivos.json_global);

        if (fVide != string.Empty && fVide != "uo") dados += "<b>UO:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("turma", geren_arquivos.json_global);

        if (fVide != string.Empty && fVide != "turma") dados += "<b>Turma:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("prof", geren_arquivos.json_global);

        if (fVide != string.Empty && fVide != "professor")
            dados += "<b>Professor:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("cidade", geren_arquivos.json_global);

        // Cidade is last and has no trailing spaces.
        if (fVide != string.Empty && fVide != "cidade") dados += "<b>Cidade:</b> " + fVide;

        return string.Empty +
               (System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(dados)));
    }

    /// <summary>
    /// Same fields and placeholder rules as dadosFormulario, read through the GetValue overload
    /// that takes false instead of the JSON object.
    /// </summary>
    public virtual string dadosString()
    {
        var dados = string.Empty;
        var fVide = string.Empty;

        dados += "<b>Nome:</b> " + level_main.geren_arq.GetValue("nome", false) + "&nbsp;&nbsp;";
        dados += "<b>CPF:</b> " + level_main.geren_arq.GetValue("cpf", false) + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("curso", false);

        if (fVide != string.Empty && fVide != "curso") dados += "<b>Curso:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("uo", false);

        if (fVide != string.Empty && fVide != "uo") dados += "<b>UO:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("turma", false);

        if (fVide != string.Empty && fVide != "turma") dados += "<b>Turma:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("prof", false);

        if (fVide != string.Empty && fVide != "professor")
            dados += "<b>Professor:</b> " + fVide + "&nbsp;&nbsp;";

        fVide = level_main.geren_arq.GetValue("cidade", false);

        if (fVide != string.Empty && fVide != "cidade") dados += "<b>Cidade:</b> " + fVide;

        return string.Empty +
               (System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(dados)));
    }
}
