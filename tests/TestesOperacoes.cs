using Xunit;

namespace tests
{
    // Cada operação como o integrador a chama: pelo IPluginSolucao.
    public class TestesOperacoes
    {
        private readonly nfsecomum.IPluginSolucao plugin = new plugins.plugin_giss_204_rtc();

        [Fact]
        public void Versao_e_URLs()
        {
            string versao = "", producao = "", homologacao = "";
            plugin.Versao(ref versao);
            plugin.RetornaURLs(ref producao, ref homologacao);
            Assert.Equal("2", versao);
            Assert.Equal("https://ws-<nome-do-municipio>.giss.com.br/service-ws/nf/nfse-ws?wsdl", producao);
            Assert.Equal("https://ws-homologacao-rtc.giss.com.br/service-ws/nf/nfse-ws?wsdl", homologacao);
        }

        [Fact]
        public void ConsultarNfseFaixa_nao_e_implementada()
        {
            string resposta = "";
            plugin.BeltaroConsultarNfse(Apoio.LePedido<nfsetipos.BeltaroConsultarNfseEnvio>("consultarfaixa.xml"), "", null, ref resposta);
            Assert.StartsWith("<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>", resposta);
            Assert.Contains("ConsultarNfseFaixa não implementada", resposta);
        }
    }
}
