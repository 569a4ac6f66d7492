// Stand-in for the municipality's GISS web service (NFS-e, ABRASF 2.04): a small HTTP server on
// 127.0.0.1 that answers the SOAP operations RecepcionarLoteRps, ConsultarLoteRps,
// ConsultarNfsePorRps and CancelarNfse, keeping the lots and NFS-e in memory.
// Uso: dotnet run --project stubs/webservice_giss -- PORTA
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;

namespace webservice_giss
{
    public class ServidorGiss
    {
        private class Nfse
        {
            public string Numero, CodigoVerificacao, DataEmissao, Protocolo, RpsNumero, RpsSerie, RpsTipo;
            public bool Cancelada;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Nfse> notas = new List<Nfse>();
        private int ultimoProtocolo = 0;

        public ServidorGiss(int porta)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
        }

        public static void Main(string[] args)
        {
            new ServidorGiss(int.Parse(args[0])).Inicia();
            Console.WriteLine("Servidor GISS em http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Inicia()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext contexto;
                    try { contexto = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    Atende(contexto);
                }
            }) { IsBackground = true }.Start();
        }

        public void Para()
        {
            listener.Close();
        }

        private void Atende(HttpListenerContext contexto)
        {
            string envelope = new StreamReader(contexto.Request.InputStream, Encoding.UTF8).ReadToEnd();
            XmlDocument soap = new XmlDocument();
            soap.LoadXml(envelope);
            XmlElement pedido = (XmlElement)soap.GetElementsByTagName("Body", "*")[0].FirstChild;
            string operacao = pedido.LocalName.Replace("Request", "");
            XmlDocument dados = new XmlDocument();
            dados.PreserveWhitespace = true;
            dados.LoadXml(pedido.GetElementsByTagName("nfseDadosMsg")[0].InnerText);

            string resposta;
            lock (notas)
            {
                switch (operacao)
                {
                    case "RecepcionarLoteRps": resposta = RecepcionarLoteRps(dados); break;
                    case "ConsultarLoteRps": resposta = ConsultarLoteRps(dados); break;
                    case "ConsultarNfsePorRps": resposta = ConsultarNfsePorRps(dados); break;
                    case "CancelarNfse": resposta = CancelarNfse(dados); break;
                    default: resposta = Erro("Operacao", "E001", "Operação " + operacao + " desconhecida.", "Use uma operação do serviço."); break;
                }
            }

            string corpo = "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body>" +
                           "<ns2:" + operacao + "Response xmlns:ns2=\"http://nfse.abrasf.org.br\"><" + operacao + "Response><outputXML>" +
                           ("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + resposta).Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") +
                           "</outputXML></" + operacao + "Response></ns2:" + operacao + "Response></S:Body></S:Envelope>";
            byte[] buffer = Encoding.UTF8.GetBytes(corpo);
            contexto.Response.ContentType = "text/xml;charset=UTF-8";
            contexto.Response.ContentLength64 = buffer.Length;
            contexto.Response.OutputStream.Write(buffer, 0, buffer.Length);
            contexto.Response.Close();
        }

        private string RecepcionarLoteRps(XmlDocument dados)
        {
            string erro = VerificaAssinaturas(dados);
            if (erro != null)
                return Erro("EnviarLoteRps", "E160", erro, "Assine o lote e cada RPS com o certificado do prestador.");

            string protocolo = (++ultimoProtocolo).ToString();
            // Every RPS in a lot that passes the signature check becomes an NFS-e at once,
            // numbered from the count of notes held, with no check of its fields. An ABRASF lot
            // service instead processes the lot apart from its receipt and can reject RPS, which
            // ConsultarLoteRps then reports.
            foreach (XmlElement identificacao in dados.GetElementsByTagName("IdentificacaoRps", "*"))
            {
                string numero = (notas.Count + 1).ToString();
                notas.Add(new Nfse
                {
                    Numero = numero,
                    CodigoVerificacao = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes("NFSe" + numero))).Substring(0, 8),
                    DataEmissao = DateTime.Today.ToString("yyyy-MM-dd"),
                    Protocolo = protocolo,
                    RpsNumero = Filho(identificacao, "Numero"),
                    RpsSerie = Filho(identificacao, "Serie"),
                    RpsTipo = Filho(identificacao, "Tipo")
                });
            }
            return "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                   "<NumeroLote>" + Filho(dados.DocumentElement, "NumeroLote") + "</NumeroLote>" +
                   "<DataRecebimento>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataRecebimento>" +
                   "<Protocolo>" + protocolo + "</Protocolo></EnviarLoteRpsResposta>";
        }

        private string ConsultarLoteRps(XmlDocument dados)
        {
            string protocolo = Filho(dados.DocumentElement, "Protocolo");
            string lista = "";
            foreach (Nfse nota in notas)
            {
                if (nota.Protocolo == protocolo)
                    lista += CompNfse(nota);
            }
            if (lista == "")
                return Erro("ConsultarLoteRps", "E86", "Protocolo " + protocolo + " não encontrado.", "Informe o protocolo devolvido no envio do lote.");
            // Situacao is the same fixed value for any protocol with notes, because every lot is
            // already issued on receipt; an ABRASF service's Situacao changes as processing of the
            // lot goes on.
            return "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao><ListaNfse>" + lista + "</ListaNfse></ConsultarLoteRpsResposta>";
        }

        private string ConsultarNfsePorRps(XmlDocument dados)
        {
            XmlElement identificacao = (XmlElement)dados.GetElementsByTagName("IdentificacaoRps", "*")[0];
            foreach (Nfse nota in notas)
            {
                if (nota.RpsNumero == Filho(identificacao, "Numero") && nota.RpsSerie == Filho(identificacao, "Serie") && nota.RpsTipo == Filho(identificacao, "Tipo"))
                    return "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" + CompNfse(nota) + "</ConsultarNfseRpsResposta>";
            }
            return Erro("ConsultarNfseRps", "E92", "RPS " + Filho(identificacao, "Numero") + " não encontrado.", "Informe o número, a série e o tipo de um RPS enviado.");
        }

        private string CancelarNfse(XmlDocument dados)
        {
            string erro = VerificaAssinaturas(dados);
            if (erro != null)
                return Erro("CancelarNfse", "E160", erro, "Assine o pedido de cancelamento com o certificado do prestador.");

            string numero = Filho(dados.DocumentElement, "Numero");
            // The note is found by its number alone, and the request's CNPJ, municipal
            // registration and municipality code are not compared; in ABRASF those
            // IdentificacaoNfse fields together identify the note.
            Nfse nota = notas.Find(n => n.Numero == numero);
            if (nota == null)
                return Erro("CancelarNfse", "E78", "NFS-e " + numero + " não encontrada.", "Informe o número de uma NFS-e emitida.");
            if (nota.Cancelada)
                return Erro("CancelarNfse", "E79", "NFS-e " + numero + " já está cancelada.", "Não há o que cancelar.");
            nota.Cancelada = true;
            return "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><RetCancelamento><NfseCancelamento><Confirmacao>" +
                   "<Numero>" + numero + "</Numero><DataHora>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataHora>" +
                   "</Confirmacao></NfseCancelamento></RetCancelamento></CancelarNfseResposta>";
        }

        // Confere cada Signature do documento; devolve o erro, ou null quando todas conferem.
        private static string VerificaAssinaturas(XmlDocument dados)
        {
            XmlNodeList assinaturas = dados.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (assinaturas.Count == 0)
                return "Documento sem assinatura.";
            foreach (XmlElement assinatura in assinaturas)
            {
                SignedXml signedXml = new SignedXml(dados);
                signedXml.LoadXml(assinatura);
                if (!signedXml.CheckSignature())
                    return "Assinatura inválida.";
            }
            return null;
        }

        private static string CompNfse(Nfse nota)
        {
            return "<CompNfse><Nfse><InfNfse><Numero>" + nota.Numero + "</Numero><CodigoVerificacao>" + nota.CodigoVerificacao + "</CodigoVerificacao>" +
                   "<DataEmissao>" + nota.DataEmissao + "</DataEmissao><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps>" +
                   "<Numero>" + nota.RpsNumero + "</Numero><Serie>" + nota.RpsSerie + "</Serie><Tipo>" + nota.RpsTipo + "</Tipo>" +
                   "</IdentificacaoRps></Rps></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse>";
        }

        private static string Erro(string operacao, string codigo, string mensagem, string correcao)
        {
            return "<" + operacao + "Resposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno>" +
                   "<Codigo>" + codigo + "</Codigo><Mensagem>" + mensagem + "</Mensagem><Correcao>" + correcao + "</Correcao>" +
                   "</MensagemRetorno></ListaMensagemRetorno></" + operacao + "Resposta>";
        }

        private static string Filho(XmlElement elemento, string nome)
        {
            return elemento.GetElementsByTagName(nome, "*")[0].InnerText;
        }
    }
}
