/*
 * Adapts the plugin's generic NFS-e requests, the nfsetipos types, to the municipal 2.04 web
 * service and turns its replies back into the response XML the caller expects. Each public Beltaro
 * operation runs the same pipeline: a Converte…Envio method maps the request onto the
 * nfse_giss_204_rtc types, EnviaPedido (or the inline copy in BeltaroCancelarNfse) serializes it,
 * rewrites namespaces and prefixes, signs it and wraps it in SOAP, Transmite posts it, and a
 * Converte…Resposta method rebuilds the reply as a string. BeltaroEnviarLoteRpsSincrono chains a
 * send with repeated lot queries. The only shared state is the static country list in Paises and
 * the process-wide ServicePointManager settings changed before each post.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using plugins;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Runtime.CompilerServices;
using nfse_giss_204_rtc;

namespace plugins
{
    /// <summary>
    /// Implements the solution-plugin interface without instance fields, so one instance can serve
    /// any number of calls; everything it keeps between calls is constants, the static country list
    /// and the global network settings. Failures inside the Converte…Resposta methods become
    /// E99-style error replies, but exceptions thrown while building, signing or posting a request
    /// leave the public method and reach its caller.
    /// </summary>
    public class plugin_giss_204_rtc : nfsecomum.IPluginSolucao
    {
        #region Declaração de variáveis privadas e constantes
        /// <summary>
        /// Value returned by Versao, distinct from the VERSAO text that only goes to the log.
        /// </summary>
        private const string VERSAONOVA = "2";
        /// <summary>
        /// Appended to the first log line of every operation, so a log can be matched to the build
        /// that produced it.
        /// </summary>
        private const string VERSAO = "v2 29/01/2026";
        /// <summary>
        /// Written into the versao attribute of the LoteRps built by ConverteEnviarLoteRpsEnvio; it
        /// has to match the version inside CABECALHO and in the schema namespaces set by
        /// EnviaPedido.
        /// </summary>
        private const string VERSAO_ABRASF = "2.04";
        /// <summary>
        /// Message header placed verbatim inside the CDATA of nfseCabecMsg in every SOAP envelope
        /// this class builds, both in EnviaPedido and MontaSoapConsultarLoteRps and in
        /// BeltaroCancelarNfse.
        /// </summary>
        private const string CABECALHO = "<cabecalho versao=\"2.04\" xmlns=\"http://www.giss.com.br/cabecalho-v2_04.xsd\">" +
                                            "<versaoDados>2.04</versaoDados>" +
                                            "</cabecalho>";
        #endregion

        #region Implementação de IPluginSolucao

        /// <summary>
        /// Lookup table from BACEN country codes to the code kept in the fifth column of a
        /// semicolon-separated file; instances are rows, and the rows live in a static list shared
        /// by all callers in the process.
        /// </summary>
        private class Paises
        {
            /// <summary>
            /// Trimmed text of the first column; PesquisaPaises compares it to its argument with an
            /// exact, case-sensitive Equals, so leading zeros must match, for example "063" will
            /// not find a row stored as "63".
            /// </summary>
            public string codigoBacen;
            public string codigoIBGE;
            // lista que armazenará todos os países do arquivo
            static System.Collections.ArrayList listaPaises = null;
            /// <summary>
            /// Loads the file once per process: after the first successful load the list is
            /// non-null and later calls return at once, so editing the file needs a restart to take
            /// effect. The path is relative, so it resolves against the process's current directory
            /// and a missing file throws FileNotFoundException out of this method.
            /// </summary>
            public static void CarregaPaises()
            {
                // se a matriz já tiver sido preenchida não há pq reprrenchê-la, assim o esforço é poupado.
                if (listaPaises != null)
                    return;
                //caminho do arquivo a ser lido
                string caminho = @"CodPaisesBacenIBGE.txt";
                // aponta para o arquivo
                System.IO.StreamReader sr = new System.IO.StreamReader(caminho);
                // instancia nossa matriz.
                listaPaises = new System.Collections.ArrayList();
                // Reads until ReadLine returns null at end of file; every line is handled the same
                // way, so a header line with five or more columns would also become a row.
                string linha_atual = null;
                while ((linha_atual = sr.ReadLine()) != null)
                {
                    // cada linha de nosso arquivo...
                    string linha = linha_atual;
                    // quebra a linha nos ';' e armazena o resultado em uma matriz
                    string[] colunas = linha.Split(';');
                    // se por acaso esta coluna possuir menos elementos que o necessário ignora ela
                    if (colunas.Length < 5)
                        continue;
                    // armazena os dados em uma variável do tipo País
                    Paises pais = new Paises();
                    // Rows keep file order and the search returns the first match, so if the file
                    // lists the same BACEN code twice the earlier row wins.
                    pais.codigoBacen = colunas[0].Trim();
                    // Column index 4 is the fifth field; it is upper-cased so that lookups always
                    // hand back capital letters, for example a field " ab " is stored as "AB".
                    pais.codigoIBGE = colunas[4].Trim().ToUpper();
                    // armazena esta variavel em uma pilha.
                    listaPaises.Add(pais);
                }
                // The reader is closed only after a complete read; the list has been assigned
                // before the loop, so a failure mid-file leaves a partly filled list that later
                // calls treat as already loaded.
                sr.Close();
            }

            // pesquisa o país informado na coleção
            // caso não ache, retorna o código BACEN.
            public static string PesquisaPaises(string CodPaisBacen)
            {
                // Linear search over the loaded rows returning the mapped code, or the argument
                // unchanged when nothing matches. If CarregaPaises has not run the list is null,
                // foreach throws, and the catch logs and again returns the argument, so callers
                // always get a non-exception answer.
                try
                {
                    foreach (Paises pais in listaPaises)
                    {
                        if (pais.codigoBacen.Equals(CodPaisBacen))
                        {
                            return pais.codigoIBGE;
                        }
                    }
                    return CodPaisBacen;
                }
                catch
                {
                    nfsecomum.Log.WriteLine("ERRO na Pesquisa() de Países: código: " + CodPaisBacen);
                    return CodPaisBacen;
                }
            }
        }
        
        
        /// <summary>
        /// Reports the plugin version through the ref parameter; the caller reads the value, the
        /// method has no other effect.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }

        /// <summary>
        /// Fills both endpoint addresses through ref parameters; choosing between them is left to
        /// the caller, which then passes the chosen address as url to each operation.
        /// </summary>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            producao = "https://ws-<nome-do-municipio>.giss.com.br/service-ws/nf/nfse-ws?wsdl";
            homologacao = "https://ws-homologacao-rtc.giss.com.br/service-ws/nf/nfse-ws?wsdl";
        }

        /// <summary>
        /// Certificate-validation callback with the signature expected for server certificate
        /// checks: it logs the server certificate's simple name and accepts the connection only
        /// when the SSL policy reported no errors at all, so a name mismatch or an untrusted chain
        /// returns false.
        /// </summary>
        private static bool ValidaCertificado(object sender, X509Certificate2 certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            nfsecomum.Log.WriteLine("Validando certificado: " + certificate.GetNameInfo(X509NameType.SimpleName, false));
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }



        /// <summary>
        /// Sends the lot and, when a Protocolo comes back, consults the lot up to tentativas times,
        /// intervalo milliseconds apart, until the NFS-e comes back. resposta is the last reply.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
        {
            // First sends the lot normally; resposta then holds the converted send reply, which is
            // what the caller gets back if no Protocolo is found or if tentativas is zero or less.
            BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);

            // The converted reply is parsed again to find the Protocolo; the error and success
            // shapes built by ConverteEnviarLoteRpsResposta are both well-formed XML, and only the
            // success shape contains Protocolo, so any error ends the method here.
            XmlDocument respEnvio = new XmlDocument();
            respEnvio.LoadXml(resposta);
            XmlNodeList protocolo = respEnvio.GetElementsByTagName("Protocolo", "*");
            if (protocolo.Count == 0)
                return;

            // The query reuses the lot's provider identity from the original request, so the lot
            // CpfCnpj and InscricaoMunicipal must be the same ones the service registered, and
            // takes the first Protocolo element's text.
            nfsetipos.BeltaroConsultarLoteRpsEnvio consulta = new nfsetipos.BeltaroConsultarLoteRpsEnvio();
            consulta.ConsultarLoteRpsEnvio = new nfsetipos.ConsultarLoteRpsEnvio();
            consulta.ConsultarLoteRpsEnvio.Prestador = new nfsetipos.tcIdentificacaoPessoaEmpresa();
            consulta.ConsultarLoteRpsEnvio.Prestador.CpfCnpj = envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj;
            consulta.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal = envio.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            consulta.ConsultarLoteRpsEnvio.Protocolo = protocolo[0].InnerText;

            // Sleeps only between attempts, never before the first, so with tentativas 3 and
            // intervalo 2000 the queries run at about 0, 2 and 4 seconds plus network time; the
            // thread is blocked during each pause.
            for (int i = 0; i < tentativas; i++)
            {
                if (i > 0)
                    System.Threading.Thread.Sleep(intervalo);
                BeltaroConsultarLoteRps(consulta, url, certificado, ref resposta);
                // The marker "<CompNfse>" is written only by the success branch of
                // ConverteConsultarLoteRpsResposta, so any error or still-processing reply keeps
                // the loop going and the last such reply is what the caller receives.
                if (resposta.Contains("<CompNfse>"))
                    return;
            }
        }

        /// <summary>
        /// Wraps EnviaPedido for the lot operation; the send envelope and conversion are
        /// synchronous, and exceptions from conversion, signing or the HTTP post propagate to the
        /// caller rather than becoming an error reply.
        /// </summary>
        public void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            nfsecomum.Log.WriteLine("plugin_giss_204_rtc BeltaroEnviarLoteRps " + VERSAO);
            // Each InfDeclaracaoPrestacaoServico is signed first, then the LoteRps that holds them.
            String respPref = EnviaPedido(ConverteEnviarLoteRpsEnvio(envio), "http://www.giss.com.br/enviar-lote-rps-envio-v2_04.xsd",
                                          new string[] { "InfDeclaracaoPrestacaoServico", "LoteRps" }, "RecepcionarLoteRps", url, certificado);
            // Only the reply conversion is guarded: a reply that cannot be parsed turns into the
            // E99 message list rather than an exception.
            resposta = ConverteEnviarLoteRpsResposta(respPref);
        }

        /// <summary>
        /// Lot query requests carry no signed elements, so an empty tag list is passed and
        /// EnviaPedido only uses the certificate for the TLS connection; ConsultarLoteRps is also
        /// the one operation whose envelope comes from MontaSoapConsultarLoteRps.
        /// </summary>
        public void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            nfsecomum.Log.WriteLine("plugin_giss_204_rtc BeltaroConsultarLoteRps " + VERSAO);
            String respPref = EnviaPedido(ConverteConsultarLoteRpsEnvio(envio), "http://www.giss.com.br/consultar-lote-rps-envio-v2_04.xsd",
                                          new string[0], "ConsultarLoteRps", url, certificado);
            resposta = ConverteConsultarLoteRpsResposta(respPref, envio);
        }

        /// <summary>
        /// RPS lookup sends the provider and RPS identification without any signature; the request
        /// itself is passed to the reply conversion only to match its signature, as
        /// ConverteConsultarNfseRpsResposta builds its answer from the reply alone.
        /// </summary>
        public void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            nfsecomum.Log.WriteLine("plugin_giss_204_rtc BeltaroConsultarNfseRps " + VERSAO);
            String respPref = EnviaPedido(ConverteConsultarNfseRpsEnvio(envio), "http://www.giss.com.br/consultar-nfse-rps-envio-v2_04.xsd",
                                          new string[0], "ConsultarNfsePorRps", url, certificado);
            resposta = ConverteConsultarNfseRpsResposta(respPref, envio);
        }

        /// <summary>
        /// The steps of BeltaroCancelarNfse for the other operations: serializes the converted
        /// request, swaps the root's declarations, puts every element below the root's children
        /// into tipos, signs each of tagsAssinadas by Id when there is a certificate, wraps it in
        /// SOAP, sends it and cleans the reply up.
        /// </summary>
        private String EnviaPedido(object envioTrad, string namespaceRaiz, string[] tagsAssinadas, string operacao, string url, X509Certificate2 certificado)
        {
            // The initial MemoryStream capacity only sizes the first buffer; larger documents grow
            // the stream, and Seek back to the start is needed because Serialize leaves the
            // position at the end.
            Stream stream = new MemoryStream(512000);
            XmlSerializer serial = new XmlSerializer(envioTrad.GetType());
            serial.Serialize(stream, envioTrad);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);
            String arqEnvioTrad = System.Text.Encoding.UTF8.GetString(buffer);

            nfsecomum.Log.WriteLine("ENVIO convertido\r\n" + arqEnvioTrad);

            // The declarations removed here are whatever XmlSerializer put on the root, such as
            // the xsi and xsd prefixes; the three added ones only change the text written by
            // OuterXml, because setting an xmlns attribute in the DOM does not move existing nodes
            // into that namespace.
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(arqEnvioTrad);
            xml.DocumentElement.Attributes.RemoveAll();
            xml.DocumentElement.SetAttribute("xmlns", namespaceRaiz);
            xml.DocumentElement.SetAttribute("xmlns:tipos", "http://www.giss.com.br/tipos-v2_04.xsd");
            xml.DocumentElement.SetAttribute("xmlns:dsig", "http://www.w3.org/2000/09/xmldsig#");
            // From here on the request is handled as text, so the namespace and prefix changes
            // take effect only when doc2 parses the edited string.
            arqEnvioTrad = xml.OuterXml;

            // The root's children stay in the root's namespace; every element below them gets
            // the tipos prefix, by text as in BeltaroCancelarNfse.
            HashSet<string> nomes = new HashSet<string>();
            foreach (XmlNode no in xml.DocumentElement.SelectNodes("*/descendant::*"))
            {
                // HashSet.Add returns false for a name already seen, so each distinct name is
                // rewritten once even when it appears in many RPS; for example CpfCnpj under both
                // LoteRps and each Prestador turns every "<CpfCnpj>" into "<tipos:CpfCnpj>" in one
                // pass. The "<Name " form covers tags that carry attributes, such as an element
                // with an Id.
                if (nomes.Add(no.LocalName))
                    arqEnvioTrad = arqEnvioTrad.Replace("<" + no.LocalName + ">", "<tipos:" + no.LocalName + ">")
                                               .Replace("<" + no.LocalName + " ", "<tipos:" + no.LocalName + " ")
                                               .Replace("</" + no.LocalName + ">", "</tipos:" + no.LocalName + ">");
            }

            nfsecomum.Log.WriteLine("ENVIO Alterado\r\n" + arqEnvioTrad);
            // Reparsing is what binds the tipos prefix and the new default namespace; if the
            // replacements produced a prefix without matching closing tags, LoadXml throws here
            // and the exception leaves the calling operation.
            XmlDocument doc2 = new XmlDocument();
            doc2.LoadXml(arqEnvioTrad);

            // With a null certificate nothing is signed and the text from the replacements is sent
            // as is; each listed tag is signed on its Id attribute in the order given, through the
            // shared doc2 passed by ref.
            if (certificado != null)
            {
                foreach (string tag in tagsAssinadas)
                    AssinadorGiss.AssinadorGiss.AssinaXMLComNamespace(certificado, tag, "Id", null, ref doc2);
                arqEnvioTrad = doc2.OuterXml;
                // Removes this exact version-only declaration text from the signed output before
                // it goes into the CDATA block; a declaration written with an encoding attribute
                // does not match and is left in place.
                arqEnvioTrad = arqEnvioTrad.Replace("<?xml version=\"1.0\"?>", "");
            }

            nfsecomum.Log.WriteLine("ENVIO assinado\r\n" + arqEnvioTrad);

            String soap;
            // The lot query gets its envelope from a separate builder that produces the same
            // shape; every other operation name becomes the request element, so operacao
            // "RecepcionarLoteRps" yields nfse:RecepcionarLoteRpsRequest.
            if (operacao == "ConsultarLoteRps")
                soap = MontaSoapConsultarLoteRps(arqEnvioTrad);
            else
            {
                // Both the header and the payload travel as CDATA text inside the SOAP body, so
                // the signed XML is not parsed as part of the envelope; a payload containing the
                // sequence "]]>" would end the CDATA early.
                soap = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:nfse=\"http://nfse.abrasf.org.br\">" +
                           "<soapenv:Header/>" +
                           "<soapenv:Body>" +
                              "<nfse:" + operacao + "Request>" +
                                 "<nfseCabecMsg><![CDATA[" + CABECALHO + "]]></nfseCabecMsg>" +
                                 "<nfseDadosMsg><![CDATA[" + arqEnvioTrad + "]]></nfseDadosMsg>" +
                              "</nfse:" + operacao + "Request>" +
                           "</soapenv:Body>" +
                       "</soapenv:Envelope>";
                nfsecomum.Log.WriteLine("ENVELOPE SOAP\r\n" + soap);
            }

            // These are static ServicePointManager settings, so they apply to every later HTTP
            // connection in the process, not just this request: Expect100Continue off makes the
            // POST body go out without waiting for a 100 response, and TLS 1.2 is forced as the
            // protocol.
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // operacao is reused for the SOAPAction header in Transmite, so the same name drives
            // both the envelope element and the action.
            String respPref = Transmite(url, certificado, operacao, soap);
            nfsecomum.Log.WriteLine("Resposta Original: " + respPref);
            // Example: "&gt;&lt;/Numero&gt;" first becomes "></Numero&gt;" and then "></Numero>".
            // The combined patterns must run before the single "&lt;/" and "&gt;" ones, otherwise
            // the pair forms would no longer be found; the "ns2:" removal lets later lookups by
            // local name match.
            respPref = respPref.Replace("&gt;&lt;/", "></").Replace("ns2:", "");
            respPref = respPref.Replace("&gt;&lt;", "><");
            respPref = respPref.Replace("&lt;/", "</");
            respPref = respPref.Replace("&gt;", ">");
            // This and the next Replace remove the query wrapper only when the text matches
            // exactly; the literal is written without "ns2:" because that prefix was already
            // stripped earlier in this method, so these two calls must stay after it. Replies of
            // other operations pass through unchanged.
            respPref = respPref.Replace("<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><ConsultarLoteRpsResponse xmlns:ns2=\"http://nfse.abrasf.org.br\"><ConsultarLoteRpsResponse><outputXML>&lt;?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", "");
            respPref = respPref.Replace("</outputXML></ConsultarLoteRpsResponse></ConsultarLoteRpsResponse></S:Body></S:Envelope>", "");
            nfsecomum.Log.WriteLine("RESPOSTA RETIRANDO CARACTERES\r\n" + respPref);
            return respPref;
        }


        /// <summary>
        /// Range queries are not sent to the service; the reply is the standard not-implemented
        /// answer produced by the shared routine for the name "ConsultarNfseFaixa".
        /// </summary>
        public void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
             nfsecomum.Log.WriteLine("plugin_giss_204_rtc BeltaroConsultarNfse " + VERSAO);

            resposta = nfsecomum.Rotinas.OperacaoNaoImplementada("ConsultarNfseFaixa");
        }

        /// <summary>
        /// Performs the same steps as EnviaPedido written out for the cancellation request, with a
        /// fixed list of element names to prefix instead of the descendant scan and a single signed
        /// element, InfPedidoCancelamento.
        /// </summary>
        public void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
        {
            nfsecomum.Log.WriteLine("plugin_giss_204_rtc BeltaroCancelarNfse " + VERSAO);
            CancelarNfseEnvio envioTrad;

            // The NFS-e number in the converted request may already be shortened by
            // ConverteCancelarNfseEnvio, while the final reply is built from the untouched
            // original request.
            envioTrad = ConverteCancelarNfseEnvio(envio);

            // Serializar para processamento
            Stream stream = new MemoryStream(512000);
            // Serializes with a serializer built for the concrete cancellation type; the stream
            // handling matches EnviaPedido, with the position reset to zero before reading back
            // the bytes.
            XmlSerializer serial = new XmlSerializer(typeof(nfse_giss_204_rtc.CancelarNfseEnvio));
            serial.Serialize(stream, envioTrad);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);
            String arqEnvioTrad = System.Text.Encoding.UTF8.GetString(buffer);

            nfsecomum.Log.WriteLine("ENVIO convertido\r\n" + arqEnvioTrad);

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(arqEnvioTrad);
            arqEnvioTrad = arqEnvioTrad.Replace("<?xml version=\"1.0\"?>", "");

            // Construtor da tag 
            XmlNode envCancelamento = xml.DocumentElement;
            // Removing the serializer's declarations and appending xmlns, xmlns:tipos and
            // xmlns:dsig only changes OuterXml's text; the namespaces bind when doc2 parses the
            // edited string later.
            envCancelamento.Attributes.RemoveAll();

            XmlAttribute attrCancelamento = xml.CreateAttribute("xmlns");
            XmlAttribute attrTipos = xml.CreateAttribute("xmlns:tipos");
            XmlAttribute attrSigno = xml.CreateAttribute("xmlns:dsig");

            attrCancelamento.Value = "http://www.giss.com.br/cancelar-nfse-envio-v2_04.xsd";
            attrTipos.Value = "http://www.giss.com.br/tipos-v2_04.xsd";
            attrSigno.Value = "http://www.w3.org/2000/09/xmldsig#";

            envCancelamento.Attributes.Append(attrCancelamento);
            envCancelamento.Attributes.Append(attrTipos);
            envCancelamento.Attributes.Append(attrSigno);

            arqEnvioTrad = xml.OuterXml;

            // This opening pattern has no closing ">" so it also matches the tag when it carries
            // the Id attribute, "<InfPedidoCancelamento Id=...", which the signer needs to find
            // later.
            arqEnvioTrad = arqEnvioTrad.Replace("<InfPedidoCancelamento", "<tipos:InfPedidoCancelamento")
                                       .Replace("</InfPedidoCancelamento>", "</tipos:InfPedidoCancelamento>");
            // The space written after the IdentificacaoNfse opening tag sits between elements and
            // is not kept as a node when doc2 loads, because XmlDocument drops insignificant
            // whitespace by default.
            arqEnvioTrad = arqEnvioTrad.Replace("<IdentificacaoNfse>", "<tipos:IdentificacaoNfse> ")
                                       .Replace("</IdentificacaoNfse>", "</tipos:IdentificacaoNfse>");

            // These replacements require the exact attribute-free tags; an element serialized with
            // attributes or a self-closing form would keep its unprefixed name and stay in the
            // root's default namespace.
            arqEnvioTrad = arqEnvioTrad.Replace("<Numero>", "<tipos:Numero>")
                                       .Replace("</Numero>", "</tipos:Numero>");

            arqEnvioTrad = arqEnvioTrad.Replace("<CpfCnpj>", "<tipos:CpfCnpj>")
                                       .Replace("</CpfCnpj>", "</tipos:CpfCnpj>");

            arqEnvioTrad = arqEnvioTrad.Replace("<Cnpj>", "<tipos:Cnpj>")
                                       .Replace("</Cnpj>", "</tipos:Cnpj>");
            arqEnvioTrad = arqEnvioTrad.Replace("<CodigoMunicipio>", "<tipos:CodigoMunicipio>")
                                       .Replace("</CodigoMunicipio>", "</tipos:CodigoMunicipio>");

            arqEnvioTrad = arqEnvioTrad.Replace("<InscricaoMunicipal>", "<tipos:InscricaoMunicipal>")
                                       .Replace("</InscricaoMunicipal>", "</tipos:InscricaoMunicipal>");

            arqEnvioTrad = arqEnvioTrad.Replace("<CodigoCancelamento>", "<tipos:CodigoCancelamento>")
                                       .Replace("</CodigoCancelamento>", "</tipos:CodigoCancelamento>");



            nfsecomum.Log.WriteLine("ENVIO Alterado\r\n" + arqEnvioTrad);
            XmlDocument doc2 = new XmlDocument();
            // Parsing the rewritten text binds the tipos prefix; a mismatch between rewritten
            // opening and closing tags throws here and propagates out of BeltaroCancelarNfse.
            doc2.LoadXml(arqEnvioTrad);

            if (certificado != null)
            {
                // Only the pedido content is signed, by its Id attribute; without a certificate
                // the rewritten text is sent unsigned.
                AssinadorGiss.AssinadorGiss.AssinaXMLComNamespace(certificado, "InfPedidoCancelamento", "Id", null, ref doc2);
                arqEnvioTrad = doc2.OuterXml;
                arqEnvioTrad = arqEnvioTrad.Replace("<?xml version=\"1.0\"?>", "");
            }

            nfsecomum.Log.WriteLine("ENVIO assinado\r\n" + arqEnvioTrad);

            // Same envelope shape as EnviaPedido builds, with the operation name fixed to
            // CancelarNfse.
            String soap =
                    "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:nfse=\"http://nfse.abrasf.org.br\">" +
                       "<soapenv:Header/>" +
                       "<soapenv:Body>" +
                          "<nfse:CancelarNfseRequest>" +
                             "<nfseCabecMsg><![CDATA[" + CABECALHO + "]]></nfseCabecMsg>" +
                             "<nfseDadosMsg><![CDATA[" + arqEnvioTrad + "]]></nfseDadosMsg>" +
                          "</nfse:CancelarNfseRequest>" +
                       "</soapenv:Body>" +
                    "</soapenv:Envelope>";

            nfsecomum.Log.WriteLine("ENVELOPE SOAP\r\n" + soap);
            System.Net.ServicePointManager.Expect100Continue = false;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // The SOAPAction name passed here must match the CancelarNfseRequest element used in
            // the envelope.
            String respPref = Transmite(url, certificado, "CancelarNfse", soap);
            nfsecomum.Log.WriteLine("Resposta Original: " + respPref);
            // The reply carries the inner XML escaped inside outputXML. These replacements turn
            // the escaped tags back into markup and drop the "ns2:" prefix, so the lookups by
            // local name further on can find the elements. Only &gt; and &lt;/ are undone here. A
            // bare "&lt;" that is followed by a letter stays escaped unless it directly follows
            // "&gt;".
            respPref = respPref.Replace("&gt;&lt;/", "></").Replace("ns2:", "");
            respPref = respPref.Replace("&gt;&lt;", "><");
            respPref = respPref.Replace("&lt;/", "</");
            respPref = respPref.Replace("&gt;", ">");
            respPref = respPref.Replace("<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body><ConsultarLoteRpsResponse xmlns:ns2=\"http://nfse.abrasf.org.br\"><ConsultarLoteRpsResponse><outputXML>&lt;?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>", "");
            respPref = respPref.Replace("</outputXML></ConsultarLoteRpsResponse></ConsultarLoteRpsResponse></S:Body></S:Envelope>", "");
            nfsecomum.Log.WriteLine("RESPOSTA RETIRANDO CARACTERES\r\n" + respPref);
            // The reply conversion also receives the original request, because a successful
            // cancellation is reported from the request's own data.
            resposta = ConverteCancelarNfseResposta(respPref, envio);
        }


        #endregion

        #region Manipulação de mensagens e comunicação

        /// <summary>
        /// Copies the lot and every RPS onto the service's types, applying the per-provider
        /// settings read first and delegating taxes to MontaTrib and MontaIBSCBS. The source list
        /// must hold at least QuantidadeRps entries, and ComplementoServicos is read at the same
        /// index, so shorter arrays throw IndexOutOfRangeException.
        /// </summary>
        public EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(nfsetipos.BeltaroEnviarLoteRpsEnvio orig)
        {
            // Each setting is looked up by the lot's CpfCnpj text and compared with "sim" ignoring
            // case, so "SIM" or "Sim" also enable it and any other value leaves the default
            // behaviour.
            string divideAliquotaPor100 = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "divideAliquotaPor100");
            string naoEnviarValorIss = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "naoEnviarValorIss");
            string naoEnviarDescontoIncondicionado = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "naoEnviarDescontoIncondicionado");
            string naoEnviarDescontoCondicionado = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "naoEnviarDescontoCondicionado");
            string naoEnviarOutrasRetencoes = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "naoEnviarOutrasRetencoes");

            EnviarLoteRpsEnvio dest = new EnviarLoteRpsEnvio();

            // The lot Id gets the "Lote_" prefix, so a source Id "15" becomes "Lote_15"; this is
            // the Id the LoteRps signature in EnviaPedido refers to. QuantidadeRps sizes the
            // destination array and the loop below.
            dest.LoteRps = new tcLoteRps
            {
                Id = "Lote_" + orig.EnviarLoteRpsEnvio.LoteRps.Id,
                versao = VERSAO_ABRASF,
                NumeroLote = orig.EnviarLoteRpsEnvio.LoteRps.NumeroLote,
                Prestador = new nfse_giss_204_rtc.tcIdentificacaoPessoaEmpresa
                {
                    CpfCnpj = new nfse_giss_204_rtc.tcCpfCnpj
                    {
                        ItemElementName = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf,
                        Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item
                    },
                    InscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal,
                },
                QuantidadeRps = orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps,
                ListaRps = new tcDeclaracaoPrestacaoServico[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps]
            };


            // One iteration per RPS; index i links the RPS to its complement in
            // orig.ComplementoServicos, both here and inside MontaTribTotTrib.
            for (int i = 0; i < dest.LoteRps.QuantidadeRps; i++)
            {
                dest.LoteRps.ListaRps[i] = new tcDeclaracaoPrestacaoServico();
                dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico = new tcInfDeclaracaoPrestacaoServico();

                var destInfDecPrestServ = dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                var origInfDecPrestServ = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                destInfDecPrestServ.Rps = new tcInfRps();

                var destRps = destInfDecPrestServ.Rps;
                var origRps = origInfDecPrestServ.Rps;

                // The declaration takes the source RPS Id as its own Id, which is the attribute
                // EnviaPedido signs InfDeclaracaoPrestacaoServico by, so it has to be set and
                // unique within the lot.
                destInfDecPrestServ.Id = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps.Id;
                destInfDecPrestServ.Competencia = origInfDecPrestServ.Competencia;
                destInfDecPrestServ.Servico = new tcDadosServico();
                var destServ = destInfDecPrestServ.Servico;
                var origServ = origInfDecPrestServ.Servico;

                destRps.IdentificacaoRps = new tcIdentificacaoRps();
                destRps.IdentificacaoRps.Numero = origRps.IdentificacaoRps.Numero;
                destRps.IdentificacaoRps.Serie = origRps.IdentificacaoRps.Serie;
                destRps.IdentificacaoRps.Tipo = origRps.IdentificacaoRps.Tipo;
                destRps.DataEmissao = origRps.DataEmissao;
                destRps.Status = origRps.Status;
                // RpsSubstituido is reset to null and copied only when the source has one, so an
                // RPS that replaces none omits the element.
                destRps.RpsSubstituido = null;
                if (origRps.RpsSubstituido != null)
                {
                    destRps.RpsSubstituido = new tcIdentificacaoRps();
                    destRps.RpsSubstituido.Numero = origRps.RpsSubstituido.Numero;
                    destRps.RpsSubstituido.Serie = origRps.RpsSubstituido.Serie;
                    destRps.RpsSubstituido.Tipo = origRps.RpsSubstituido.Tipo;
                }

                // The special regime is sent only when the source marks it as specified; the
                // simples and incentive flags are copied as plain values.
                destInfDecPrestServ.RegimeEspecialTributacaoSpecified = origInfDecPrestServ.RegimeEspecialTributacaoSpecified;
                destInfDecPrestServ.RegimeEspecialTributacao = origInfDecPrestServ.RegimeEspecialTributacao;
                destInfDecPrestServ.OptanteSimplesNacional = origInfDecPrestServ.OptanteSimplesNacional;
                destInfDecPrestServ.IncentivoFiscal = origInfDecPrestServ.IncentivoFiscal;

                // ValorPis e ValorCofins vao dentro de PisCofins

                destServ.Valores = new nfse_giss_204_rtc.tcValoresDeclaracaoServico();
                var destVal = destServ.Valores;
                var origVal = origServ.Valores;

                destVal.ValorServicos = origVal.ValorServicos;
                destVal.ValorDeducoes = origVal.ValorDeducoes;
                // Deductions are sent only when greater than zero, whatever the source flag says,
                // so a deduction of 0.00 never appears in the request.
                destVal.ValorDeducoesSpecified = destVal.ValorDeducoes > 0;

                // PIS and COFINS keep the source's specified flags, so a zero value is still sent
                // if the source marked it as specified.
                destVal.ValorPis = origVal.ValorPis;
                destVal.ValorPisSpecified = origVal.ValorPisSpecified;

                destVal.ValorCofins = origVal.ValorCofins;
                destVal.ValorCofinsSpecified = origVal.ValorCofinsSpecified;
                

                // INSS, IR and CSLL follow the same rule as deductions: each is written only when
                // the amount is above zero.
                destVal.ValorInss = origVal.ValorInss;
                destVal.ValorInssSpecified = destVal.ValorInss > 0;

                destVal.ValorIr = origVal.ValorIr;
                destVal.ValorIrSpecified = destVal.ValorIr > 0;

                destVal.ValorCsll = origVal.ValorCsll;
                destVal.ValorCsllSpecified = destVal.ValorCsll > 0;

                destVal.OutrasRetencoes = origVal.OutrasRetencoes;
                destVal.OutrasRetencoesSpecified = destVal.OutrasRetencoes > 0;
                //Ajuste para o chamado:274981 - 14/10/2020
                if (naoEnviarOutrasRetencoes.Equals("sim", StringComparison.OrdinalIgnoreCase))
                {
                    // The setting overrides the amount rule, so with "sim" other retentions are
                    // dropped even when positive.
                    destVal.OutrasRetencoesSpecified = false;
                }

                destVal.ValorIss = origVal.ValorIss;
                destVal.ValorIssSpecified = origVal.ValorIssSpecified;

                //Ajuste para o chamado:178129 - 18/10/2019
                if (naoEnviarValorIss.Equals("sim", StringComparison.OrdinalIgnoreCase))
                {
                    // With this setting the ISS value is both hidden and reset to zero, so nothing
                    // downstream sees the original amount.
                    destVal.ValorIssSpecified = false;
                    destVal.ValorIss = 0;
                }

                destVal.Aliquota = origVal.Aliquota;
                destVal.AliquotaSpecified = origVal.AliquotaSpecified;
                // With the setting "sim" the rate is divided by 100, so a source rate of 5 is sent
                // as 0.05; otherwise the source value goes out unchanged.
                if (divideAliquotaPor100.Equals("sim", StringComparison.OrdinalIgnoreCase))
                {
                    destVal.Aliquota = DivideAliquotaPor100(destVal.Aliquota);
                }

                destVal.DescontoIncondicionado = origVal.DescontoIncondicionado;
                // Both discount kinds are sent only when positive, the same as deductions.
                destVal.DescontoIncondicionadoSpecified = destVal.DescontoIncondicionado > 0;

                destVal.DescontoCondicionado = origVal.DescontoCondicionado;
                destVal.DescontoCondicionadoSpecified = destVal.DescontoCondicionado > 0;

                // With the setting "sim" the flag is cleared when the value's text is empty or
                // "0,00"; a decimal holding 0.00 prints as "0,00" only under a culture with a
                // comma decimal separator.
                if (naoEnviarDescontoCondicionado.Equals("sim", StringComparison.OrdinalIgnoreCase) && (string.IsNullOrEmpty(destVal.DescontoCondicionado.ToString()) || destVal.DescontoCondicionado.ToString().Equals("0,00", StringComparison.OrdinalIgnoreCase)))
                {
                    destVal.DescontoCondicionadoSpecified = false;
                }

                if (naoEnviarDescontoIncondicionado.Equals("sim", StringComparison.OrdinalIgnoreCase) && (string.IsNullOrEmpty(destVal.DescontoIncondicionado.ToString()) || destVal.DescontoIncondicionado.ToString().Equals("0,00", StringComparison.OrdinalIgnoreCase)))
                {
                    destVal.DescontoIncondicionadoSpecified = false;
                }

                // Must run before MontaIBSCBS: MontaTrib throws ArgumentException when the RPS has
                // no IBSCBS block, which aborts the whole lot conversion.
                destVal = MontaTrib(orig, origInfDecPrestServ, destVal, i);

                // Fills the IBSCBS block on the same values object, adding to what MontaTrib set.
                destVal = MontaIBSCBS(origInfDecPrestServ, destVal);

                destServ.IssRetido = origServ.IssRetido;
                destServ.ResponsavelRetencao = origServ.ResponsavelRetencao;
                // Maps the text code through the fixed chain in RetornItemLista, where any
                // unlisted code becomes Item0101.
                destServ.ItemListaServico = RetornItemLista(origServ.ItemListaServico);
                // The NBS code from the RPS complement, looked up by number, series and type, is
                // only a fallback.
                string valorCmpCampoComplemento = Funcoes.FunGenericas.BuscaCampoComplementoRps(orig, "CodigoNBS", origRps.IdentificacaoRps.Numero, origRps.IdentificacaoRps.Serie, origRps.IdentificacaoRps.Tipo);
                if (!string.IsNullOrEmpty(valorCmpCampoComplemento))
                    destServ.CodigoNbs = valorCmpCampoComplemento;
                // A code on the service itself overrides the complement's; whichever wins then
                // loses its dots, so "1.0101.10" becomes "1010110".
                if (origInfDecPrestServ.Servico.CodigoNbs != null)
                    destServ.CodigoNbs = origInfDecPrestServ.Servico.CodigoNbs;
                // nao pode ter ponto... retira caso venha algo
                if (destServ.CodigoNbs != null)
                    destServ.CodigoNbs = destServ.CodigoNbs.Replace(".", "");
                destServ.CodigoCnaeSpecified = origServ.CodigoCnaeSpecified;
                destServ.CodigoCnae = origServ.CodigoCnae;
                destServ.CodigoTributacaoMunicipio = origServ.CodigoTributacaoMunicipio;
                destServ.Discriminacao = origServ.Discriminacao;
                destServ.CodigoMunicipio = origServ.CodigoMunicipio;
                // Country code defaults to "0076" and is replaced only for ExigibilidadeISS 4 when
                // the RPS has a tomador and the complement gives a country.
                destServ.CodigoPais = "0076";

                destServ.ExigibilidadeISS = origServ.ExigibilidadeISS;
                destServ.MunicipioIncidenciaSpecified = false;
                // Incidence municipality is sent only for ExigibilidadeISS 1, 6 or 7, and then it
                // is the service's own municipality code.
                if (origServ.ExigibilidadeISS == 1 || origServ.ExigibilidadeISS == 6 || origServ.ExigibilidadeISS == 7)
                {
                    destServ.MunicipioIncidenciaSpecified = true;
                    destServ.MunicipioIncidencia = origServ.CodigoMunicipio;
                }

                destServ.NumeroProcesso = origServ.NumeroProcesso;

                destInfDecPrestServ.Prestador = new tcIdentificacaoPessoaEmpresa();
                destInfDecPrestServ.Prestador.CpfCnpj = new tcCpfCnpj();

                // Cnpj in the source picks Cnpj in the destination; every other choice, including
                // any future value, becomes Cpf.
                destInfDecPrestServ.Prestador.CpfCnpj.ItemElementName = origInfDecPrestServ.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
                destInfDecPrestServ.Prestador.CpfCnpj.Item = origInfDecPrestServ.Prestador.CpfCnpj.Item;
                destInfDecPrestServ.Prestador.InscricaoMunicipal = origInfDecPrestServ.Prestador.InscricaoMunicipal;

                // Without a tomador the whole tomador block, its address and contact are omitted
                // and the country code keeps its default.
                if (origInfDecPrestServ.Tomador != null)
                {
                    destInfDecPrestServ.TomadorServico = new tcDadosTomador();
                    var destTomador = destInfDecPrestServ.TomadorServico;
                    var origTomador = origInfDecPrestServ.Tomador;

                    if (origTomador.IdentificacaoTomador != null)
                    {
                        destTomador.IdentificacaoTomador = new nfse_giss_204_rtc.tcIdentificacaoPessoaEmpresa();

                        if ((origTomador.IdentificacaoTomador.CpfCnpj != null))
                        {
                            destTomador.IdentificacaoTomador.CpfCnpj = new tcCpfCnpj();
                            destTomador.IdentificacaoTomador.CpfCnpj.ItemElementName = origTomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
                            destTomador.IdentificacaoTomador.CpfCnpj.Item = origTomador.IdentificacaoTomador.CpfCnpj.Item;
                        }

                        destTomador.IdentificacaoTomador.InscricaoMunicipal = origTomador.IdentificacaoTomador.InscricaoMunicipal;

                    }
                    destTomador.RazaoSocial = origTomador.RazaoSocial;

                    // Quando a NF é exterior, o campo 9 é o da esquerda, onde colocaremos o código do país
                    // Quando a NF é local, o campo 9 é o da direita, onde colocaremos o código do municipio map ibge
                    if (destServ.ExigibilidadeISS == 4)
                    {
                        //Ajuste para chamado: 232574 - 24/05/2019
                        //Inclusão do código do pais 0076
                        if (orig.ComplementoServicos[i].Servico.CodigoPais != null)
                            destServ.CodigoPais = orig.ComplementoServicos[i].Servico.CodigoPais;
                    }

                    // The address goes into the choice property Item, so the cast that follows is
                    // needed to fill its fields; the UF text is mapped by SelecionaUF, which turns
                    // unknown text into DF.
                    if (origTomador.Endereco != null)
                    {
                        destTomador.Item = new tcEndereco();
                        var destTomadorEnd = (tcEndereco)destTomador.Item;
                        destTomadorEnd.Endereco = origTomador.Endereco.Endereco;
                        destTomadorEnd.Numero = origTomador.Endereco.Numero;
                        destTomadorEnd.Complemento = origTomador.Endereco.Complemento;
                        destTomadorEnd.Bairro = origTomador.Endereco.Bairro;
                        destTomadorEnd.CodigoMunicipio = origTomador.Endereco.CodigoMunicipio;
                        // SelecionaUF throws NullReferenceException on a null UF, which aborts the
                        // lot conversion.
                        destTomadorEnd.Uf = SelecionaUF(origTomador.Endereco.Uf);
                        destTomadorEnd.Cep = origTomador.Endereco.Cep;
                    }


                    if (origTomador.Contato != null)
                    {
                        // An empty contact is created first and stays empty when neither phone nor
                        // e-mail is present; otherwise it is replaced below.
                        destTomador.Contato = new tcContato();

                        List<string> values = new List<string>();
                        List<ItemsChoiceType> names = new List<ItemsChoiceType>();

                        if (origTomador.Contato.Telefone != null)
                        {
                            values.Add(origTomador.Contato.Telefone);
                            names.Add(ItemsChoiceType.Telefone);

                        }

                        if (origTomador.Contato.Email != null)
                        {
                            values.Add(origTomador.Contato.Email);
                            names.Add(ItemsChoiceType.Email);
                        }

                        // Items and ItemsElementName are parallel arrays: entry k of one names
                        // entry k of the other, so with both fields the order is phone then
                        // e-mail.
                        if (values.Count > 0)
                        {
                            dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.TomadorServico.Contato = new tcContato()
                            {
                                Items = values.ToArray(),
                                ItemsElementName = names.ToArray()
                            };
                        }
                    }
                    // Intermediary data is never sent, even when the source carries it.
                    destInfDecPrestServ.Intermediario = null;
                }
            }
            return dest;
        }

        /// <summary>
        /// Builds the federal PIS/COFINS group and the total-tax group for one RPS on valoresDest
        /// and returns the same object. IBSCBS is required, and valores and trib inside it must be
        /// non-null or the access throws; a missing gIBSCBS returns the values untouched, with no
        /// trib group.
        /// </summary>
        private tcValoresDeclaracaoServico MontaTrib(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, nfsetipos.tcInfDeclaracaoPrestacaoServico declaracaoOrig, tcValoresDeclaracaoServico valoresDest, int indiceRps)
        {
            // This exception is not caught in the conversion chain, so it leaves
            // BeltaroEnviarLoteRps and reaches the caller.
            if(declaracaoOrig.IBSCBS == null)
                throw new System.ArgumentException("Dados da Reforma Tributária não informados: IBSCBS");
            // se for simples quer dizer que nao foi informado os dados, ignorar
            if (declaracaoOrig.IBSCBS.valores.trib.gIBSCBS == null)
                return valoresDest;
            // An empty federal group is assigned first, so when ValorPis is zero or less the
            // request still carries tribFed, just without piscofins.
            nfse_giss_204_rtc.TCInfoTributacao trib = new nfse_giss_204_rtc.TCInfoTributacao();
            trib.tribFed = new TCTribFederal();
            valoresDest.trib = trib;

        
            // MANIPULANDO PIS / COFINS 
            if (declaracaoOrig.Servico.Valores.ValorPis > 0)
            {                
                // A new federal group replaces the empty one only when ValorPis is above zero.
                TCTribFederal tribFed = new TCTribFederal();
                tribFed.piscofins = new TCTribOutrosPisCofins();
                // The CST is chosen from the IBSCBS CST text: "001" to "009" map to the item with
                // the same number, while "000" and any other text map to Item01.
                tribFed.piscofins.CST = TSTipoCST.Item00;

                // de/para do CST
                switch (declaracaoOrig.IBSCBS.valores.trib.gIBSCBS.CST)
                {
                    case "000": // ok
                        tribFed.piscofins.CST = TSTipoCST.Item01;
                        break;
                    case "001":
                        tribFed.piscofins.CST = TSTipoCST.Item01;
                        break;
                    case "002":
                        tribFed.piscofins.CST = TSTipoCST.Item02;
                        break;
                    case "003":
                        tribFed.piscofins.CST = TSTipoCST.Item03;
                        break;
                    case "004":
                        tribFed.piscofins.CST = TSTipoCST.Item04;
                        break;
                    case "005":
                        tribFed.piscofins.CST = TSTipoCST.Item05;
                        break;
                    case "006":
                        tribFed.piscofins.CST = TSTipoCST.Item06;
                        break;
                    case "007":
                        tribFed.piscofins.CST = TSTipoCST.Item07;
                        break;
                    case "008":
                        tribFed.piscofins.CST = TSTipoCST.Item08;
                        break;
                    case "009":
                        tribFed.piscofins.CST = TSTipoCST.Item09;
                        break;
                    default:
                        tribFed.piscofins.CST = TSTipoCST.Item01;
                        break;
                }

                // Base is the service value with the decimal comma turned into a dot, so 1500,50
                // under a comma culture is sent as "1500.50"; the two rates are fixed strings.
                tribFed.piscofins.vBCPisCofins = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");
                tribFed.piscofins.pAliqPis = "0.65";
                tribFed.piscofins.pAliqCofins = "3.00";

                // The setting is read by the declaration's own provider CpfCnpj, not the lot's.
                if (Funcoes.FunGenericas.BuscaComplementosConfigurador(declaracaoOrig.Prestador.CpfCnpj.Item, "calculaPisCofins").Equals("sim", StringComparison.OrdinalIgnoreCase))
                {
                    // Computes at the fixed rates: a service value of 1000 gives vPis 6.50 and
                    // vCofins 30.00, formatted with two decimals and a dot.
                    decimal vPis = declaracaoOrig.Servico.Valores.ValorServicos * new decimal(0.65) / 100;
                    tribFed.piscofins.vPis = vPis.ToString("F2").Replace(",", ".");

                    decimal vCofins = declaracaoOrig.Servico.Valores.ValorServicos * new decimal(3) / 100;
                    tribFed.piscofins.vCofins = vCofins.ToString("F2").Replace(",", ".");
                }
                else
                {
                    // Without the setting the source amounts are sent as they are, again with any
                    // comma replaced by a dot.
                    tribFed.piscofins.vPis = declaracaoOrig.Servico.Valores.ValorPis.ToString().Replace(",", ".");
                    tribFed.piscofins.vCofins = declaracaoOrig.Servico.Valores.ValorCofins.ToString().Replace(",", ".");
                }
                // The value that reaches the request is Item2 unless the service gives
                // tpRetPisCofins, where "1" picks Item1 and any other text picks Item2.
                tribFed.piscofins.tpRetPisCofins = TSTipoRetPISCofins.Item1;

                tribFed.piscofins.tpRetPisCofins = TSTipoRetPISCofins.Item2;

                if (declaracaoOrig.Servico.tpRetPisCofins != null)
                {
                    tribFed.piscofins.tpRetPisCofins = declaracaoOrig.Servico.tpRetPisCofins.Equals("1") ? TSTipoRetPISCofins.Item1 : TSTipoRetPISCofins.Item2;
                }


                // The specified flag is set so the retention type is always serialized whenever
                // the group exists.
                tribFed.piscofins.tpRetPisCofinsSpecified = true;
                trib.tribFed = tribFed;
            }

            // MANIPULANDO TOTAIS TRIBUTOS.
            trib.totTrib = new TCTribTotal();
            // totTrib is created just before, because MontaTribTotTrib writes into
            // valoresDest.trib.totTrib without creating it.
            valoresDest = MontaTribTotTrib(envio, declaracaoOrig, valoresDest, indiceRps);

            return valoresDest;
        }

        /// <summary>
        /// Fills the total-tax percentages, except for Simples Nacional providers, which get an
        /// empty item. The percentages are read from the service complement of the RPS being
        /// converted, at the RPS's index in the lot.
        /// </summary>
        private tcValoresDeclaracaoServico MontaTribTotTrib(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, nfsetipos.tcInfDeclaracaoPrestacaoServico declaracaoOrig, tcValoresDeclaracaoServico valoresDest, int indiceRps)
        {
            // se for simples nao calcula os impostos...
            if (declaracaoOrig.OptanteSimplesNacional == 1)
            {
                // For Simples Nacional providers the choice item is an empty string rather than
                // the percentage object.
                valoresDest.trib.totTrib.Item = "";
                return valoresDest;
            }
            // Creates the percentage object in place and fills it through result, so the fields
            // set below land in valoresDest.
            valoresDest.trib.totTrib.Item = new TCTribTotalPercent();
            TCTribTotalPercent result = (TCTribTotalPercent)valoresDest.trib.totTrib.Item;

            // This throws when the RPS has no complement or its IBSCBS is null.
            if (envio.ComplementoServicos[indiceRps].Servico.IBSCBS.gIBSCBS != null)
            {
                nfsetipos.tcGIBSCBSServico gibscbs = envio.ComplementoServicos[indiceRps].Servico.IBSCBS.gIBSCBS;

                // Each group below overwrites pTotTrib; a group's reduced effective rate takes
                // precedence over its nominal rate, so pIBSMun 0.1 with pAliqEfet 0.05 gives
                // "0.05". A null rate prints as an empty string.
                decimal? pTotTrib = 0;

                // se a alíqotas for maiores que zero, preenche.
                if (gibscbs.gIBSMun != null)
                {
                    // Municipal, state and federal percentages are each written only when their
                    // group exists; a missing group leaves the field unset.
                    pTotTrib = gibscbs.gIBSMun.pIBSMun;
                    if (gibscbs.gIBSMun.gRed != null && gibscbs.gIBSMun.gRed.pAliqEfet != null)
                        pTotTrib = gibscbs.gIBSMun.gRed.pAliqEfet;
                    result.pTotTribMun = pTotTrib.ToString().Replace(",", ".");
                }
                // se a alíqotas for maiores que zero, preenche.
                if (gibscbs.gIBSUF != null)
                {
                    pTotTrib = gibscbs.gIBSUF.pIBSUF;
                    if (gibscbs.gIBSUF.gRed != null && gibscbs.gIBSUF.gRed.pAliqEfet != null)
                        pTotTrib = gibscbs.gIBSUF.gRed.pAliqEfet;
                    result.pTotTribEst = pTotTrib.ToString().Replace(",", ".");
                }
                // se a alíqotas for maiores que zero, preenche.
                if (gibscbs.gCBS != null)
                {
                    pTotTrib = gibscbs.gCBS.pCBS;
                    if (gibscbs.gCBS.gRed != null && gibscbs.gCBS.gRed.pAliqEfet != null)
                        pTotTrib = gibscbs.gCBS.gRed.pAliqEfet;
                    result.pTotTribFed = pTotTrib.ToString().Replace(",", ".");
                }

            }

            return valoresDest;
        }

        /// <summary>
        /// Copies the IBSCBS block of one declaration onto the destination values, mapping each
        /// coded text to its enumeration item and returning the same object. A missing block
        /// returns at once; when trib or gIBSCBS is missing, the block is sent without its valores
        /// part.
        /// </summary>
        private tcValoresDeclaracaoServico MontaIBSCBS(nfsetipos.tcInfDeclaracaoPrestacaoServico declaracaoOrig, tcValoresDeclaracaoServico valoresDest)
        {
            if (declaracaoOrig.IBSCBS == null)
                return valoresDest;

            valoresDest.IBSCBS = new TCRTCInfoIBSCBS();

           
            // Nota Fiscal de Serviços de Rotina: finNFSe = 0.
            valoresDest.IBSCBS.finNFSe = TSRTCFinNFSe.Item0;

            // indFinal = 1 - sim, consumidor final.
            valoresDest.IBSCBS.indFinal = TSRTCIndFinal.Item0;
            // Text "0" gives Item0; any other text, including null, gives Item1.
            valoresDest.IBSCBS.indFinal = declaracaoOrig.IBSCBS.indFinal == "0" ? TSRTCIndFinal.Item0 : TSRTCIndFinal.Item1;

            // indicador de operacao = 000001
            valoresDest.IBSCBS.cIndOp = declaracaoOrig.IBSCBS.cIndOp;


            // tipo de operacao
            valoresDest.IBSCBS.tpOper = TSRTCTpOper.Item1; // positivo (x positivo do usuario)
            valoresDest.IBSCBS.tpOperSpecified = true;

            // "1" to "4" map to the matching item; any other text, including null, falls to Item5.
            // tpOperSpecified is set beforehand so the chosen item is always serialized.
            switch (declaracaoOrig.IBSCBS.tpOper)
            {
                case "1":
                    valoresDest.IBSCBS.tpOper = TSRTCTpOper.Item1;
                    break;
                case "2":
                    valoresDest.IBSCBS.tpOper = TSRTCTpOper.Item2;
                    break;
                case "3":
                    valoresDest.IBSCBS.tpOper = TSRTCTpOper.Item3;
                    break;
                case "4":
                    valoresDest.IBSCBS.tpOper = TSRTCTpOper.Item4;
                    break;
                default:
                    valoresDest.IBSCBS.tpOper = TSRTCTpOper.Item5;
                    break;
            }

            // The references are copied one by one into a new array; a gRefNFSe present with a
            // null refNFSe list throws in the foreach.
            if (declaracaoOrig.IBSCBS.gRefNFSe != null)
            {
                valoresDest.IBSCBS.gRefNFSe = new TCRTCInfoIBSCBSGRefNFSe(); 
                List<string> retorno = new List<string>();
                foreach (string refNFSe in declaracaoOrig.IBSCBS.gRefNFSe.refNFSe)
                {
                    retorno.Add(refNFSe);
                }
                valoresDest.IBSCBS.gRefNFSe.Items = retorno.ToArray();
            }

            // "1" to "4" map to the matching item and any other text to Item9.
            valoresDest.IBSCBS.tpEnteGov = TSRTCTpEnteGov.Item1;
            switch (declaracaoOrig.IBSCBS.tpEnteGov)
            {
                case "1":
                    valoresDest.IBSCBS.tpEnteGov = TSRTCTpEnteGov.Item1;
                    break;
                case "2":
                    valoresDest.IBSCBS.tpEnteGov = TSRTCTpEnteGov.Item2;
                    break;
                case "3":
                    valoresDest.IBSCBS.tpEnteGov = TSRTCTpEnteGov.Item3;
                    break;
                case "4":
                    valoresDest.IBSCBS.tpEnteGov = TSRTCTpEnteGov.Item4;
                    break;
                default:
                    valoresDest.IBSCBS.tpEnteGov = TSRTCTpEnteGov.Item9;
                    break;
            }


            // "0" to "3" map to the matching item and any other text to Item4.
            valoresDest.IBSCBS.indDest = TSRTCIndDest.Item0;
            switch (declaracaoOrig.IBSCBS.indDest)
            {
                case "0":
                    valoresDest.IBSCBS.indDest = TSRTCIndDest.Item0;
                    break;
                case "1":
                    valoresDest.IBSCBS.indDest = TSRTCIndDest.Item1;
                    break;
                case "2":
                    valoresDest.IBSCBS.indDest = TSRTCIndDest.Item2;
                    break;
                case "3":
                    valoresDest.IBSCBS.indDest = TSRTCIndDest.Item3;
                    break;
                default: // 4
                    valoresDest.IBSCBS.indDest = TSRTCIndDest.Item4;
                    break;
            }


            // Reading valores.trib throws if valores is null, so a block with IBSCBS but no
            // valores aborts the conversion.
            if (declaracaoOrig.IBSCBS.valores.trib != null)
            {
                if (declaracaoOrig.IBSCBS.valores.trib.gIBSCBS != null)
                {
                    nfsetipos.tcTrib origTrib = declaracaoOrig.IBSCBS.valores.trib;
                    if (string.IsNullOrEmpty(origTrib.gIBSCBS.CST))
                        nfsecomum.Log.WriteLine("Tag IBSCBS.valores.trib.gIBSCBS.CST não informada!");
                    valoresDest.IBSCBS.valores = new TCRTCInfoValoresIBSCBS();
                    valoresDest.IBSCBS.valores.trib = new nfse_giss_204_rtc.TCRTCInfoTributosIBSCBS();
                    valoresDest.IBSCBS.valores.trib.gIBSCBS = new TCRTCInfoTributosSitClas();

                    // MONTANDO gIBSCBS
                    valoresDest.IBSCBS.valores.trib.gIBSCBS.CST = origTrib.gIBSCBS.CST;
                    valoresDest.IBSCBS.valores.trib.gIBSCBS.cClassTrib = origTrib.gIBSCBS.cClassTrib;
                    // The incidence locality is the service's municipality code as text, the same
                    // code used for MunicipioIncidencia earlier.
                    valoresDest.IBSCBS.valores.cLocalidadeIncid = declaracaoOrig.Servico.CodigoMunicipio.ToString();

                    // A missing reducer is only logged; the request goes out without pRedutor.
                    if (declaracaoOrig.IBSCBS.valores.trib.gCompraGov == null || declaracaoOrig.IBSCBS.valores.trib.gCompraGov.pRedutor == null)
                        nfsecomum.Log.WriteLine("Tag obrigatória: IBSCBS.valores.trib.gCompraGov.pRedutor ");

                    if(declaracaoOrig.IBSCBS.valores.trib.gCompraGov != null && declaracaoOrig.IBSCBS.valores.trib.gCompraGov.pRedutor != null)
                        valoresDest.IBSCBS.valores.pRedutor = declaracaoOrig.IBSCBS.valores.trib.gCompraGov.pRedutor.ToString().Replace(",", ".");
                    // The base is the full service value, with any comma replaced by a dot.
                    valoresDest.IBSCBS.valores.vBC = declaracaoOrig.Servico.Valores.ValorServicos.ToString().Replace(",", ".");
                }
            }




            return valoresDest;
        }

        /// <summary>
        /// Rebuilds the send reply in one of three shapes, tested in order: a CodigoErro element
        /// gives a single message from the first code, message and correction; MensagemRetorno
        /// elements give one message each; otherwise the reply must carry NumeroLote,
        /// DataRecebimento and Protocolo. Any exception turns into the fixed E99 reply.
        /// </summary>
        private string ConverteEnviarLoteRpsResposta(string orig)
        {
            string resposta = "";
            XmlDocument origXml = new XmlDocument();
            XmlNodeList dataRecebimentoLote = null;
            XmlNodeList mensagemRetorno = null;
            XmlNodeList arqMensagemErro = null;
            XmlNodeList codigoErro = null;
            XmlNodeList correcaoErro = null;

            resposta = orig;

            try
            {
                origXml.LoadXml(resposta);
                dataRecebimentoLote = origXml.GetElementsByTagName("DataRecebimento", "*");
                mensagemRetorno = origXml.GetElementsByTagName("MensagemRetorno", "*");
                codigoErro = origXml.GetElementsByTagName("CodigoErro", "*");
                arqMensagemErro = origXml.GetElementsByTagName("MensagemErro", "*");
                correcaoErro = origXml.GetElementsByTagName("Correcao", "*");
                // Only the first CodigoErro, MensagemErro and Correcao are used even when the
                // reply holds several; an empty Correcao is left out.
                if (codigoErro != null && codigoErro.Count > 0)
                {
                    resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
                                        "<MensagemRetorno><Codigo>" + codigoErro[0].InnerText + "</Codigo>" +
                                        "<Mensagem>" + arqMensagemErro[0].InnerText + "</Mensagem>";
                    if ((correcaoErro != null) && (correcaoErro.Count > 0))
                    {
                        if (correcaoErro[0].InnerText != "")
                        {
                            resposta += "<Correcao>" + correcaoErro[0].InnerText + "</Correcao>";

                        }
                    }
                    resposta += "</MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
                }
                else
                {
                    if (mensagemRetorno != null && mensagemRetorno.Count > 0)
                    {
                        string listaMsgRetorno = "";
                        foreach (XmlNode msg in mensagemRetorno)
                        {
                            // Reads children by position: first is the code, second the message,
                            // third the optional correction; with fewer than two children Item
                            // returns null and the exception lands in the catch.
                            listaMsgRetorno = listaMsgRetorno + "<MensagemRetorno><Codigo>" + msg.ChildNodes.Item(0).InnerText + "</Codigo>" +
                                "<Mensagem>" + msg.ChildNodes.Item(1).InnerText + "</Mensagem>";
                            // Correcao is optional: a message without it has no third child node.
                            if ((msg.ChildNodes.Item(2) != null) && (msg.ChildNodes.Item(2).InnerText != ""))
                            {
                                listaMsgRetorno += "<Correcao>" + msg.ChildNodes.Item(2).InnerText + "</Correcao>";
                            }
                            listaMsgRetorno += "</MensagemRetorno>";
                        }
                        resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + listaMsgRetorno + "</ListaMensagemRetorno></EnviarLoteRpsResposta>";
                    }
                    else
                    {
                        // XmlNodeList indexing past the end returns null, so a reply missing any
                        // of these three elements throws here and becomes the E99 reply.
                        string numeroLote = origXml.GetElementsByTagName("NumeroLote", "*")[0].InnerText;
                        string protocoloResposta = origXml.GetElementsByTagName("Protocolo", "*")[0].InnerText;
                        resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                    "<NumeroLote>" + numeroLote +  "</NumeroLote>" +
                                    "<DataRecebimento>" + dataRecebimentoLote[0].InnerText + "</DataRecebimento>" +
                                    "<Protocolo>" + protocoloResposta + "</Protocolo>" +
                                    "</EnviarLoteRpsResposta>";
                    }
                }
            }
            catch (Exception erro)
            {
                // The full exception, including stack trace, goes to the log while the caller only
                // sees the generic E99 message.
                nfsecomum.Log.WriteLine("ERRO converteEnviarLoteRpsRespostaOrig(): " + erro.ToString());
                resposta =
                    "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        "<ListaMensagemRetorno>" +
                            "<MensagemRetorno>" +
                                "<Codigo>E99</Codigo>" +
                                "<Mensagem>Erro de exceção no plugin_giss204</Mensagem>" +
                                "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                            "</MensagemRetorno>" +
                        "</ListaMensagemRetorno>" +
                    "</EnviarLoteRpsResposta>";
            }
            return resposta;
        }

        /// <summary>
        /// Copies the provider identity and protocol onto the service's query type; no other fields
        /// are sent.
        /// </summary>
        public ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(nfsetipos.BeltaroConsultarLoteRpsEnvio orig)
        {
            ConsultarLoteRpsEnvio dest = new ConsultarLoteRpsEnvio();

            // Prestador Info
            // Type: tcIdentificacaoPessoaEmpresa
            // Namespace: http://www.abrasf.org.br/nfse.xsd
            dest.Prestador = new nfse_giss_204_rtc.tcIdentificacaoPessoaEmpresa();
            dest.Prestador.CpfCnpj = new nfse_giss_204_rtc.tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;

            dest.Protocolo = orig.ConsultarLoteRpsEnvio.Protocolo;
            return dest;
        }


        /// <summary>
        /// Copies the provider identity and the RPS number, series and type onto the service's
        /// lookup type.
        /// </summary>
        public nfse_giss_204_rtc.ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(nfsetipos.BeltaroConsultarNfseRpsEnvio orig)
        {
            nfse_giss_204_rtc.ConsultarNfseRpsEnvio dest = new ConsultarNfseRpsEnvio();

            //Prestador
            dest.Prestador = new tcIdentificacaoPessoaEmpresa();
            dest.Prestador.CpfCnpj = new tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal;

            dest.IdentificacaoRps = new tcIdentificacaoRps();
            dest.IdentificacaoRps.Numero = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero;
            dest.IdentificacaoRps.Serie = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie;
            dest.IdentificacaoRps.Tipo = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo;

            return dest;
        }

        /// <summary>
        /// Copies provider, number range and page onto the service's range query type.
        /// </summary>
        public nfse_giss_204_rtc.ConsultarNfseFaixaEnvio ConverteConsultarNfseEnvio(nfsetipos.BeltaroConsultarNfseEnvio orig)
        {
            nfse_giss_204_rtc.ConsultarNfseFaixaEnvio dest = new ConsultarNfseFaixaEnvio();

            dest.Prestador = new tcIdentificacaoPessoaEmpresa();
            dest.Prestador.CpfCnpj = new tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarNfseFaixaEnvio.Prestador.InscricaoMunicipal;

            dest.Faixa = new ConsultarNfseFaixaEnvioFaixa();
            dest.Faixa.NumeroNfseInicial = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial;
            dest.Faixa.NumeroNfseFinal = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal;
            dest.Pagina = orig.ConsultarNfseFaixaEnvio.Pagina;
            return dest;
        }

        /// <summary>
        /// Maps the cancellation request onto the service's type, shortening long NFS-e numbers
        /// first; an exception from the number parse or from missing nested objects leaves
        /// BeltaroCancelarNfse unhandled.
        /// </summary>
        public CancelarNfseEnvio ConverteCancelarNfseEnvio(nfsetipos.BeltaroCancelarNfseEnvio orig)
        {
            string numero = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;

            // For a trimmed length over 11, the first four characters are dropped and the rest
            // parsed as Int64, which also removes leading zeros: "202400000000123" becomes "123".
            // Non-digit text throws FormatException; numbers of 11 characters or fewer pass
            // unchanged.
            if (numero.Trim().Length > 11) // O número é maior que o limite, retira o ano.
            {
                numero = Int64.Parse(numero.Substring(4)).ToString();
            }

            CancelarNfseEnvio dest = new CancelarNfseEnvio();
            dest.Pedido = new tcPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento = new tcInfPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento.Id = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.Id;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new tcIdentificacaoNfse();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new tcCpfCnpj();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType1.Cnpj : ItemChoiceType1.Cpf;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = numero;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento;
            return dest;

        }



        /// <summary>
        /// A reply with any Numero element counts as success and is answered from the request's own
        /// data through MontaRetCancelamento; otherwise each MensagemRetorno is copied with its
        /// first two children. Any exception gives the fixed E99 reply.
        /// </summary>
        public string ConverteCancelarNfseResposta(string orig, nfsetipos.BeltaroCancelarNfseEnvio envio)
        {
            string resposta = "";
            
            try
            {
                XmlDocument origXml = new XmlDocument();

                XmlNodeList resp = null;
                origXml.LoadXml(orig);
                {
                    resp = origXml.GetElementsByTagName("Numero", "*");
                    // Only the success shape starts with an XML declaration; error shapes have
                    // none.
                    if (resp != null && resp.Count > 0)
                    {
                        resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                                   "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                        MontaRetCancelamento(orig, envio) +
                                   "</CancelarNfseResposta>";
                    }
                    else
                    {
                        XmlNodeList mensagemRetorno = origXml.GetElementsByTagName("MensagemRetorno", "*");
                        XmlNodeList codigo = origXml.GetElementsByTagName("Codigo", "*");
                        // Reading the first Codigo throws when the reply has none, which sends
                        // replies without any code to the E99 catch even if they hold messages.
                        String codigoAux = codigo[0].InnerText;
                        

                        String listaMsgRetorno = "";
                        // Each MensagemRetorno gives its own Codigo (first child) and Mensagem
                        // (second child).
                        foreach (XmlNode msg in mensagemRetorno)
                        {
                            codigoAux = msg.ChildNodes.Item(0).InnerText;
                            // An empty code becomes E99 so every returned message carries a code.
                            if (codigoAux == null || codigoAux.Equals(""))
                            {
                                codigoAux = "E99";
                            }
                            listaMsgRetorno = listaMsgRetorno + "<MensagemRetorno><Codigo>" + codigoAux + "</Codigo>" +
                            "<Mensagem>" + msg.ChildNodes.Item(1).InnerText + "</Mensagem></MensagemRetorno>";
                        }
                        resposta = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + listaMsgRetorno + "</ListaMensagemRetorno></CancelarNfseResposta>";
                    }
                }

            }
            catch
            {
                nfsecomum.Log.WriteLine("Nota com erro 2: catch");
                resposta = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_giss204</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></CancelarNfseResposta>";
            }

            return resposta;
        }

        /// <summary>
        /// Builds the cancellation confirmation entirely from the original request plus the local
        /// clock, using the untrimmed NFS-e number; nothing comes from the service's reply.
        /// </summary>
        public string MontaRetCancelamento (string respPrefeitura, nfsetipos.BeltaroCancelarNfseEnvio envio)
        {
            string NumeroNota = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            string CpfCnpjPrestador = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            string tagCpfCnpj = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? "Cnpj" : "Cpf";
            // Local time without offset, in the pattern year-month-dayThour:minute:second.
            string dataHora = System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            string retorno = "<RetCancelamento>" +
                                "<NfseCancelamento versao=\"2.01\">" +
                                    "<Confirmacao>" +
                                        "<Pedido>" +
                                            "<InfPedidoCancelamento>" +
                                                "<IdentificacaoNfse>" +
                                                    "<Numero>" + NumeroNota + "</Numero>" +
                                                    "<CpfCnpj>" +
                                                        "<" + tagCpfCnpj + ">" + CpfCnpjPrestador + "</" + tagCpfCnpj + ">" +
                                                    "</CpfCnpj>" +
                                                    "<InscricaoMunicipal>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal + "</InscricaoMunicipal>" +
                                                    "<CodigoMunicipio>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio.ToString() + "</CodigoMunicipio>" +
                                                "</IdentificacaoNfse>" +
                                                "<CodigoCancelamento>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento + "</CodigoCancelamento>" +
                                            "</InfPedidoCancelamento>" +
                                        "</Pedido>" +
                                        "<DataHora>" + dataHora + "</DataHora>" +
                                    "</Confirmacao>" +
                               "</NfseCancelamento>" +
                            "</RetCancelamento>";
            return retorno;

        }


        /// <summary>
        /// Copies code, message and correction from a deserialized message list into the caller's
        /// list, sizing the array to match; a null or empty source leaves dest unchanged, and dest
        /// itself must not be null.
        /// </summary>
        private void ConverteListaMensagemRetorno(nfse_giss_204_rtc.ListaMensagemRetorno orig, nfsetipos.ListaMensagemRetorno dest)
        {
            if (orig.MensagemRetorno == null || orig.MensagemRetorno.Length <= 0)
                return;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];
            for (int i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();
                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
                dest.MensagemRetorno[i].Correcao = orig.MensagemRetorno[i].Correcao;
            }
        }

        /// <summary>
        /// Same copy as the plain message list, plus each message's RPS number, series and type, so
        /// every source message must carry IdentificacaoRps or the copy throws.
        /// </summary>
        private void ConverteListaMensagemRetornoLote(nfse_giss_204_rtc.ListaMensagemRetornoLote orig, nfsetipos.ListaMensagemRetornoLote dest)
        {
            if (orig.MensagemRetorno == null || orig.MensagemRetorno.Length <= 0)
                return;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetornoLote[orig.MensagemRetorno.Length];
            for (int i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetornoLote();
                dest.MensagemRetorno[i].IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
                dest.MensagemRetorno[i].IdentificacaoRps.Numero = orig.MensagemRetorno[i].IdentificacaoRps.Numero;
                dest.MensagemRetorno[i].IdentificacaoRps.Serie = orig.MensagemRetorno[i].IdentificacaoRps.Serie;
                dest.MensagemRetorno[i].IdentificacaoRps.Tipo = orig.MensagemRetorno[i].IdentificacaoRps.Tipo;
                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
            }
        }




        /// <summary>
        /// Success needs both a Numero and a CompNfse element; the answer reports Situacao 4 with
        /// one CompNfse built from the first NFS-e number, verification code and emission date and
        /// the first RPS identification. Otherwise any MensagemRetorno becomes one E97 message; any
        /// exception gives the E99 reply with Situacao 1.
        /// </summary>
        public string ConverteConsultarLoteRpsResposta(string respPref, nfsetipos.BeltaroConsultarLoteRpsEnvio envio)
        {
            string resposta = "";
            try
            {
                XmlDocument respPrefeitura = new XmlDocument();
                
                respPrefeitura.LoadXml(respPref);

                XmlNodeList resp = null;
                XmlNodeList respData = respPrefeitura.GetElementsByTagName("DataEmissao", "*");
                XmlNodeList respNumero = respPrefeitura.GetElementsByTagName("Numero", "*");
                XmlNodeList respCompNfse = respPrefeitura.GetElementsByTagName("CompNfse", "*");
                XmlNodeList respIdRps = respPrefeitura.GetElementsByTagName("IdentificacaoRps", "*");
                XmlNodeList respCodigoVerificacao = respPrefeitura.GetElementsByTagName("CodigoVerificacao", "*");
                String respListaMsgRetorno = "";

                string respSituacao = "";

                if (respNumero != null && respNumero.Count > 0 && respCompNfse.Count > 0)
                {
                    // Values come from the first matching element in document order, so the first
                    // Numero must be the NFS-e number; Tipo and Status are fixed to 1 and
                    // Competencia repeats the emission date.
                    resposta =
                        "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<Situacao>4</Situacao>" +
                            "<ListaNfse>" +
                                "<CompNfse>" +
                                    "<Nfse>" +
                                        "<InfNfse>" +
                                            "<Numero>" + respNumero[0].InnerText + "</Numero>" +
                                            "<CodigoVerificacao>" + respCodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                                            "<DataEmissao>" + respData[0].InnerText + "</DataEmissao>" +
                                            "<DeclaracaoPrestacaoServico>" +
                                            "<InfDeclaracaoPrestacaoServico>" +
                                                "<Rps>" +
                                                    "<IdentificacaoRps>" +
                                                        "<Numero>" + respIdRps[0].ChildNodes[0].InnerText + "</Numero>" +
                                                        "<Serie>" + respIdRps[0].ChildNodes[1].InnerText + "</Serie>" +
                                                        "<Tipo>1</Tipo>" +
                                                    "</IdentificacaoRps>" +
                                                    "<DataEmissao>" + respData[0].InnerText + "</DataEmissao>" +
                                                    "<Status>1</Status>" +
                                                "</Rps>" +
                                                "<Competencia>" + respData[0].InnerText + "</Competencia>" +
                                            "</InfDeclaracaoPrestacaoServico>" +
                                        "</DeclaracaoPrestacaoServico>" +
                                    "</InfNfse>" +
                                "</Nfse>" +
                            "</CompNfse>" +
                        "</ListaNfse>" +
                    "</ConsultarLoteRpsResposta>";
                }
                else
                {
                    // Only the first Mensagem is reported, always under code E97, however many
                    // messages the reply holds.
                    resp = respPrefeitura.GetElementsByTagName("MensagemRetorno", "*");
                    if (resp.Count > 0)
                    {
                        nfsecomum.Log.WriteLine("Erro consultar lotes");
                        XmlNodeList mensagem = respPrefeitura.GetElementsByTagName("Mensagem", "*");
                        XmlNodeList situacao = respPrefeitura.GetElementsByTagName("Situacao", "*");
                        // Situacao comes from the reply when present, else "1"; it is set only
                        // inside this branch, so a reply with neither NFS-e nor messages yields an
                        // empty Situacao and an empty message list.
                        respSituacao = (situacao.Count > 0) ? situacao[0].InnerText : "1";
                        respListaMsgRetorno = "<MensagemRetorno><Codigo>E97</Codigo>" +
                        "<Mensagem>" + mensagem[0].InnerText +
                            "</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                                "</MensagemRetorno>";
                    }
                    // This shape is what BeltaroEnviarLoteRpsSincrono treats as not ready, since
                    // it lacks "<CompNfse>".
                    resposta = "<ConsultarLoteRpsResposta " +
                        "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        "<Situacao>" + respSituacao + "</Situacao><ListaMensagemRetorno>" + respListaMsgRetorno + "</ListaMensagemRetorno></ConsultarLoteRpsResposta>";
                }
            }
            catch (Exception erro)
            {
                nfsecomum.Log.WriteLine("Nota com erro 2: catch " + erro.Message);
                resposta = "<ConsultarLoteRpsResposta " +
               "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                    "<Situacao>1</Situacao>" +
                        "<ListaMensagemRetorno>" +
                            "<MensagemRetorno>" +
                                "<Codigo>E99</Codigo>" +
                                    "<Mensagem>Erro de exceção no plugin_giss204</Mensagem>" +
                                    "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                                "</MensagemRetorno>" +
                            "</ListaMensagemRetorno>" +
                        "</ConsultarLoteRpsResposta>";
            }
            return resposta;
        }


        /// <summary>
        /// Any Numero element counts as a found NFS-e, and the answer mirrors the lot-query success
        /// shape under ConsultarNfseRpsResposta; otherwise messages are copied, or E999 is used
        /// when the reply has no ListaMensagemRetorno.
        /// </summary>
        public string ConverteConsultarNfseRpsResposta(string respPref, nfsetipos.BeltaroConsultarNfseRpsEnvio envio)
        {
            string resposta = "";

            try
            {
                XmlDocument respPrefeitura = new XmlDocument();
                respPrefeitura.LoadXml(respPref);
                XmlNodeList arqMensagem = respPrefeitura.GetElementsByTagName("ListaMensagemRetorno", "*");
                XmlNodeList respData = respPrefeitura.GetElementsByTagName("DataEmissao", "*");
                XmlNodeList respNumero = respPrefeitura.GetElementsByTagName("Numero", "*");
                XmlNodeList respCodigoVerificacao = respPrefeitura.GetElementsByTagName("CodigoVerificacao", "*");
                XmlNodeList respIdRps = respPrefeitura.GetElementsByTagName("IdentificacaoRps", "*");
                String respListaMsgRetorno = "";

                // The RPS number and series are the first two child nodes of the first
                // IdentificacaoRps, so a reply where that element's children come in another order
                // would swap them.
                if (respNumero != null && respNumero.Count > 0)
                {
                    resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                    "<CompNfse>" +
                                        "<Nfse>" +
                                            "<InfNfse>" +
                                                "<Numero>" + respNumero[0].InnerText + "</Numero>" +
                                                "<CodigoVerificacao>" + respCodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                                                "<DataEmissao>" + respData[0].InnerText + "</DataEmissao>" +
                                                "<DeclaracaoPrestacaoServico>" +
                                                "<InfDeclaracaoPrestacaoServico>" +
                                                    "<Rps>" +
                                                        "<IdentificacaoRps>" +
                                                            "<Numero>" + respIdRps[0].ChildNodes[0].InnerText + "</Numero>" +
                                                            "<Serie>" + respIdRps[0].ChildNodes[1].InnerText + "</Serie>" +
                                                            "<Tipo>1</Tipo>" +
                                                        "</IdentificacaoRps>" +
                                                        "<DataEmissao>" + respData[0].InnerText + "</DataEmissao>" +
                                                        "<Status>1</Status>" +
                                                    "</Rps>" +
                                                    "<Competencia>" + respData[0].InnerText + "</Competencia>" +
                                                "</InfDeclaracaoPrestacaoServico>" +
                                            "</DeclaracaoPrestacaoServico>" +
                                        "</InfNfse>" +
                                    "</Nfse>" +
                                "</CompNfse>" +
                            "</ConsultarNfseRpsResposta>";
                }
                else
                {
                    // A reply with neither Numero nor ListaMensagemRetorno is reported as empty so
                    // the caller can retry.
                    if (arqMensagem.Count == 0)
                    {
                        respListaMsgRetorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Resposta da Prefeitura vazia</Mensagem>" +
                                "<Correcao>A resposta da prefeitura está vazia. Tente efetuar a consulta novamente.</Correcao></MensagemRetorno>";
                    }
                    else
                    {
                        // Codes and messages are paired by index across the whole reply; more
                        // Codigo than Mensagem elements makes mensagem[i] null and the exception
                        // ends in the catch.
                        XmlNodeList codigo = respPrefeitura.GetElementsByTagName("Codigo", "*");
                        XmlNodeList mensagem = respPrefeitura.GetElementsByTagName("Mensagem", "*");
                        for (int i = 0; i < codigo.Count; i++)
                        {
                            respListaMsgRetorno = respListaMsgRetorno + "<MensagemRetorno><Codigo>" + codigo[i].InnerText + "</Codigo>" +
                                    "<Mensagem>" + mensagem[i].InnerText + "</Mensagem></MensagemRetorno>";
                        }
                    }

                    resposta = "<ConsultarNfseRpsResposta " +
                    "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
                        respListaMsgRetorno + "</ListaMensagemRetorno></ConsultarNfseRpsResposta>";
                }

            }
            catch (Exception erro)
            {
                nfsecomum.Log.WriteLine("Nota com erro 2: catch " + erro.Message);
                // The exception message is appended directly after the fixed text in Mensagem,
                // with no separator.
                resposta = "<ConsultarNfseRpsResposta " + "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
               "<MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_giss204" + erro.Message +

                "</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseRpsResposta>";
            }
            return resposta;
        }

        public string ConverteConsultarNfseResposta(string respPref, nfsetipos.BeltaroConsultarNfseEnvio envio)
        {
            string resposta = "";

            try
            {
                // The RPS number comes from a local file, lotes/<CNPJ>.<first NFS-e number>. Its
                // first line is read as the RPS number, and a missing file lands in the catch as
                // E99.
                string idEnvio = envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item + "." + envio.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial;
                // Relative to the current directory; the reader is opened before the reply is
                // parsed, so a missing file fails even for a valid reply.
                StreamReader arqEnvio = new System.IO.StreamReader(Path.Combine("lotes", idEnvio));
                string NumeroRps = arqEnvio.ReadLine();
                arqEnvio.Close();
                XmlDocument respPrefeitura = new XmlDocument();
                XmlNodeList resp = null;
                XmlNodeList respData = null;
                XmlNodeList respNumero = null;
                XmlNodeList respCodigoVerificacao = null;
                respPrefeitura.LoadXml(respPref);

                respData = respPrefeitura.GetElementsByTagName("DataEmissao", "*");
                respNumero = respPrefeitura.GetElementsByTagName("Numero", "*");
                respCodigoVerificacao = respPrefeitura.GetElementsByTagName("CodigoVerificacao", "*");
                String respListaMsgRetorno = "";

                // On success the RPS number comes from the file and the series is fixed to "E".
                if (respNumero != null && respNumero.Count > 0)
                {
                    resposta =
                         "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<ListaNfse>" +
                                "<CompNfse>" +
                                    "<Nfse>" +
                                        "<InfNfse>" +
                                            "<Numero>" + respNumero[0].InnerText + "</Numero>" +
                                            "<CodigoVerificacao>" + respCodigoVerificacao[0].InnerText + "</CodigoVerificacao>" +
                                            "<DataEmissao>" + respData[0].InnerText + "</DataEmissao>" +
                                            "<DeclaracaoPrestacaoServico>" +
                                                "<InfDeclaracaoPrestacaoServico>" +
                                                    "<Rps>" +
                                                        "<IdentificacaoRps>" +
                                                            "<Numero>" + NumeroRps + "</Numero>" +
                                                            "<Serie>E</Serie>" +
                                                            "<Tipo>1</Tipo>" +
                                                        "</IdentificacaoRps>" +
                                                        "<DataEmissao>" + respData[0].InnerText + "</DataEmissao>" +
                                                        "<Status>1</Status>" +
                                                    "</Rps>" +
                                                    "<Competencia>" + respData[0].InnerText + "</Competencia>" +
                                                "</InfDeclaracaoPrestacaoServico>" +
                                            "</DeclaracaoPrestacaoServico>" +
                                        "</InfNfse>" +
                                    "</Nfse>" +
                                "</CompNfse>" +
                            "</ListaNfse>" +
                            "</ConsultarNfseFaixaResposta>";
                }
                else
                {
                    if ((respNumero == null) || (respNumero.Count == 0))
                    {
                        // When the reply has no MensagemRetorno, the E999 entry is written first
                        // and any Codigo elements found are still appended after it.
                        resp = respPrefeitura.GetElementsByTagName("MensagemRetorno", "*");
                        if (resp.Count == 0)
                        {
                            respListaMsgRetorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Resposta da Prefeitura retornada vazia</Mensagem>" +
                                "<Correcao>Verefique se os campos enviados estão com o número corretos de caracteres a ser enviados!</Correcao></MensagemRetorno>";
                        }
                        XmlNodeList codigo = respPrefeitura.GetElementsByTagName("Codigo", "*");
                        XmlNodeList mensagem = respPrefeitura.GetElementsByTagName("Mensagem", "*");
                        // Code and message are paired by index; the correction is read from the
                        // code's own message, and is empty where that message has none.
                        for (int i = 0; i < codigo.Count; i++)
                        {
                            XmlNodeList correcao = ((XmlElement)codigo[i].ParentNode).GetElementsByTagName("Correcao", "*");
                            respListaMsgRetorno = respListaMsgRetorno + "<MensagemRetorno><Codigo>" + codigo[i].InnerText + "</Codigo>" +
                                "<Mensagem>" + mensagem[i].InnerText + "</Mensagem><Correcao>" + (correcao.Count > 0 ? correcao[0].InnerText : "") + "</Correcao></MensagemRetorno>";
                            nfsecomum.Log.WriteLine("RESP " + respListaMsgRetorno);
                        }
                    }
                    else
                    {
                        respListaMsgRetorno = "<MensagemRetorno><Codigo>E999</Codigo><Mensagem>Lote ainda não processado.</Mensagem>" +
                                "<Correcao>Realize a Consulta do Lote mais tarde!</Correcao></MensagemRetorno>";
                    }
                    resposta = "<ConsultarNfseFaixaResposta " +
                    "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
                        respListaMsgRetorno + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
                }

            }
            catch (Exception erro)
            {
                nfsecomum.Log.WriteLine("Nota com erro 2: catch " + erro.Message);
                resposta = "<ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
               "<MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_giss204" + erro.Message +

                "</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
            }

            return resposta;
        }

        /// <summary>
        /// Exact, case-sensitive match on the dotted form "NN.NN"; any text not in the chain, such
        /// as "0101" or " 01.01", gets Item0101, and null throws NullReferenceException.
        /// </summary>
        public nfse_giss_204_rtc.tsItemListaServico RetornItemLista(string itemlista)
        {
            if (itemlista.Equals("01.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0101;
            else if (itemlista.Equals("01.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0102;
            else if (itemlista.Equals("01.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0103;
            else if (itemlista.Equals("01.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0104;
            else if (itemlista.Equals("01.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0105;
            else if (itemlista.Equals("01.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0106;
            else if (itemlista.Equals("01.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0107;
            else if (itemlista.Equals("01.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0108;
            else if (itemlista.Equals("02.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0201;
            else if (itemlista.Equals("03.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0302;
            else if (itemlista.Equals("03.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0303;
            else if (itemlista.Equals("03.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0304;
            else if (itemlista.Equals("03.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0305;
            else if (itemlista.Equals("04.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0401;
            else if (itemlista.Equals("04.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0402;
            else if (itemlista.Equals("04.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0403;
            else if (itemlista.Equals("04.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0404;
            else if (itemlista.Equals("04.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0405;
            else if (itemlista.Equals("04.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0406;
            else if (itemlista.Equals("04.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0407;
            else if (itemlista.Equals("04.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0408;
            else if (itemlista.Equals("04.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0409;
            else if (itemlista.Equals("04.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0410;
            else if (itemlista.Equals("04.11"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0411;
            else if (itemlista.Equals("04.12"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0412;
            else if (itemlista.Equals("04.13"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0413;
            else if (itemlista.Equals("04.14"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0414;
            else if (itemlista.Equals("04.15"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0415;
            else if (itemlista.Equals("04.16"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0416;
            else if (itemlista.Equals("04.17"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0417;
            else if (itemlista.Equals("04.18"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0418;
            else if (itemlista.Equals("04.19"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0419;
            else if (itemlista.Equals("04.20"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0420;
            else if (itemlista.Equals("04.21"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0421;
            else if (itemlista.Equals("04.22"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0422;
            else if (itemlista.Equals("04.23"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0423;
            else if (itemlista.Equals("05.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0501;
            else if (itemlista.Equals("05.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0502;
            else if (itemlista.Equals("05.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0503;
            else if (itemlista.Equals("05.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0504;
            else if (itemlista.Equals("05.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0505;
            else if (itemlista.Equals("05.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0506;
            else if (itemlista.Equals("05.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0507;
            else if (itemlista.Equals("05.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0508;
            else if (itemlista.Equals("05.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0509;
            else if (itemlista.Equals("06.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0601;
            else if (itemlista.Equals("06.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0602;
            else if (itemlista.Equals("06.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0603;
            else if (itemlista.Equals("06.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0604;
            else if (itemlista.Equals("06.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0605;
            else if (itemlista.Equals("07.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0701;
            else if (itemlista.Equals("07.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0702;
            else if (itemlista.Equals("07.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0703;
            else if (itemlista.Equals("07.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0704;
            else if (itemlista.Equals("07.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0705;
            else if (itemlista.Equals("07.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0706;
            else if (itemlista.Equals("07.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0707;
            else if (itemlista.Equals("07.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0708;
            else if (itemlista.Equals("07.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0709;
            else if (itemlista.Equals("07.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0710;
            else if (itemlista.Equals("07.11"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0711;
            else if (itemlista.Equals("07.12"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0712;
            else if (itemlista.Equals("07.13"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0713;
            else if (itemlista.Equals("07.16"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0716;
            else if (itemlista.Equals("07.17"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0717;
            else if (itemlista.Equals("07.18"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0718;
            else if (itemlista.Equals("07.19"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0719;
            else if (itemlista.Equals("07.20"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0720;
            else if (itemlista.Equals("07.21"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0721;
            else if (itemlista.Equals("07.22"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0722;
            else if (itemlista.Equals("08.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0801;
            else if (itemlista.Equals("08.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0802;
            else if (itemlista.Equals("09.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0901;
            else if (itemlista.Equals("09.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0902;
            else if (itemlista.Equals("09.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item0903;
            else if (itemlista.Equals("10.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1001;
            else if (itemlista.Equals("10.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1002;
            else if (itemlista.Equals("10.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1003;
            else if (itemlista.Equals("10.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1004;
            else if (itemlista.Equals("10.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1005;
            else if (itemlista.Equals("10.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1006;
            else if (itemlista.Equals("10.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1007;
            else if (itemlista.Equals("10.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1008;
            else if (itemlista.Equals("10.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1009;
            else if (itemlista.Equals("10.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1010;
            else if (itemlista.Equals("11.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1101;
            else if (itemlista.Equals("11.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1102;
            else if (itemlista.Equals("11.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1103;
            else if (itemlista.Equals("11.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1104;
            else if (itemlista.Equals("12.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1201;
            else if (itemlista.Equals("12.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1202;
            else if (itemlista.Equals("12.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1203;
            else if (itemlista.Equals("12.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1204;
            else if (itemlista.Equals("12.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1205;
            else if (itemlista.Equals("12.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1206;
            else if (itemlista.Equals("12.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1207;
            else if (itemlista.Equals("12.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1208;
            else if (itemlista.Equals("12.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1209;
            else if (itemlista.Equals("12.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1210;
            else if (itemlista.Equals("12.11"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1211;
            else if (itemlista.Equals("12.12"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1212;
            else if (itemlista.Equals("12.13"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1213;
            else if (itemlista.Equals("12.14"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1214;
            else if (itemlista.Equals("12.15"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1215;
            else if (itemlista.Equals("12.16"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1216;
            else if (itemlista.Equals("12.17"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1217;
            else if (itemlista.Equals("13.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1302;
            else if (itemlista.Equals("13.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1303;
            else if (itemlista.Equals("13.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1304;
            else if (itemlista.Equals("13.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1305;
            else if (itemlista.Equals("14.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1401;
            else if (itemlista.Equals("14.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1402;
            else if (itemlista.Equals("14.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1403;
            else if (itemlista.Equals("14.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1404;
            else if (itemlista.Equals("14.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1405;
            else if (itemlista.Equals("14.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1406;
            else if (itemlista.Equals("14.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1407;
            else if (itemlista.Equals("14.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1408;
            else if (itemlista.Equals("14.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1409;
            else if (itemlista.Equals("14.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1410;
            else if (itemlista.Equals("14.11"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1411;
            else if (itemlista.Equals("14.12"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1412;
            else if (itemlista.Equals("14.13"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1413;
            else if (itemlista.Equals("15.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1501;
            else if (itemlista.Equals("15.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1502;
            else if (itemlista.Equals("15.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1503;
            else if (itemlista.Equals("15.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1504;
            else if (itemlista.Equals("15.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1505;
            else if (itemlista.Equals("15.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1506;
            else if (itemlista.Equals("15.07"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1507;
            else if (itemlista.Equals("15.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1508;
            else if (itemlista.Equals("15.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1509;
            else if (itemlista.Equals("15.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1510;
            else if (itemlista.Equals("15.11"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1511;
            else if (itemlista.Equals("15.12"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1512;
            else if (itemlista.Equals("15.13"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1513;
            else if (itemlista.Equals("15.14"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1514;
            else if (itemlista.Equals("15.15"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1515;
            else if (itemlista.Equals("15.16"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1516;
            else if (itemlista.Equals("15.17"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1517;
            else if (itemlista.Equals("15.18"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1518;
            else if (itemlista.Equals("16.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1601;
            else if (itemlista.Equals("17.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1701;
            else if (itemlista.Equals("17.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1702;
            else if (itemlista.Equals("17.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1703;
            else if (itemlista.Equals("17.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1704;
            else if (itemlista.Equals("17.05"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1705;
            else if (itemlista.Equals("17.06"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1706;
            else if (itemlista.Equals("17.08"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1708;
            else if (itemlista.Equals("17.09"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1709;
            else if (itemlista.Equals("17.10"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1710;
            else if (itemlista.Equals("17.11"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1711;
            else if (itemlista.Equals("17.12"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1712;
            else if (itemlista.Equals("17.13"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1713;
            else if (itemlista.Equals("17.14"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1714;
            else if (itemlista.Equals("17.15"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1715;
            else if (itemlista.Equals("17.16"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1716;
            else if (itemlista.Equals("17.17"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1717;
            else if (itemlista.Equals("17.18"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1718;
            else if (itemlista.Equals("17.19"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1719;
            else if (itemlista.Equals("17.20"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1720;
            else if (itemlista.Equals("17.21"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1721;
            else if (itemlista.Equals("17.22"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1722;
            else if (itemlista.Equals("17.23"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1723;
            else if (itemlista.Equals("17.24"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1724;
            else if (itemlista.Equals("18.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1801;
            else if (itemlista.Equals("19.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item1901;
            else if (itemlista.Equals("20.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2001;
            else if (itemlista.Equals("20.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2002;
            else if (itemlista.Equals("20.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2003;
            else if (itemlista.Equals("21.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2101;
            else if (itemlista.Equals("22.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2201;
            else if (itemlista.Equals("23.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2301;
            else if (itemlista.Equals("24.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2401;
            else if (itemlista.Equals("25.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2501;
            else if (itemlista.Equals("25.02"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2502;
            else if (itemlista.Equals("25.03"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2503;
            else if (itemlista.Equals("25.04"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2504;
            else if (itemlista.Equals("26.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2601;
            else if (itemlista.Equals("27.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2701;
            else if (itemlista.Equals("28.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2801;
            else if (itemlista.Equals("29.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item2901;
            else if (itemlista.Equals("30.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3001;
            else if (itemlista.Equals("31.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3101;
            else if (itemlista.Equals("32.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3201;
            else if (itemlista.Equals("33.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3301;
            else if (itemlista.Equals("34.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3401;
            else if (itemlista.Equals("35.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3501;
            else if (itemlista.Equals("36.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3601;
            else if (itemlista.Equals("37.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3701;
            else if (itemlista.Equals("38.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3801;
            else if (itemlista.Equals("39.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item3901;
            else if (itemlista.Equals("40.01"))
                return nfse_giss_204_rtc.tsItemListaServico.Item4001;
            // Fallback for every unmatched code, so an unknown item is sent as 01.01 rather than
            // rejected.
            return nfse_giss_204_rtc.tsItemListaServico.Item0101;
        }

        /// <summary>
        /// Upper-cases the input before each comparison, so "sp" and "Sp" both give SP; null
        /// throws.
        /// </summary>
        public nfse_giss_204_rtc.tsUf SelecionaUF(string estado)
        {

            if ((estado.ToUpper().Equals("AC")))
                return nfse_giss_204_rtc.tsUf.AC;
            else if ((estado.ToUpper().Equals("AL")))
                return nfse_giss_204_rtc.tsUf.AL;
            else if ((estado.ToUpper().Equals("AM")))
                return nfse_giss_204_rtc.tsUf.AM;
            else if ((estado.ToUpper().Equals("AP")))
                return nfse_giss_204_rtc.tsUf.AP;
            else if ((estado.ToUpper().Equals("BA")))
                return nfse_giss_204_rtc.tsUf.BA;
            else if ((estado.ToUpper().Equals("CE")))
                return nfse_giss_204_rtc.tsUf.CE;
            else if ((estado.ToUpper().Equals("DF")))
                return nfse_giss_204_rtc.tsUf.DF;
            else if ((estado.ToUpper().Equals("ES")))
                return nfse_giss_204_rtc.tsUf.ES;
            else if ((estado.ToUpper().Equals("GO")))
                return nfse_giss_204_rtc.tsUf.GO;
            else if ((estado.ToUpper().Equals("MA")))
                return nfse_giss_204_rtc.tsUf.MA;
            else if ((estado.ToUpper().Equals("MG")))
                return nfse_giss_204_rtc.tsUf.MG;
            else if ((estado.ToUpper().Equals("MS")))
                return nfse_giss_204_rtc.tsUf.MS;
            else if ((estado.ToUpper().Equals("MT")))
                return nfse_giss_204_rtc.tsUf.MT;
            else if ((estado.ToUpper().Equals("PA")))
                return nfse_giss_204_rtc.tsUf.PA;
            else if ((estado.ToUpper().Equals("PB")))
                return nfse_giss_204_rtc.tsUf.PB;
            else if ((estado.ToUpper().Equals("PE")))
                return nfse_giss_204_rtc.tsUf.PE;
            else if ((estado.ToUpper().Equals("PI")))
                return nfse_giss_204_rtc.tsUf.PI;
            else if ((estado.ToUpper().Equals("PR")))
                return nfse_giss_204_rtc.tsUf.PR;
            else if ((estado.ToUpper().Equals("RJ")))
                return nfse_giss_204_rtc.tsUf.RJ;
            else if ((estado.ToUpper().Equals("RN")))
                return nfse_giss_204_rtc.tsUf.RN;
            else if ((estado.ToUpper().Equals("RO")))
                return nfse_giss_204_rtc.tsUf.RO;
            else if ((estado.ToUpper().Equals("RR")))
                return nfse_giss_204_rtc.tsUf.RR;
            else if ((estado.ToUpper().Equals("RS")))
                return nfse_giss_204_rtc.tsUf.RS;
            else if ((estado.ToUpper().Equals("SC")))
                return nfse_giss_204_rtc.tsUf.SC;
            else if ((estado.ToUpper().Equals("SE")))
                return nfse_giss_204_rtc.tsUf.SE;
            else if ((estado.ToUpper().Equals("SP")))
                return nfse_giss_204_rtc.tsUf.SP;
            else if ((estado.ToUpper().Equals("TO")))
                return nfse_giss_204_rtc.tsUf.TO;
            // Any text that is not one of the listed codes, including full state names, is sent as
            // DF.
            return nfse_giss_204_rtc.tsUf.DF;
        }



        //Método de comunicação
        private string Transmite(String url,
                 X509Certificate2 certificado,
                 string operacao, string soap)
        {
            // Posts the envelope and returns the whole reply body as a string; GetResponse throws
            // WebException for error HTTP statuses, so a service fault propagates to the
            // operation's caller instead of being converted.
            HttpWebRequest conexao = (HttpWebRequest)HttpWebRequest.Create(url);

            // The client certificate is attached only for https URLs, compared case-insensitively.
            if (url.ToLower().StartsWith("https"))
            {
                conexao.ClientCertificates.Add(certificado);
            }
            conexao.Method = "POST";

            conexao.ContentType = "text/xml;charset=UTF-8";
            // SOAPAction is the fixed action base followed by the operation name, so it must match
            // the request element named in the envelope.
            string servico = "http://nfse.abrasf.org.br/" + operacao;
            conexao.Headers.Add("SOAPAction", servico);
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] buffer = encoding.GetBytes(soap);
            // ContentLength is the UTF-8 byte count, not the character count, so a "ç" counts as
            // two.
            conexao.ContentLength = buffer.Length;
            Stream newStream = conexao.GetRequestStream();
            newStream.Write(buffer, 0, buffer.Length);
            newStream.Close();
            //envia a msg
            WebResponse response = conexao.GetResponse();
            //le a resposta
            StreamReader resposta = new StreamReader(response.GetResponseStream());
            string retorno = resposta.ReadToEnd();
            resposta.Close();
            return retorno;
        }

        //Soap envelopes
        private String MontaSoapConsultarLoteRps(String xmlEnvio)
        {
            // Builds the lot query envelope with the same header and CDATA payload layout used for
            // the other operations, and logs it.
            string soap = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:nfse=\"http://nfse.abrasf.org.br\">" +
                "<soapenv:Header/>" +
                   "<soapenv:Body>" +
                      "<nfse:ConsultarLoteRpsRequest>" +
                        "<nfseCabecMsg><![CDATA[" + CABECALHO + "]]></nfseCabecMsg>" +
                         "<nfseDadosMsg><![CDATA[" + xmlEnvio + "]]></nfseDadosMsg>" +
                      "</nfse:ConsultarLoteRpsRequest>" +
                   "</soapenv:Body>" +
                "</soapenv:Envelope>";
            nfsecomum.Log.WriteLine("ENVELOPE SOAP\r\n" + soap);
            return soap;
        }


        
        #endregion

        /// <summary>
        /// Turns a percentage into a fraction, for example 2.5 becomes 0.025; decimal division
        /// keeps the result exact.
        /// </summary>
        public decimal DivideAliquotaPor100(decimal valor)
        {
            return valor / 100;
        }

    }//class

}//namespace
