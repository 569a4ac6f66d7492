using plugins;
using Xunit;

namespace tests
{
    public class TestesConversoes
    {
        private readonly plugin_giss_204_rtc plugin = new plugin_giss_204_rtc();

        [Fact]
        public void CancelarNfseEnvio_retira_o_ano_de_um_numero_longo()
        {
            var pedido = Apoio.LePedido<nfsetipos.BeltaroCancelarNfseEnvio>("cancelar.xml");
            Assert.Equal("1", plugin.ConverteCancelarNfseEnvio(pedido).Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero);

            pedido.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = "202600000123";
            var convertido = plugin.ConverteCancelarNfseEnvio(pedido).Pedido.InfPedidoCancelamento;
            Assert.Equal("123", convertido.IdentificacaoNfse.Numero);
            Assert.Equal("Cancelamento_1", convertido.Id);
            Assert.Equal(2, convertido.CodigoCancelamento);
        }

        [Fact]
        public void CancelarNfseResposta_sem_Codigo_vira_E99()
        {
            var pedido = Apoio.LePedido<nfsetipos.BeltaroCancelarNfseEnvio>("cancelar.xml");
            string resposta = plugin.ConverteCancelarNfseResposta("<CancelarNfseResposta><ListaMensagemRetorno/></CancelarNfseResposta>", pedido);
            Assert.Contains("<Codigo>E99</Codigo>", resposta);
        }
    }
}
