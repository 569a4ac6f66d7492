// Stand-in for the integrator's (the host's) library nfsecomum: the plug-in interface that the host
// creates the plug-in through, its log and its reply for an operation that a provider lacks.
using System;
using System.Security.Cryptography.X509Certificates;

namespace nfsecomum
{
    public interface IPluginSolucao
    {
        void Versao(ref string versao);
        void RetornaURLs(ref string producao, ref string homologacao);
        void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta);
        void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
    }

    public static class Log
    {
        public static void WriteLine(string linha)
        {
            Console.Error.WriteLine(linha);
        }
    }

    public static class Rotinas
    {
        public static string OperacaoNaoImplementada(string operacao)
        {
            return "<" + operacao + "Resposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno>" +
                   "<Codigo>E999</Codigo><Mensagem>Operação " + operacao + " não implementada pelo provedor.</Mensagem>" +
                   "</MensagemRetorno></ListaMensagemRetorno></" + operacao + "Resposta>";
        }
    }
}
