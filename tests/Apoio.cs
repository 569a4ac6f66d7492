using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Xunit;

// complementos.txt, lotes/ e o ServicePointManager são do processo: os testes correm um de cada vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public static class Apoio
    {
        // O certificado do prestador, feito aqui, e o substituto do web service GISS numa porta livre.
        public static readonly X509Certificate2 Certificado = new CertificateRequest("CN=PRESTADOR DE TESTE", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));

        private static string url;

        public static string Url
        {
            get
            {
                if (url == null)
                {
                    int porta = PortaLivre();
                    new webservice_giss.ServidorGiss(porta).Inicia();
                    url = "http://127.0.0.1:" + porta + "/";
                }
                return url;
            }
        }

        public static int PortaLivre()
        {
            TcpListener ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }

        // Um servidor que dá uma só resposta, para as respostas que o substituto do web service não dá.
        public static string UmaResposta(string resposta)
        {
            string endereco = "http://127.0.0.1:" + PortaLivre() + "/";
            HttpListener ouvinte = new HttpListener();
            ouvinte.Prefixes.Add(endereco);
            ouvinte.Start();
            ouvinte.BeginGetContext(pedido =>
            {
                HttpListenerContext contexto = ouvinte.EndGetContext(pedido);
                byte[] buffer = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.OutputStream.Write(buffer, 0, buffer.Length);
                contexto.Response.Close();
                ouvinte.Close();
            }, null);
            return endereco;
        }

        // O texto do primeiro elemento tag da resposta.
        public static string Valor(string xml, string tag)
        {
            return Regex.Match(xml, "<" + tag + ">([^<]*)</" + tag + ">").Groups[1].Value;
        }

        // Lê um pedido de exemplo (example/*.xml) no tipo do integrador, como o exemplo faz.
        public static T LePedido<T>(string arquivo)
        {
            using (Stream stream = File.OpenRead(arquivo))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static nfsetipos.BeltaroEnviarLoteRpsEnvio Lote()
        {
            return LePedido<nfsetipos.BeltaroEnviarLoteRpsEnvio>("enviar.xml");
        }

        public static nfsetipos.tcInfDeclaracaoPrestacaoServico Declaracao(nfsetipos.BeltaroEnviarLoteRpsEnvio lote)
        {
            return lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico;
        }
    }
}
