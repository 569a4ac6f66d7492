/*
 * Exercises ConverteEnviarLoteRpsEnvio, which turns the integrator's lote into the
 * nfse_giss_204_rtc types. The lote holds RPS declarations plus one ComplementoServicos entry for
 * each RPS. Each test starts from the sample built by Apoio.Lote and edits the declaration,
 * through Apoio.Declaracao, or the complement. It then converts and checks one group: PIS/COFINS,
 * tax totals, IBSCBS, NBS code, taker data, or the provider options read from complementos.txt in
 * the working directory. Conversion is run again after each edit, so one test can trace several
 * cases of the same rule.
 */
using System;
using System.IO;
using nfse_giss_204_rtc;
using plugins;
using Xunit;

namespace tests
{
    public class TestesConverteEnviarLoteRps
    {
        private readonly plugin_giss_204_rtc plugin = new plugin_giss_204_rtc();

        /// <summary>
        /// Converts the whole lote on every call and returns the Valores of the RPS at index rps,
        /// so edits made before the call always show up.
        /// </summary>
        private tcValoresDeclaracaoServico Valores(nfsetipos.BeltaroEnviarLoteRpsEnvio lote, int rps = 0)
        {
            return plugin.ConverteEnviarLoteRpsEnvio(lote).LoteRps.ListaRps[rps].InfDeclaracaoPrestacaoServico.Servico.Valores;
        }

        [Fact]
        public void PisCofins_mapeia_o_CST_e_o_tipo_de_retencao()
        {
            var lote = Apoio.Lote();
            // The IBS/CBS CST and the service's retention type decide the PIS/COFINS codes. With
            // the 1000.00 base, vPis 6.50 and vCofins 30.00 equal 0.65% and 3% of it.
            Apoio.Declaracao(lote).IBSCBS.valores.trib.gIBSCBS.CST = "003";
            Apoio.Declaracao(lote).Servico.tpRetPisCofins = "1";

            TCTribOutrosPisCofins piscofins = Valores(lote).trib.tribFed.piscofins;
            Assert.Equal(TSTipoCST.Item03, piscofins.CST);
            Assert.Equal(TSTipoRetPISCofins.Item1, piscofins.tpRetPisCofins);
            Assert.Equal("1000.00", piscofins.vBCPisCofins);
            Assert.Equal("6.50", piscofins.vPis);
            Assert.Equal("30.00", piscofins.vCofins);

            // CST "410" with no retention type is expected to give CST Item01 and retention Item2.
            Apoio.Declaracao(lote).IBSCBS.valores.trib.gIBSCBS.CST = "410";
            Apoio.Declaracao(lote).Servico.tpRetPisCofins = null;
            piscofins = Valores(lote).trib.tribFed.piscofins;
            Assert.Equal(TSTipoCST.Item01, piscofins.CST);
            Assert.Equal(TSTipoRetPISCofins.Item2, piscofins.tpRetPisCofins);

            // A zero ValorPis removes the whole piscofins group instead of sending zeros.
            Apoio.Declaracao(lote).Servico.Valores.ValorPis = 0;
            Assert.Null(Valores(lote).trib.tribFed.piscofins);
        }

        [Fact]
        public void TotaisDeTributos_usam_a_aliquota_efetiva_e_nada_para_o_Simples()
        {
            var lote = Apoio.Lote();
            // pAliqEfet in the CBS reduction group becomes the federal total percentage, 0.45. The
            // municipal and state totals keep the sample's 0.05.
            lote.ComplementoServicos[0].Servico.IBSCBS.gIBSCBS.gCBS.gRed = new nfsetipos.tcGRed { pAliqEfet = 0.45m };

            var percentuais = (TCTribTotalPercent)Valores(lote).trib.totTrib.Item;
            Assert.Equal("0.05", percentuais.pTotTribMun);
            Assert.Equal("0.05", percentuais.pTotTribEst);
            Assert.Equal("0.45", percentuais.pTotTribFed);

            // When the provider is flagged as a Simples Nacional opter, the totals choice holds an
            // empty string instead of a TCTribTotalPercent.
            Apoio.Declaracao(lote).OptanteSimplesNacional = 1;
            Assert.Equal("", Valores(lote).trib.totTrib.Item);
        }

        [Fact]
        public void TotaisDeTributos_de_cada_rps_vem_do_seu_complemento()
        {
            var lote = Apoio.Lote();
            var segundo = Apoio.Lote();
            // Joins two samples into one lote with two RPS, where only the second complement has
            // pIBSMun 0.10. QuantidadeRps, ListaRps and ComplementoServicos keep the same length
            // and order because RPS i takes its totals from complement i.
            segundo.ComplementoServicos[0].Servico.IBSCBS.gIBSCBS.gIBSMun.pIBSMun = 0.10m;
            lote.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps = 2;
            lote.EnviarLoteRpsEnvio.LoteRps.ListaRps = new[] { lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[0], segundo.EnviarLoteRpsEnvio.LoteRps.ListaRps[0] };
            lote.ComplementoServicos = new[] { lote.ComplementoServicos[0], segundo.ComplementoServicos[0] };

            Assert.Equal("0.05", ((TCTribTotalPercent)Valores(lote, 0).trib.totTrib.Item).pTotTribMun);
            Assert.Equal("0.10", ((TCTribTotalPercent)Valores(lote, 1).trib.totTrib.Item).pTotTribMun);
        }

        [Fact]
        public void GrupoIBSCBS_copia_o_pedido_e_usa_os_padroes()
        {
            var lote = Apoio.Lote();
            nfsetipos.tcIBSCBS ibscbs = Apoio.Declaracao(lote).IBSCBS;
            // tpOper "7" and indDest "9" come out as Item5 and Item4, so these codes are
            // translated rather than copied. The other asserted fields come from defaults or from
            // the sample.
            ibscbs.tpOper = "7";
            ibscbs.indDest = "9";
            ibscbs.gRefNFSe = new nfsetipos.tcGRefNFSe { refNFSe = new[] { "NFSE1", "NFSE2" } };
            ibscbs.valores.trib.gCompraGov = new nfsetipos.tcGCompraGov { pRedutor = 12.5m };

            TCRTCInfoIBSCBS grupo = Valores(lote).IBSCBS;
            Assert.Equal(TSRTCFinNFSe.Item0, grupo.finNFSe);
            Assert.Equal(TSRTCIndFinal.Item1, grupo.indFinal);
            Assert.Equal("100301", grupo.cIndOp);
            Assert.Equal(TSRTCTpOper.Item5, grupo.tpOper);
            Assert.Equal(TSRTCTpEnteGov.Item9, grupo.tpEnteGov);
            Assert.Equal(TSRTCIndDest.Item4, grupo.indDest);
            Assert.Equal(new[] { "NFSE1", "NFSE2" }, grupo.gRefNFSe.Items);
            Assert.Equal("000", grupo.valores.trib.gIBSCBS.CST);
            Assert.Equal("000001", grupo.valores.trib.gIBSCBS.cClassTrib);
            Assert.Equal("3550308", grupo.valores.cLocalidadeIncid);
            // pRedutor comes from gCompraGov in the request, and vBC is the sample's base.
            Assert.Equal("12.5", grupo.valores.pRedutor);
            Assert.Equal("1000.00", grupo.valores.vBC);
        }

        [Fact]
        public void Sem_IBSCBS_o_lote_nao_e_convertido()
        {
            var lote = Apoio.Lote();
            Apoio.Declaracao(lote).IBSCBS = null;
            // A declaration without IBSCBS makes the conversion throw ArgumentException instead of
            // producing a lote without that group.
            Assert.Throws<ArgumentException>(() => plugin.ConverteEnviarLoteRpsEnvio(lote));
        }

        [Fact]
        public void Chaves_do_prestador_em_complementos_txt_mudam_os_valores()
        {
            var lote = Apoio.Lote();
            Apoio.Declaracao(lote).Servico.Valores.OutrasRetencoes = 10m;
            Apoio.Declaracao(lote).Servico.Valores.ValorPis = 1m;
            tcValoresDeclaracaoServico semChaves = Valores(lote);
            // Without complementos.txt, the rate of 5.00 passes as is and both ValorIss and
            // OutrasRetencoes are sent. vPis "1" is the declared ValorPis, used unchanged.
            Assert.Equal(5.00m, semChaves.Aliquota);
            Assert.True(semChaves.ValorIssSpecified);
            Assert.True(semChaves.OutrasRetencoesSpecified);
            Assert.Equal("1", semChaves.trib.tribFed.piscofins.vPis);

            // Each line is key;option;value, and the first field ties the line to the sample lote.
            // Both "SIM" and "sim" switch their option on.
            File.WriteAllLines("complementos.txt", new[] {
                "11222333000181;divideAliquotaPor100;SIM",
                "11222333000181;naoEnviarValorIss;sim",
                "11222333000181;naoEnviarOutrasRetencoes;sim",
                "11222333000181;calculaPisCofins;sim" });
            try
            {
                tcValoresDeclaracaoServico comChaves = Valores(lote);
                // divideAliquotaPor100 turns 5.00 into 0.05. The two naoEnviar options clear the
                // Specified flags, so those values are left out of the XML, and ValorIss is also
                // zeroed. calculaPisCofins replaces the declared ValorPis of 1 with 6.50 and 30.00
                // computed on the 1000.00 base.
                Assert.Equal(0.05m, comChaves.Aliquota);
                Assert.False(comChaves.ValorIssSpecified);
                Assert.Equal(0m, comChaves.ValorIss);
                Assert.False(comChaves.OutrasRetencoesSpecified);
                Assert.Equal("6.50", comChaves.trib.tribFed.piscofins.vPis);
                Assert.Equal("30.00", comChaves.trib.tribFed.piscofins.vCofins);
            }
            finally
            {
                // The plugin reads this file again on each conversion, as the two results above
                // show. Deleting it in finally stops it from changing other tests' results.
                File.Delete("complementos.txt");
            }
        }

        [Fact]
        public void CodigoNbs_vem_do_complemento_do_rps_quando_o_rps_nao_tem()
        {
            var lote = Apoio.Lote();
            lote.ComplementoServicos[0].Campos = new[] { new nfsetipos.CampoComplemento { Campo = "CodigoNBS", Valor = "1.0101.11.00" } };
            // The RPS's own CodigoNbs wins over the complement. The complement's CodigoNBS is used
            // only when the RPS has none, with its dots removed: "1.0101.11.00" becomes
            // "101011100".
            Assert.Equal("115021000", plugin.ConverteEnviarLoteRpsEnvio(lote).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.CodigoNbs);

            Apoio.Declaracao(lote).Servico.CodigoNbs = null;
            Assert.Equal("101011100", plugin.ConverteEnviarLoteRpsEnvio(lote).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.CodigoNbs);

            lote.ComplementoServicos[0].Campos = null;
            // With neither source, CodigoNbs stays null.
            Assert.Null(plugin.ConverteEnviarLoteRpsEnvio(lote).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.CodigoNbs);
        }

        [Fact]
        public void Tomador_leva_endereco_contato_e_o_pais_do_complemento()
        {
            var lote = Apoio.Lote();
            // With ExigibilidadeISS 4, MunicipioIncidencia is expected to be left out, and
            // CodigoPais comes from the complement.
            Apoio.Declaracao(lote).Servico.ExigibilidadeISS = 4;
            lote.ComplementoServicos[0].Servico.CodigoPais = "0249";

            tcInfDeclaracaoPrestacaoServico declaracao = plugin.ConverteEnviarLoteRpsEnvio(lote).LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico;
            Assert.Equal("0249", declaracao.Servico.CodigoPais);
            Assert.False(declaracao.Servico.MunicipioIncidenciaSpecified);
            Assert.Equal(tsItemListaServico.Item0107, declaracao.Servico.ItemListaServico);
            Assert.Equal(ItemChoiceType1.Cpf, declaracao.TomadorServico.IdentificacaoTomador.CpfCnpj.ItemElementName);
            // The address fills the Item choice as a tcEndereco. Contato.Items pairs with
            // ItemsElementName by index, so the phone and email must stay in the same order in
            // both arrays.
            var endereco = Assert.IsType<tcEndereco>(declaracao.TomadorServico.Item);
            Assert.Equal(tsUf.SP, endereco.Uf);
            Assert.Equal("01001000", endereco.Cep);
            Assert.Equal(new[] { "1133334444", "tomador@exemplo.com.br" }, declaracao.TomadorServico.Contato.Items);
            Assert.Equal(new[] { ItemsChoiceType.Telefone, ItemsChoiceType.Email }, declaracao.TomadorServico.Contato.ItemsElementName);
        }
    }
}
