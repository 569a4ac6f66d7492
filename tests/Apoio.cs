using System.IO;
using System.Xml.Serialization;
using Xunit;

// complementos.txt, lotes/ e o ServicePointManager são do processo: os testes correm um de cada vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public static class Apoio
    {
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
