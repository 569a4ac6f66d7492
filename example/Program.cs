// Exemplo: faz a parte do integrador (o host) e nada mais. Cria o plugin por IPluginSolucao, lê o
// pedido no tipo do integrador, carrega o certificado quando informado, chama a operação e
// imprime a resposta.
// Uso: dotnet run --project example -- OPERACAO [pedido.xml] [url] [certificado.pfx senha]
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

namespace example
{
    public class Program
    {
        /// <summary>
        /// Returns the process exit code: 0 after a response is printed, 1 when the operation is
        /// missing or unknown. Exceptions from reading the file, loading the certificate or the
        /// plugin call are not caught here and end the process.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Uso: OPERACAO [pedido.xml] [url] [certificado.pfx senha]");
                return 1;
            }
            // Only this line names the concrete plugin. Every call below goes through
            // IPluginSolucao, so another implementation can be swapped in here alone.
            nfsecomum.IPluginSolucao plugin = new plugins.plugin_giss_204_rtc();
            // With fewer than three arguments the URL is an empty string, not null, and is passed
            // on as is; the plugin decides what an empty URL means.
            string url = args.Length > 2 ? args[2] : "";
            // The certificate is loaded only with five or more arguments. With exactly four, the
            // path is ignored and null is passed to the plugin.
            X509Certificate2 certificado = args.Length > 4 ? X509CertificateLoader.LoadPkcs12FromFile(args[3], args[4]) : null;
            string resposta = "";

            switch (args[0])
            {
                // This is the only operation that needs no request file. Every other case reads
                // args[1] and throws IndexOutOfRangeException when it is missing.
                case "versao":
                    string versao = "", producao = "", homologacao = "";
                    plugin.Versao(ref versao);
                    plugin.RetornaURLs(ref producao, ref homologacao);
                    resposta = "Versao: " + versao + "\nProducao: " + producao + "\nHomologacao: " + homologacao;
                    break;
                case "enviar":
                    plugin.BeltaroEnviarLoteRps(LePedido<nfsetipos.BeltaroEnviarLoteRpsEnvio>(args[1]), url, certificado, ref resposta);
                    break;
                case "enviarsincrono":
                    plugin.BeltaroEnviarLoteRpsSincrono(LePedido<nfsetipos.BeltaroEnviarLoteRpsEnvio>(args[1]), url, certificado, 5, 1000, ref resposta);
                    break;
                case "consultarlote":
                    plugin.BeltaroConsultarLoteRps(LePedido<nfsetipos.BeltaroConsultarLoteRpsEnvio>(args[1]), url, certificado, ref resposta);
                    break;
                case "consultarrps":
                    plugin.BeltaroConsultarNfseRps(LePedido<nfsetipos.BeltaroConsultarNfseRpsEnvio>(args[1]), url, certificado, ref resposta);
                    break;
                case "cancelar":
                    plugin.BeltaroCancelarNfse(LePedido<nfsetipos.BeltaroCancelarNfseEnvio>(args[1]), url, certificado, ref resposta);
                    break;
                case "consultarfaixa":
                    plugin.BeltaroConsultarNfse(LePedido<nfsetipos.BeltaroConsultarNfseEnvio>(args[1]), url, certificado, ref resposta);
                    break;
                default:
                    Console.Error.WriteLine("Operação desconhecida: " + args[0]);
                    return 1;
            }
            // The response is printed even when empty: resposta starts as an empty string, and
            // only the plugin fills it.
            Console.WriteLine(resposta);
            return 0;
        }

        /// <summary>
        /// Deserializes the whole file into T and closes the stream before returning. If the root
        /// element does not match T's XML mapping, XmlSerializer throws InvalidOperationException.
        /// </summary>
        private static T LePedido<T>(string arquivo)
        {
            using (Stream stream = File.OpenRead(arquivo))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
