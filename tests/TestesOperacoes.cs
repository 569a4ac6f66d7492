/*
 * Runs the plugin's operations through IPluginSolucao and checks the XML text each one writes into
 * its ref resposta argument. Emite and Cancela wrap the send-and-query and cancel calls. Later
 * tests chain them: they take the NFS-e number from one response with Apoio.Valor and put it into
 * the next request. Tests that pass Apoio.UmaResposta instead of Apoio.Url get a fixed service
 * reply, which isolates how the plugin maps error formats. The service keeps state between calls,
 * so the emitting tests each use a different RPS number.
 */
using Xunit;

namespace tests
{
    // Cada operação como o integrador a chama: pelo IPluginSolucao, contra o substituto do web service GISS.
    public class TestesOperacoes
    {
        /// <summary>
        /// Typed as the interface, so the tests use only what the integrator can call.
        /// </summary>
        private readonly nfsecomum.IPluginSolucao plugin = new plugins.plugin_giss_204_rtc();

        // Envia o lote de exemplo com o RPS numeroRps e devolve a resposta da consulta do lote.
        private string Emite(string numeroRps)
        {
            var lote = Apoio.Lote();
            Apoio.Declaracao(lote).Rps.IdentificacaoRps.Numero = numeroRps;
            string resposta = "";
            plugin.BeltaroEnviarLoteRpsSincrono(lote, Apoio.Url, Apoio.Certificado, 3, 10, ref resposta);
            return resposta;
        }

        /// <summary>
        /// Cancels the NFS-e with the given number, starting from the cancelar.xml sample. A null
        /// certificate lets a test send the request unsigned.
        /// </summary>
        private string Cancela(string numero, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado)
        {
            var pedido = Apoio.LePedido<nfsetipos.BeltaroCancelarNfseEnvio>("cancelar.xml");
            pedido.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = numero;
            string resposta = "";
            plugin.BeltaroCancelarNfse(pedido, Apoio.Url, certificado, ref resposta);
            return resposta;
        }

        [Fact]
        public void Versao_e_URLs()
        {
            string versao = "", producao = "", homologacao = "";
            plugin.Versao(ref versao);
            plugin.RetornaURLs(ref producao, ref homologacao);
            // Versao reports "2". RetornaURLs fills production first, then homologation.
            Assert.Equal("2", versao);
            Assert.Equal("https://ws-<nome-do-municipio>.giss.com.br/service-ws/nf/nfse-ws?wsdl", producao);
            Assert.Equal("https://ws-homologacao-rtc.giss.com.br/service-ws/nf/nfse-ws?wsdl", homologacao);
        }

        [Fact]
        public void ConsultarNfseFaixa_nao_e_implementada()
        {
            string resposta = "";
            // This call gets an empty URL and no certificate and still returns a message list. The
            // operation answers without the service.
            plugin.BeltaroConsultarNfse(Apoio.LePedido<nfsetipos.BeltaroConsultarNfseEnvio>("consultarfaixa.xml"), "", null, ref resposta);
            Assert.StartsWith("<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>", resposta);
            Assert.Contains("ConsultarNfseFaixa não implementada", resposta);
        }

        [Fact]
        public void EnviarLoteRps_devolve_lote_data_e_protocolo()
        {
            string resposta = "";
            plugin.BeltaroEnviarLoteRps(Apoio.Lote(), Apoio.Url, Apoio.Certificado, ref resposta);
            // A success has exactly NumeroLote, DataRecebimento and Protocolo, in that order. The
            // pattern only limits which characters the date and protocol use.
            Assert.Matches("^<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><NumeroLote>1</NumeroLote><DataRecebimento>[-0-9T:]+</DataRecebimento><Protocolo>[0-9]+</Protocolo></EnviarLoteRpsResposta>$", resposta);
        }

        [Fact]
        public void EnviarLoteRps_devolve_as_mensagens_do_servico()
        {
            string resposta = "";
            // Service messages in the ABRASF list form pass through, with the namespace added to
            // the root.
            plugin.BeltaroEnviarLoteRps(Apoio.Lote(), Apoio.UmaResposta("<EnviarLoteRpsResposta><ListaMensagemRetorno><MensagemRetorno><Codigo>E10</Codigo><Mensagem>RPS já informado.</Mensagem></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>"), null, ref resposta);
            Assert.Equal("<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E10</Codigo><Mensagem>RPS já informado.</Mensagem></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>", resposta);

            // The other error shape, Erro with CodigoErro and MensagemErro, is mapped into the
            // same MensagemRetorno form.
            plugin.BeltaroEnviarLoteRps(Apoio.Lote(), Apoio.UmaResposta("<Erro><CodigoErro>E5</CodigoErro><MensagemErro>Falha no lote.</MensagemErro></Erro>"), null, ref resposta);
            Assert.Contains("<MensagemRetorno><Codigo>E5</Codigo><Mensagem>Falha no lote.</Mensagem></MensagemRetorno>", resposta);
        }

        [Fact]
        public void EnviarLoteRpsSincrono_devolve_a_nfse_do_lote()
        {
            string resposta = Emite("301");
            // The lote query shows Situacao 4 followed by the lote's NFS-e list.
            Assert.Contains("<Situacao>4</Situacao><ListaNfse><CompNfse>", resposta);
            Assert.Contains("<IdentificacaoRps><Numero>301</Numero><Serie>E</Serie>", resposta);
        }

        [Fact]
        public void ConsultarLoteRps_devolve_a_nfse_pelo_protocolo()
        {
            string envio = "";
            plugin.BeltaroEnviarLoteRps(Apoio.Lote(), Apoio.Url, Apoio.Certificado, ref envio);
            var consulta = Apoio.LePedido<nfsetipos.BeltaroConsultarLoteRpsEnvio>("consultarlote.xml");
            // The protocol comes from the send response, so this query needs the service to have
            // kept the lote from the first call.
            consulta.ConsultarLoteRpsEnvio.Protocolo = Apoio.Valor(envio, "Protocolo");

            string resposta = "";
            plugin.BeltaroConsultarLoteRps(consulta, Apoio.Url, null, ref resposta);
            // The NFS-e number and check code change between runs, so only their form is checked:
            // decimal digits, then eight uppercase hexadecimal digits.
            Assert.Matches("<Numero>[0-9]+</Numero><CodigoVerificacao>[0-9A-F]{8}</CodigoVerificacao>", resposta);
            Assert.Contains("<IdentificacaoRps><Numero>101</Numero><Serie>E</Serie><Tipo>1</Tipo></IdentificacaoRps>", resposta);
        }

        [Fact]
        public void ConsultarLoteRps_protocolo_desconhecido_devolve_a_mensagem()
        {
            var consulta = Apoio.LePedido<nfsetipos.BeltaroConsultarLoteRpsEnvio>("consultarlote.xml");
            consulta.ConsultarLoteRpsEnvio.Protocolo = "999999";
            string resposta = "";
            plugin.BeltaroConsultarLoteRps(consulta, Apoio.Url, null, ref resposta);
            // An unknown protocol gives Situacao 1 plus an E97 message that names the protocol.
            Assert.Contains("<Situacao>1</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E97</Codigo><Mensagem>Protocolo 999999 não encontrado.</Mensagem>", resposta);
        }

        [Fact]
        public void ConsultarNfseRps_devolve_a_nfse_do_rps()
        {
            // Emits with RPS 401 and keeps the NFS-e number, which the query by RPS must return
            // first inside CompNfse.
            string numeroNfse = Apoio.Valor(Emite("401"), "Numero");
            var consulta = Apoio.LePedido<nfsetipos.BeltaroConsultarNfseRpsEnvio>("consultarrps.xml");
            consulta.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = "401";

            string resposta = "";
            plugin.BeltaroConsultarNfseRps(consulta, Apoio.Url, null, ref resposta);
            Assert.StartsWith("<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><CompNfse><Nfse><InfNfse><Numero>" + numeroNfse + "</Numero>", resposta);
            Assert.Contains("<IdentificacaoRps><Numero>401</Numero><Serie>E</Serie>", resposta);
        }

        [Fact]
        public void ConsultarNfseRps_rps_desconhecido_devolve_a_mensagem()
        {
            var consulta = Apoio.LePedido<nfsetipos.BeltaroConsultarNfseRpsEnvio>("consultarrps.xml");
            consulta.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = "999999";
            string resposta = "";
            plugin.BeltaroConsultarNfseRps(consulta, Apoio.Url, null, ref resposta);
            Assert.Contains("<ListaMensagemRetorno><MensagemRetorno><Codigo>E92</Codigo><Mensagem>RPS 999999 não encontrado.</Mensagem></MensagemRetorno></ListaMensagemRetorno>", resposta);
        }

        [Fact]
        public void CancelarNfse_confirma_o_numero_cancelado()
        {
            // The cancel response repeats the cancelled number inside the confirmation's Pedido.
            string numeroNfse = Apoio.Valor(Emite("501"), "Numero");
            string resposta = Cancela(numeroNfse, Apoio.Certificado);
            Assert.Contains("<RetCancelamento><NfseCancelamento versao=\"2.01\"><Confirmacao><Pedido><InfPedidoCancelamento><IdentificacaoNfse><Numero>" + numeroNfse + "</Numero>", resposta);
        }

        [Fact]
        public void CancelarNfse_sem_assinatura_ou_ja_cancelada_devolve_a_mensagem()
        {
            string numeroNfse = Apoio.Valor(Emite("601"), "Numero");
            // The unsigned request is refused with E160 and the NFS-e stays active. So the next
            // signed call cancels it, and only the second signed call reports E79.
            Assert.Contains("<MensagemRetorno><Codigo>E160</Codigo><Mensagem>Documento sem assinatura.</Mensagem></MensagemRetorno>", Cancela(numeroNfse, null));

            Cancela(numeroNfse, Apoio.Certificado);
            Assert.Contains("<MensagemRetorno><Codigo>E79</Codigo><Mensagem>NFS-e " + numeroNfse + " já está cancelada.</Mensagem></MensagemRetorno>", Cancela(numeroNfse, Apoio.Certificado));
        }
    }
}
