// Stand-in for the integrator's (the host's) library nfsetipos: the host's request and message
// types that the plug-in reads, plain classes that XmlSerializer reads from a request file.
using System;
using System.Xml.Serialization;

namespace nfsetipos
{
    public enum ItemChoiceType { Cnpj, Cpf }

    public class tcCpfCnpj
    {
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item;
        [XmlIgnore]
        public ItemChoiceType ItemElementName;
    }

    public class tcIdentificacaoPessoaEmpresa
    {
        public tcCpfCnpj CpfCnpj;
        public string InscricaoMunicipal;
    }

    public class tcIdentificacaoRps
    {
        public string Numero;
        public string Serie;
        public sbyte Tipo;
    }

    public class BeltaroEnviarLoteRpsEnvio
    {
        public EnviarLoteRpsEnvio EnviarLoteRpsEnvio;
        // Um complemento por RPS do lote, na ordem do lote.
        public ComplementoServico[] ComplementoServicos;
    }

    public class EnviarLoteRpsEnvio
    {
        public tcLoteRps LoteRps;
    }

    public class tcLoteRps
    {
        [XmlAttribute]
        public string Id;
        public string NumeroLote;
        public tcCpfCnpj CpfCnpj;
        public string InscricaoMunicipal;
        public int QuantidadeRps;
        [XmlArrayItem("Rps")]
        public tcDeclaracaoPrestacaoServico[] ListaRps;
    }

    public class tcDeclaracaoPrestacaoServico
    {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
    }

    public class tcInfDeclaracaoPrestacaoServico
    {
        public tcInfRps Rps;
        [XmlElement(DataType = "date")]
        public DateTime Competencia;
        public tcDadosServico Servico;
        public tcIdentificacaoPessoaEmpresa Prestador;
        public tcDadosTomador Tomador;
        public sbyte RegimeEspecialTributacao;
        [XmlIgnore]
        public bool RegimeEspecialTributacaoSpecified;
        public sbyte OptanteSimplesNacional;
        public sbyte IncentivoFiscal;
        public tcIBSCBS IBSCBS;
    }

    public class tcInfRps
    {
        [XmlAttribute]
        public string Id;
        public tcIdentificacaoRps IdentificacaoRps;
        [XmlElement(DataType = "date")]
        public DateTime DataEmissao;
        public sbyte Status;
        public tcIdentificacaoRps RpsSubstituido;
    }

    public class tcDadosServico
    {
        public tcValoresDeclaracaoServico Valores;
        public sbyte IssRetido;
        public sbyte ResponsavelRetencao;
        public string ItemListaServico;
        public int CodigoCnae;
        [XmlIgnore]
        public bool CodigoCnaeSpecified;
        public string CodigoTributacaoMunicipio;
        public string CodigoNbs;
        public string Discriminacao;
        public int CodigoMunicipio;
        public sbyte ExigibilidadeISS;
        public string NumeroProcesso;
        public string tpRetPisCofins;
    }

    public class tcValoresDeclaracaoServico
    {
        public decimal ValorServicos;
        public decimal ValorDeducoes;
        public decimal ValorPis;
        [XmlIgnore]
        public bool ValorPisSpecified;
        public decimal ValorCofins;
        [XmlIgnore]
        public bool ValorCofinsSpecified;
        public decimal ValorInss;
        public decimal ValorIr;
        public decimal ValorCsll;
        public decimal OutrasRetencoes;
        public decimal ValorIss;
        [XmlIgnore]
        public bool ValorIssSpecified;
        public decimal Aliquota;
        [XmlIgnore]
        public bool AliquotaSpecified;
        public decimal DescontoIncondicionado;
        public decimal DescontoCondicionado;
    }

    public class tcDadosTomador
    {
        public tcIdentificacaoPessoaEmpresa IdentificacaoTomador;
        public string RazaoSocial;
        public tcEndereco Endereco;
        public tcContato Contato;
    }

    public class tcEndereco
    {
        public string Endereco;
        public string Numero;
        public string Complemento;
        public string Bairro;
        public int CodigoMunicipio;
        public string Uf;
        public string Cep;
    }

    public class tcContato
    {
        public string Telefone;
        public string Email;
    }

    // Grupo IBS/CBS da reforma tributária, como o integrador o recebe.
    public class tcIBSCBS
    {
        public string indFinal;
        public string cIndOp;
        public string tpOper;
        public tcGRefNFSe gRefNFSe;
        public string tpEnteGov;
        public string indDest;
        public tcValoresIBSCBS valores;
    }

    public class tcGRefNFSe
    {
        [XmlElement("refNFSe")]
        public string[] refNFSe;
    }

    public class tcValoresIBSCBS
    {
        public tcTrib trib;
    }

    public class tcTrib
    {
        public tcGIBSCBS gIBSCBS;
        public tcGCompraGov gCompraGov;
    }

    public class tcGIBSCBS
    {
        public string CST;
        public string cClassTrib;
    }

    public class tcGCompraGov
    {
        public decimal? pRedutor;
    }

    public class ComplementoServico
    {
        public ComplementoServicoServico Servico;
        public CampoComplemento[] Campos;
    }

    public class ComplementoServicoServico
    {
        public string CodigoPais;
        public tcIBSCBSServico IBSCBS;
    }

    public class CampoComplemento
    {
        public string Campo;
        public string Valor;
    }

    public class tcIBSCBSServico
    {
        public tcGIBSCBSServico gIBSCBS;
    }

    // Alíquotas de IBS municipal, IBS estadual e CBS do serviço.
    public class tcGIBSCBSServico
    {
        public tcGIBSMun gIBSMun;
        public tcGIBSUF gIBSUF;
        public tcGCBS gCBS;
    }

    public class tcGIBSMun
    {
        public decimal? pIBSMun;
        public tcGRed gRed;
    }

    public class tcGIBSUF
    {
        public decimal? pIBSUF;
        public tcGRed gRed;
    }

    public class tcGCBS
    {
        public decimal? pCBS;
        public tcGRed gRed;
    }

    public class tcGRed
    {
        public decimal? pAliqEfet;
    }

    public class BeltaroConsultarLoteRpsEnvio
    {
        public ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio;
    }

    public class ConsultarLoteRpsEnvio
    {
        public tcIdentificacaoPessoaEmpresa Prestador;
        public string Protocolo;
    }

    public class BeltaroConsultarNfseRpsEnvio
    {
        public ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio;
    }

    public class ConsultarNfseRpsEnvio
    {
        public tcIdentificacaoRps IdentificacaoRps;
        public tcIdentificacaoPessoaEmpresa Prestador;
    }

    public class BeltaroConsultarNfseEnvio
    {
        public ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio;
    }

    public class ConsultarNfseFaixaEnvio
    {
        public tcIdentificacaoPessoaEmpresa Prestador;
        public tcFaixa Faixa;
        public string Pagina;
    }

    public class tcFaixa
    {
        public string NumeroNfseInicial;
        public string NumeroNfseFinal;
    }

    public class BeltaroCancelarNfseEnvio
    {
        public CancelarNfseEnvio CancelarNfseEnvio;
    }

    public class CancelarNfseEnvio
    {
        public tcPedidoCancelamento Pedido;
    }

    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento;
    }

    public class tcInfPedidoCancelamento
    {
        [XmlAttribute]
        public string Id;
        public tcIdentificacaoNfse IdentificacaoNfse;
        public sbyte CodigoCancelamento;
    }

    public class tcIdentificacaoNfse
    {
        public string Numero;
        public tcCpfCnpj CpfCnpj;
        public string InscricaoMunicipal;
        public int CodigoMunicipio;
    }

    public class ListaMensagemRetorno
    {
        public tcMensagemRetorno[] MensagemRetorno;
    }

    public class tcMensagemRetorno
    {
        public string Codigo;
        public string Mensagem;
        public string Correcao;
    }

    public class ListaMensagemRetornoLote
    {
        public tcMensagemRetornoLote[] MensagemRetorno;
    }

    public class tcMensagemRetornoLote
    {
        public tcIdentificacaoRps IdentificacaoRps;
        public string Codigo;
        public string Mensagem;
    }
}
