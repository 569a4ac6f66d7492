/*
 * Checks the plugin's conversions between the integrator's request types and the GISS formats, in
 * both directions. Each test reads a request from a sample XML file with Apoio.LePedido, or builds
 * a raw XML response string, and passes it to one Converte method. The ConsultarNfse test also
 * relies on the working directory, because the plugin reads a file from a lotes folder that the
 * test creates and then removes.
 */
using System.IO;
using plugins;
using Xunit;

namespace tests
{
    public class TestesConversoes
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so this plugin is never shared
        /// between tests.
        /// </summary>
        private readonly plugin_giss_204_rtc plugin = new plugin_giss_204_rtc();

        [Fact]
        public void CancelarNfseEnvio_retira_o_ano_de_um_numero_longo()
        {
            var pedido = Apoio.LePedido<nfsetipos.BeltaroCancelarNfseEnvio>("cancelar.xml");
            Assert.Equal("1", plugin.ConverteCancelarNfseEnvio(pedido).Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero);

            // A 12-digit number is shortened. The expected "123" means the first four digits are
            // dropped and the leading zeros of "00000123" are removed. The sample's short "1"
            // above comes through unchanged.
            pedido.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = "202600000123";
            var convertido = plugin.ConverteCancelarNfseEnvio(pedido).Pedido.InfPedidoCancelamento;
            Assert.Equal("123", convertido.IdentificacaoNfse.Numero);
            // The Id does not follow the edited number: it stays "Cancelamento_1" after the number
            // becomes "123".
            Assert.Equal("Cancelamento_1", convertido.Id);
            Assert.Equal(2, convertido.CodigoCancelamento);
        }

        [Fact]
        public void CancelarNfseResposta_da_a_cada_mensagem_o_seu_codigo()
        {
            var pedido = Apoio.LePedido<nfsetipos.BeltaroCancelarNfseEnvio>("cancelar.xml");
            string resposta = plugin.ConverteCancelarNfseResposta("<CancelarNfseResposta><ListaMensagemRetorno>" +
                "<MensagemRetorno><Codigo>E1</Codigo><Mensagem>Primeira.</Mensagem><Correcao>C1</Correcao></MensagemRetorno>" +
                "<MensagemRetorno><Codigo>E2</Codigo><Mensagem>Segunda.</Mensagem></MensagemRetorno>" +
                "</ListaMensagemRetorno></CancelarNfseResposta>", pedido);
            // The converted response adds the ABRASF namespace to the root, keeps each message's
            // Codigo and Mensagem in order, and drops Correcao.
            Assert.Equal("<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
                "<MensagemRetorno><Codigo>E1</Codigo><Mensagem>Primeira.</Mensagem></MensagemRetorno>" +
                "<MensagemRetorno><Codigo>E2</Codigo><Mensagem>Segunda.</Mensagem></MensagemRetorno>" +
                "</ListaMensagemRetorno></CancelarNfseResposta>", resposta);

            // An empty message list is not passed through empty; the plugin is expected to put in
            // a message with code E99.
            resposta = plugin.ConverteCancelarNfseResposta("<CancelarNfseResposta><ListaMensagemRetorno/></CancelarNfseResposta>", pedido);
            Assert.Contains("<Codigo>E99</Codigo>", resposta);
        }

        [Fact]
        public void ConsultarNfseResposta_le_o_rps_da_pasta_lotes()
        {
            var pedido = Apoio.LePedido<nfsetipos.BeltaroConsultarNfseEnvio>("consultarfaixa.xml");
            Directory.CreateDirectory("lotes");
            // The file's name must match what the plugin derives from consultarfaixa.xml. Its
            // first line, 777, must come back as the RPS number of the NFS-e.
            File.WriteAllLines(Path.Combine("lotes", "11222333000181.1"), new[] { "777" });
            try
            {
                string resposta = plugin.ConverteConsultarNfseResposta("<ConsultarNfseFaixaResposta><ListaNfse><CompNfse><Nfse><InfNfse><Numero>1</Numero>" +
                    "<CodigoVerificacao>ABC</CodigoVerificacao><DataEmissao>2026-12-14</DataEmissao></InfNfse></Nfse></CompNfse></ListaNfse></ConsultarNfseFaixaResposta>", pedido);
                Assert.Contains("<Numero>1</Numero><CodigoVerificacao>ABC</CodigoVerificacao>", resposta);
                Assert.Contains("<IdentificacaoRps><Numero>777</Numero>", resposta);

                resposta = plugin.ConverteConsultarNfseResposta("<ConsultarNfseFaixaResposta><ListaMensagemRetorno>" +
                    "<MensagemRetorno><Codigo>E3</Codigo><Mensagem>Sem correção.</Mensagem></MensagemRetorno>" +
                    "<MensagemRetorno><Codigo>E4</Codigo><Mensagem>Com correção.</Mensagem><Correcao>C4</Correcao></MensagemRetorno>" +
                    "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>", pedido);
                // Unlike the cancel response, a message without Correcao gets an empty Correcao
                // element here, and an existing one is copied.
                Assert.Contains("<MensagemRetorno><Codigo>E3</Codigo><Mensagem>Sem correção.</Mensagem><Correcao></Correcao></MensagemRetorno>" +
                    "<MensagemRetorno><Codigo>E4</Codigo><Mensagem>Com correção.</Mensagem><Correcao>C4</Correcao></MensagemRetorno>", resposta);
            }
            finally
            {
                // The recursive delete runs even when an assertion fails, so no lotes folder is
                // left behind for other tests.
                Directory.Delete("lotes", true);
            }
        }
    }
}
