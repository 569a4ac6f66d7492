// Classes XmlSerializer do leiaute GISS 2.04 RTC (namespace http://www.abrasf.org.br/nfse.xsd),
// no formato que o xsd.exe /classes /fields escreve, com os tipos e membros que o plugin usa.
namespace nfse_giss_204_rtc
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class EnviarLoteRpsEnvio
    {
        /// <summary>
        /// This is a root document, so XmlSerializer uses the class name as the root element name
        /// in the shared namespace. Renaming the class changes the XML that is produced and
        /// accepted. Fields become child elements in the order they are declared, so reordering
        /// them reorders the output. A null LoteRps omits the element.
        /// </summary>
        public tcLoteRps LoteRps;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcLoteRps
    {
        /// <summary>
        /// Strings such as this are written as given, with no trimming, padding or numeric
        /// formatting; a null string omits the element.
        /// </summary>
        public string NumeroLote;
        public tcIdentificacaoPessoaEmpresa Prestador;
        /// <summary>
        /// This value is not taken from ListaRps.Length. It is always written, 0 when unset, so a
        /// lot holding three Rps needs QuantidadeRps set to 3 by the caller.
        /// </summary>
        public int QuantidadeRps;
        /// <summary>
        /// The array is written as a ListaRps wrapper holding one Rps child per entry.
        /// IsNullable=false means a null entry produces no Rps element, and a null array omits the
        /// wrapper entirely.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Rps", IsNullable=false)]
        public tcDeclaracaoPrestacaoServico[] ListaRps;
        /// <summary>
        /// Id is written as an XML attribute on the LoteRps element, not as a child element; null
        /// omits the attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
        /// <summary>
        /// versao is also an attribute; only reference-typed attributes like these two can be left
        /// out by setting them to null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versao;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoPessoaEmpresa
    {
        /// <summary>
        /// tcIdentificacaoPessoaEmpresa is shared by the lot, each declaration, the taker and the
        /// query and cancellation requests, so a change here affects all of them.
        /// </summary>
        public tcCpfCnpj CpfCnpj;
        public string InscricaoMunicipal;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcCpfCnpj
    {
        /// <summary>
        /// Item's element name, Cnpj or Cpf, comes from ItemElementName rather than from the string
        /// itself. For example, Item "123" with ItemElementName Cpf is written as a Cpf element
        /// holding 123. When reading, the serializer fills ItemElementName from whichever element
        /// was found.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;
        /// <summary>
        /// XmlIgnore keeps ItemElementName out of the XML; it only selects the element name. Its
        /// default is Cnpj, the first member, so a Cpf value must be marked explicitly.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName;
    }

    /// <summary>
    /// The member names must equal the element names listed on tcCpfCnpj.Item exactly.
    /// IncludeInSchema=false keeps this selector type out of any generated schema.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum ItemChoiceType1
    {
        Cnpj,
        Cpf
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDeclaracaoPrestacaoServico
    {
        /// <summary>
        /// Each Rps element of the list wraps one InfDeclaracaoPrestacaoServico; a null value omits
        /// that inner element.
        /// </summary>
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfDeclaracaoPrestacaoServico
    {
        public tcInfRps Rps;
        /// <summary>
        /// DataType date writes only the yyyy-MM-dd part, so any time of day is dropped. When read
        /// back, the time is midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Competencia;
        public tcDadosServico Servico;
        public tcIdentificacaoPessoaEmpresa Prestador;
        public tcDadosTomador TomadorServico;
        /// <summary>
        /// tcDadosIntermediario has no members. A non-null instance is written as an empty
        /// Intermediario element and null omits it; when reading, any children it holds are not
        /// kept.
        /// </summary>
        public tcDadosIntermediario Intermediario;
        /// <summary>
        /// RegimeEspecialTributacao is written only when RegimeEspecialTributacaoSpecified is true,
        /// and reading sets that flag when the element is present. Setting the value alone emits
        /// nothing.
        /// </summary>
        public sbyte RegimeEspecialTributacao;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegimeEspecialTributacaoSpecified;
        /// <summary>
        /// OptanteSimplesNacional and IncentivoFiscal have no Specified flag, so both are always
        /// written, as 0 when never set. As sbyte they hold -128 to 127.
        /// </summary>
        public sbyte OptanteSimplesNacional;
        public sbyte IncentivoFiscal;
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfRps
    {
        /// <summary>
        /// IdentificacaoRps uses the same tcIdentificacaoRps type as RpsSubstituido and the RPS
        /// query, so its Numero, Serie and Tipo layout is shared.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataEmissao;
        /// <summary>
        /// Status is always written as a number; it has no Specified flag.
        /// </summary>
        public sbyte Status;
        /// <summary>
        /// RpsSubstituido is written only when it is non-null.
        /// </summary>
        public tcIdentificacaoRps RpsSubstituido;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoRps
    {
        public string Numero;
        public string Serie;
        /// <summary>
        /// Tipo is a value type and is always written, 0 when unset.
        /// </summary>
        public sbyte Tipo;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDadosServico
    {
        /// <summary>
        /// Valores is written first inside Servico because it is declared first; the element order
        /// of tcDadosServico follows these declarations.
        /// </summary>
        public tcValoresDeclaracaoServico Valores;
        /// <summary>
        /// IssRetido and ResponsavelRetencao are both always written; neither can be omitted,
        /// because they have no Specified flag.
        /// </summary>
        public sbyte IssRetido;
        public sbyte ResponsavelRetencao;
        /// <summary>
        /// ItemListaServico is written as the dotted text of its enum member. The default is
        /// Item0101, so an unset value is sent as 01.01 rather than left out.
        /// </summary>
        public tsItemListaServico ItemListaServico;
        /// <summary>
        /// CodigoCnae is emitted only when CodigoCnaeSpecified is true. An unset code is therefore
        /// left out instead of being written as 0.
        /// </summary>
        public int CodigoCnae;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCnaeSpecified;
        public string CodigoTributacaoMunicipio;
        public string CodigoNbs;
        public string Discriminacao;
        /// <summary>
        /// CodigoMunicipio has no Specified companion and is always written, 0 when not filled.
        /// </summary>
        public int CodigoMunicipio;
        /// <summary>
        /// CodigoPais is a string, so it goes out as given and is omitted when null.
        /// </summary>
        public string CodigoPais;
        /// <summary>
        /// ExigibilidadeISS is always written as a number, 0 when never set.
        /// </summary>
        public sbyte ExigibilidadeISS;
        /// <summary>
        /// MunicipioIncidencia follows the same rule: it is sent only with
        /// MunicipioIncidenciaSpecified set.
        /// </summary>
        public int MunicipioIncidencia;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioIncidenciaSpecified;
        public string NumeroProcesso;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcValoresDeclaracaoServico
    {
        /// <summary>
        /// ValorServicos has no Specified flag and is always written. Decimals are formatted
        /// culture-independently with a period and keep their scale, so 1500.50m becomes 1500.50
        /// and 10m becomes 10.
        /// </summary>
        public decimal ValorServicos;
        /// <summary>
        /// This and each decimal below are paired with a Specified flag: the element appears only
        /// when its flag is true, whatever the value. A deduction of 0 can be sent explicitly by
        /// setting the flag with a zero value.
        /// </summary>
        public decimal ValorDeducoes;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDeducoesSpecified;
        /// <summary>
        /// ValorPis is emitted only when ValorPisSpecified is true.
        /// </summary>
        public decimal ValorPis;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPisSpecified;
        /// <summary>
        /// The same rule holds for ValorCofins through DescontoCondicionado: each needs its own
        /// flag set to true, one per field.
        /// </summary>
        public decimal ValorCofins;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCofinsSpecified;
        public decimal ValorInss;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorInssSpecified;
        public decimal ValorIr;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIrSpecified;
        public decimal ValorCsll;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCsllSpecified;
        public decimal OutrasRetencoes;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutrasRetencoesSpecified;
        /// <summary>
        /// ValorIss is written only when ValorIssSpecified is true; reading an XML that has
        /// ValorIss sets that flag.
        /// </summary>
        public decimal ValorIss;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIssSpecified;
        /// <summary>
        /// Aliquota is formatted like the other decimals, with no conversion, so the scale the
        /// caller uses is what gets sent.
        /// </summary>
        public decimal Aliquota;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified;
        public decimal DescontoIncondicionado;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoIncondicionadoSpecified;
        public decimal DescontoCondicionado;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoCondicionadoSpecified;
        /// <summary>
        /// trib and IBSCBS are class-typed, so they are omitted when null and come last inside
        /// Valores, after the discount fields.
        /// </summary>
        public TCInfoTributacao trib;
        public TCRTCInfoIBSCBS IBSCBS;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCInfoTributacao
    {
        /// <summary>
        /// tribFed and totTrib may each be null independently, which omits that element.
        /// </summary>
        public TCTribFederal tribFed;
        public TCTribTotal totTrib;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCTribFederal
    {
        /// <summary>
        /// piscofins is written only when it is non-null.
        /// </summary>
        public TCTribOutrosPisCofins piscofins;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCTribOutrosPisCofins
    {
        /// <summary>
        /// CST is an enum without a Specified flag, so it is always written. Its default Item00
        /// goes out as 00.
        /// </summary>
        public TSTipoCST CST;
        /// <summary>
        /// The base, rates and amounts here are strings, unlike the decimals in
        /// tcValoresDeclaracaoServico. They are sent exactly as the caller formats them, with no
        /// culture handling.
        /// </summary>
        public string vBCPisCofins;
        public string pAliqPis;
        public string pAliqCofins;
        public string vPis;
        public string vCofins;
        /// <summary>
        /// tpRetPisCofins is written only when tpRetPisCofinsSpecified is true.
        /// </summary>
        public TSTipoRetPISCofins tpRetPisCofins;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpRetPisCofinsSpecified;
    }

    /// <summary>
    /// Each member maps to a two-digit text through XmlEnum, and only these ten texts can be read.
    /// Other text makes deserialization fail.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSTipoCST
    {
        [System.Xml.Serialization.XmlEnumAttribute("00")]
        Item00,
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01,
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02,
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        Item03,
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        Item04,
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        Item05,
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        Item06,
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        Item07,
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        Item08,
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        Item09
    }

    /// <summary>
    /// Only the texts 1 and 2 are accepted. Member Item2 has numeric value 1, so casting numbers
    /// does not give the matching text.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSTipoRetPISCofins
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCTribTotal
    {
        /// <summary>
        /// The runtime type of Item picks the element: a TCTribTotalPercent instance is written as
        /// pTotTrib and a string as pTotTribSN. Any other type fails at serialization, and null
        /// writes neither element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pTotTrib", typeof(TCTribTotalPercent))]
        [System.Xml.Serialization.XmlElementAttribute("pTotTribSN", typeof(string))]
        public object Item;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCTribTotalPercent
    {
        /// <summary>
        /// The three percentages are plain strings, written verbatim and omitted when null.
        /// </summary>
        public string pTotTribFed;
        public string pTotTribEst;
        public string pTotTribMun;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCRTCInfoIBSCBS
    {
        /// <summary>
        /// finNFSe has a single member, so it is always written as 0.
        /// </summary>
        public TSRTCFinNFSe finNFSe;
        /// <summary>
        /// indFinal is always written and defaults to Item0, text 0.
        /// </summary>
        public TSRTCIndFinal indFinal;
        /// <summary>
        /// cIndOp is a free string, so no list of values is enforced on it.
        /// </summary>
        public string cIndOp;
        /// <summary>
        /// tpOper is emitted only when tpOperSpecified is true.
        /// </summary>
        public TSRTCTpOper tpOper;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tpOperSpecified;
        /// <summary>
        /// gRefNFSe is included only when it is non-null.
        /// </summary>
        public TCRTCInfoIBSCBSGRefNFSe gRefNFSe;
        /// <summary>
        /// tpEnteGov and indDest have no Specified flag, so both are always written. tpEnteGov
        /// defaults to Item1, text 1, and indDest to Item0, text 0.
        /// </summary>
        public TSRTCTpEnteGov tpEnteGov;
        public TSRTCIndDest indDest;
        /// <summary>
        /// valores is the last child of IBSCBS by declaration order.
        /// </summary>
        public TCRTCInfoValoresIBSCBS valores;
    }

    /// <summary>
    /// XmlEnum ties each member to its text independently of the member's numeric value.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSRTCFinNFSe
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0
    }

    /// <summary>
    /// The members' numeric values are 0 and 1 by position, and here they happen to equal their
    /// texts.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSRTCIndFinal
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1
    }

    /// <summary>
    /// Item1 has numeric value 0 but is written as 1, so (TSRTCTpOper)1 means Item2, text 2.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSRTCTpOper
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5
    }

    /// <summary>
    /// The texts skip from 4 to 9, while the numeric values run 0 to 4 by position. For example,
    /// (int)TSRTCTpEnteGov.Item9 is 4, yet it is written as 9.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSRTCTpEnteGov
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9
    }

    /// <summary>
    /// Item0 through Item4 have numeric values 0 to 4, equal to their texts.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum TSRTCIndDest
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0,
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCRTCInfoIBSCBSGRefNFSe
    {
        /// <summary>
        /// Without XmlArray, the array is flattened: each entry becomes its own refNFSe element
        /// directly under gRefNFSe, with no wrapper. A null array yields an empty gRefNFSe element
        /// when the parent object exists.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("refNFSe")]
        public string[] Items;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCRTCInfoValoresIBSCBS
    {
        /// <summary>
        /// vBC, pRedutor and cLocalidadeIncid are strings sent verbatim and omitted when null.
        /// </summary>
        public string vBC;
        public string pRedutor;
        public string cLocalidadeIncid;
        /// <summary>
        /// trib reuses no type from tcValoresDeclaracaoServico.trib; the same element name holds a
        /// different structure here.
        /// </summary>
        public TCRTCInfoTributosIBSCBS trib;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCRTCInfoTributosIBSCBS
    {
        /// <summary>
        /// gIBSCBS is written only when it is non-null.
        /// </summary>
        public TCRTCInfoTributosSitClas gIBSCBS;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class TCRTCInfoTributosSitClas
    {
        /// <summary>
        /// This CST is a plain string, unlike the TSTipoCST enum in TCTribOutrosPisCofins, so any
        /// text passes through unchecked.
        /// </summary>
        public string CST;
        public string cClassTrib;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDadosTomador
    {
        /// <summary>
        /// IdentificacaoTomador reuses tcIdentificacaoPessoaEmpresa, including its Cnpj or Cpf
        /// choice.
        /// </summary>
        public tcIdentificacaoPessoaEmpresa IdentificacaoTomador;
        public string RazaoSocial;
        /// <summary>
        /// The Endereco element is produced only when Item holds a tcEndereco. Null omits it, and
        /// an object of any other type fails at serialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Endereco", typeof(tcEndereco))]
        public object Item;
        public tcContato Contato;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcEndereco
    {
        /// <summary>
        /// Here Endereco is a string child of the Endereco element, not the object on
        /// tcDadosTomador.
        /// </summary>
        public string Endereco;
        public string Numero;
        public string Complemento;
        public string Bairro;
        /// <summary>
        /// CodigoMunicipio is always written here too, 0 when unset.
        /// </summary>
        public int CodigoMunicipio;
        /// <summary>
        /// tsUf has no XmlEnum attributes, so the member name itself is the text. Uf is always
        /// written, and an unset value goes out as AC, the first member.
        /// </summary>
        public tsUf Uf;
        /// <summary>
        /// Cep is a string, so leading zeros are kept as typed.
        /// </summary>
        public string Cep;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcContato
    {
        /// <summary>
        /// Items and ItemsElementName are parallel arrays: entry i of Items is written under the
        /// element named by entry i of ItemsElementName. For example, Items of two strings with
        /// names {Telefone, Email} writes a Telefone element, then an Email element, in that order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Email", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Telefone", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public string[] Items;
        /// <summary>
        /// This array is filled on reading and must match Items in length on writing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName;
    }

    /// <summary>
    /// The member names must equal the element names on tcContato.Items exactly.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum ItemsChoiceType
    {
        /// <summary>
        /// A selector value of Email makes the paired string an Email element.
        /// </summary>
        Email,
        /// <summary>
        /// A selector value of Telefone makes the paired string a Telefone element.
        /// </summary>
        Telefone
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcDadosIntermediario
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarLoteRpsEnvio
    {
        /// <summary>
        /// This is a root document like EnviarLoteRpsEnvio, and its root element is named
        /// ConsultarLoteRpsEnvio.
        /// </summary>
        public tcIdentificacaoPessoaEmpresa Prestador;
        /// <summary>
        /// Protocolo is a string, written verbatim and omitted when null.
        /// </summary>
        public string Protocolo;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseRpsEnvio
    {
        /// <summary>
        /// This is a root document; IdentificacaoRps is written before Prestador because of
        /// declaration order.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;
        public tcIdentificacaoPessoaEmpresa Prestador;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ConsultarNfseFaixaEnvio
    {
        /// <summary>
        /// This is a root document named ConsultarNfseFaixaEnvio; Prestador, Faixa and Pagina are
        /// written in this order.
        /// </summary>
        public tcIdentificacaoPessoaEmpresa Prestador;
        public ConsultarNfseFaixaEnvioFaixa Faixa;
        /// <summary>
        /// Pagina is a string, so nothing checks that it holds a number.
        /// </summary>
        public string Pagina;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class ConsultarNfseFaixaEnvioFaixa
    {
        /// <summary>
        /// Both ends of the range are strings and are omitted when null.
        /// </summary>
        public string NumeroNfseInicial;
        public string NumeroNfseFinal;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class CancelarNfseEnvio
    {
        /// <summary>
        /// This is a root document whose only child is Pedido, omitted when null.
        /// </summary>
        public tcPedidoCancelamento Pedido;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcPedidoCancelamento
    {
        /// <summary>
        /// InfPedidoCancelamento is written only when it is non-null.
        /// </summary>
        public tcInfPedidoCancelamento InfPedidoCancelamento;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcInfPedidoCancelamento
    {
        /// <summary>
        /// IdentificacaoNfse is left out when null.
        /// </summary>
        public tcIdentificacaoNfse IdentificacaoNfse;
        /// <summary>
        /// CodigoCancelamento is always written, 0 when unset.
        /// </summary>
        public sbyte CodigoCancelamento;
        /// <summary>
        /// Id is written as an attribute on InfPedidoCancelamento.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcIdentificacaoNfse
    {
        /// <summary>
        /// Numero, CpfCnpj and InscricaoMunicipal are omitted when null; CodigoMunicipio is a value
        /// type and always present.
        /// </summary>
        public string Numero;
        public tcCpfCnpj CpfCnpj;
        public string InscricaoMunicipal;
        public int CodigoMunicipio;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ListaMensagemRetorno
    {
        /// <summary>
        /// This is a root document whose MensagemRetorno entries are flattened into repeated
        /// elements directly under ListaMensagemRetorno.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcMensagemRetorno
    {
        /// <summary>
        /// Codigo, Mensagem and Correcao are plain strings; any of them is null when its element is
        /// absent from what was read.
        /// </summary>
        public string Codigo;
        public string Mensagem;
        public string Correcao;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
    public partial class ListaMensagemRetornoLote
    {
        /// <summary>
        /// This is a root document; it flattens its entries like ListaMensagemRetorno but holds
        /// tcMensagemRetornoLote items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetornoLote[] MensagemRetorno;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public partial class tcMensagemRetornoLote
    {
        /// <summary>
        /// Each lot message can carry the identification of the RPS it refers to, which is null
        /// when absent.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;
        public string Codigo;
        public string Mensagem;
    }

    /// <summary>
    /// Each member's text is the dotted code given in XmlEnum, while the member name drops the dot.
    /// For example, Item0101 is written as 01.01. Only the listed codes can be read; text such as
    /// 03.01 has no member, so deserializing it fails.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum tsItemListaServico
    {
        [System.Xml.Serialization.XmlEnumAttribute("01.01")]
        Item0101,
        [System.Xml.Serialization.XmlEnumAttribute("01.02")]
        Item0102,
        [System.Xml.Serialization.XmlEnumAttribute("01.03")]
        Item0103,
        [System.Xml.Serialization.XmlEnumAttribute("01.04")]
        Item0104,
        [System.Xml.Serialization.XmlEnumAttribute("01.05")]
        Item0105,
        [System.Xml.Serialization.XmlEnumAttribute("01.06")]
        Item0106,
        [System.Xml.Serialization.XmlEnumAttribute("01.07")]
        Item0107,
        [System.Xml.Serialization.XmlEnumAttribute("01.08")]
        Item0108,
        /// <summary>
        /// The list moves from 01.08 straight to 02.01 and then to 03.02; each of these is a
        /// separate member.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("02.01")]
        Item0201,
        [System.Xml.Serialization.XmlEnumAttribute("03.02")]
        Item0302,
        [System.Xml.Serialization.XmlEnumAttribute("03.03")]
        Item0303,
        [System.Xml.Serialization.XmlEnumAttribute("03.04")]
        Item0304,
        [System.Xml.Serialization.XmlEnumAttribute("03.05")]
        Item0305,
        [System.Xml.Serialization.XmlEnumAttribute("04.01")]
        Item0401,
        [System.Xml.Serialization.XmlEnumAttribute("04.02")]
        Item0402,
        [System.Xml.Serialization.XmlEnumAttribute("04.03")]
        Item0403,
        [System.Xml.Serialization.XmlEnumAttribute("04.04")]
        Item0404,
        [System.Xml.Serialization.XmlEnumAttribute("04.05")]
        Item0405,
        [System.Xml.Serialization.XmlEnumAttribute("04.06")]
        Item0406,
        [System.Xml.Serialization.XmlEnumAttribute("04.07")]
        Item0407,
        [System.Xml.Serialization.XmlEnumAttribute("04.08")]
        Item0408,
        [System.Xml.Serialization.XmlEnumAttribute("04.09")]
        Item0409,
        [System.Xml.Serialization.XmlEnumAttribute("04.10")]
        Item0410,
        [System.Xml.Serialization.XmlEnumAttribute("04.11")]
        Item0411,
        [System.Xml.Serialization.XmlEnumAttribute("04.12")]
        Item0412,
        [System.Xml.Serialization.XmlEnumAttribute("04.13")]
        Item0413,
        [System.Xml.Serialization.XmlEnumAttribute("04.14")]
        Item0414,
        [System.Xml.Serialization.XmlEnumAttribute("04.15")]
        Item0415,
        [System.Xml.Serialization.XmlEnumAttribute("04.16")]
        Item0416,
        [System.Xml.Serialization.XmlEnumAttribute("04.17")]
        Item0417,
        [System.Xml.Serialization.XmlEnumAttribute("04.18")]
        Item0418,
        [System.Xml.Serialization.XmlEnumAttribute("04.19")]
        Item0419,
        [System.Xml.Serialization.XmlEnumAttribute("04.20")]
        Item0420,
        [System.Xml.Serialization.XmlEnumAttribute("04.21")]
        Item0421,
        [System.Xml.Serialization.XmlEnumAttribute("04.22")]
        Item0422,
        [System.Xml.Serialization.XmlEnumAttribute("04.23")]
        Item0423,
        [System.Xml.Serialization.XmlEnumAttribute("05.01")]
        Item0501,
        [System.Xml.Serialization.XmlEnumAttribute("05.02")]
        Item0502,
        [System.Xml.Serialization.XmlEnumAttribute("05.03")]
        Item0503,
        [System.Xml.Serialization.XmlEnumAttribute("05.04")]
        Item0504,
        [System.Xml.Serialization.XmlEnumAttribute("05.05")]
        Item0505,
        [System.Xml.Serialization.XmlEnumAttribute("05.06")]
        Item0506,
        [System.Xml.Serialization.XmlEnumAttribute("05.07")]
        Item0507,
        [System.Xml.Serialization.XmlEnumAttribute("05.08")]
        Item0508,
        [System.Xml.Serialization.XmlEnumAttribute("05.09")]
        Item0509,
        [System.Xml.Serialization.XmlEnumAttribute("06.01")]
        Item0601,
        [System.Xml.Serialization.XmlEnumAttribute("06.02")]
        Item0602,
        [System.Xml.Serialization.XmlEnumAttribute("06.03")]
        Item0603,
        [System.Xml.Serialization.XmlEnumAttribute("06.04")]
        Item0604,
        [System.Xml.Serialization.XmlEnumAttribute("06.05")]
        Item0605,
        [System.Xml.Serialization.XmlEnumAttribute("07.01")]
        Item0701,
        [System.Xml.Serialization.XmlEnumAttribute("07.02")]
        Item0702,
        [System.Xml.Serialization.XmlEnumAttribute("07.03")]
        Item0703,
        [System.Xml.Serialization.XmlEnumAttribute("07.04")]
        Item0704,
        [System.Xml.Serialization.XmlEnumAttribute("07.05")]
        Item0705,
        [System.Xml.Serialization.XmlEnumAttribute("07.06")]
        Item0706,
        [System.Xml.Serialization.XmlEnumAttribute("07.07")]
        Item0707,
        [System.Xml.Serialization.XmlEnumAttribute("07.08")]
        Item0708,
        [System.Xml.Serialization.XmlEnumAttribute("07.09")]
        Item0709,
        [System.Xml.Serialization.XmlEnumAttribute("07.10")]
        Item0710,
        [System.Xml.Serialization.XmlEnumAttribute("07.11")]
        Item0711,
        [System.Xml.Serialization.XmlEnumAttribute("07.12")]
        Item0712,
        [System.Xml.Serialization.XmlEnumAttribute("07.13")]
        Item0713,
        /// <summary>
        /// 07.13 is followed directly by 07.16, so 07.14 and 07.15 have no member.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("07.16")]
        Item0716,
        [System.Xml.Serialization.XmlEnumAttribute("07.17")]
        Item0717,
        [System.Xml.Serialization.XmlEnumAttribute("07.18")]
        Item0718,
        [System.Xml.Serialization.XmlEnumAttribute("07.19")]
        Item0719,
        [System.Xml.Serialization.XmlEnumAttribute("07.20")]
        Item0720,
        [System.Xml.Serialization.XmlEnumAttribute("07.21")]
        Item0721,
        [System.Xml.Serialization.XmlEnumAttribute("07.22")]
        Item0722,
        [System.Xml.Serialization.XmlEnumAttribute("08.01")]
        Item0801,
        [System.Xml.Serialization.XmlEnumAttribute("08.02")]
        Item0802,
        [System.Xml.Serialization.XmlEnumAttribute("09.01")]
        Item0901,
        [System.Xml.Serialization.XmlEnumAttribute("09.02")]
        Item0902,
        [System.Xml.Serialization.XmlEnumAttribute("09.03")]
        Item0903,
        [System.Xml.Serialization.XmlEnumAttribute("10.01")]
        Item1001,
        [System.Xml.Serialization.XmlEnumAttribute("10.02")]
        Item1002,
        [System.Xml.Serialization.XmlEnumAttribute("10.03")]
        Item1003,
        [System.Xml.Serialization.XmlEnumAttribute("10.04")]
        Item1004,
        [System.Xml.Serialization.XmlEnumAttribute("10.05")]
        Item1005,
        [System.Xml.Serialization.XmlEnumAttribute("10.06")]
        Item1006,
        [System.Xml.Serialization.XmlEnumAttribute("10.07")]
        Item1007,
        [System.Xml.Serialization.XmlEnumAttribute("10.08")]
        Item1008,
        [System.Xml.Serialization.XmlEnumAttribute("10.09")]
        Item1009,
        [System.Xml.Serialization.XmlEnumAttribute("10.10")]
        Item1010,
        [System.Xml.Serialization.XmlEnumAttribute("11.01")]
        Item1101,
        [System.Xml.Serialization.XmlEnumAttribute("11.02")]
        Item1102,
        [System.Xml.Serialization.XmlEnumAttribute("11.03")]
        Item1103,
        [System.Xml.Serialization.XmlEnumAttribute("11.04")]
        Item1104,
        [System.Xml.Serialization.XmlEnumAttribute("12.01")]
        Item1201,
        [System.Xml.Serialization.XmlEnumAttribute("12.02")]
        Item1202,
        [System.Xml.Serialization.XmlEnumAttribute("12.03")]
        Item1203,
        [System.Xml.Serialization.XmlEnumAttribute("12.04")]
        Item1204,
        [System.Xml.Serialization.XmlEnumAttribute("12.05")]
        Item1205,
        [System.Xml.Serialization.XmlEnumAttribute("12.06")]
        Item1206,
        [System.Xml.Serialization.XmlEnumAttribute("12.07")]
        Item1207,
        [System.Xml.Serialization.XmlEnumAttribute("12.08")]
        Item1208,
        [System.Xml.Serialization.XmlEnumAttribute("12.09")]
        Item1209,
        [System.Xml.Serialization.XmlEnumAttribute("12.10")]
        Item1210,
        [System.Xml.Serialization.XmlEnumAttribute("12.11")]
        Item1211,
        [System.Xml.Serialization.XmlEnumAttribute("12.12")]
        Item1212,
        [System.Xml.Serialization.XmlEnumAttribute("12.13")]
        Item1213,
        [System.Xml.Serialization.XmlEnumAttribute("12.14")]
        Item1214,
        [System.Xml.Serialization.XmlEnumAttribute("12.15")]
        Item1215,
        [System.Xml.Serialization.XmlEnumAttribute("12.16")]
        Item1216,
        [System.Xml.Serialization.XmlEnumAttribute("12.17")]
        Item1217,
        /// <summary>
        /// Group 13 starts at 13.02 in this list.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("13.02")]
        Item1302,
        [System.Xml.Serialization.XmlEnumAttribute("13.03")]
        Item1303,
        [System.Xml.Serialization.XmlEnumAttribute("13.04")]
        Item1304,
        [System.Xml.Serialization.XmlEnumAttribute("13.05")]
        Item1305,
        [System.Xml.Serialization.XmlEnumAttribute("14.01")]
        Item1401,
        [System.Xml.Serialization.XmlEnumAttribute("14.02")]
        Item1402,
        [System.Xml.Serialization.XmlEnumAttribute("14.03")]
        Item1403,
        [System.Xml.Serialization.XmlEnumAttribute("14.04")]
        Item1404,
        [System.Xml.Serialization.XmlEnumAttribute("14.05")]
        Item1405,
        [System.Xml.Serialization.XmlEnumAttribute("14.06")]
        Item1406,
        [System.Xml.Serialization.XmlEnumAttribute("14.07")]
        Item1407,
        [System.Xml.Serialization.XmlEnumAttribute("14.08")]
        Item1408,
        [System.Xml.Serialization.XmlEnumAttribute("14.09")]
        Item1409,
        [System.Xml.Serialization.XmlEnumAttribute("14.10")]
        Item1410,
        [System.Xml.Serialization.XmlEnumAttribute("14.11")]
        Item1411,
        [System.Xml.Serialization.XmlEnumAttribute("14.12")]
        Item1412,
        [System.Xml.Serialization.XmlEnumAttribute("14.13")]
        Item1413,
        [System.Xml.Serialization.XmlEnumAttribute("15.01")]
        Item1501,
        [System.Xml.Serialization.XmlEnumAttribute("15.02")]
        Item1502,
        [System.Xml.Serialization.XmlEnumAttribute("15.03")]
        Item1503,
        [System.Xml.Serialization.XmlEnumAttribute("15.04")]
        Item1504,
        [System.Xml.Serialization.XmlEnumAttribute("15.05")]
        Item1505,
        [System.Xml.Serialization.XmlEnumAttribute("15.06")]
        Item1506,
        [System.Xml.Serialization.XmlEnumAttribute("15.07")]
        Item1507,
        [System.Xml.Serialization.XmlEnumAttribute("15.08")]
        Item1508,
        [System.Xml.Serialization.XmlEnumAttribute("15.09")]
        Item1509,
        [System.Xml.Serialization.XmlEnumAttribute("15.10")]
        Item1510,
        [System.Xml.Serialization.XmlEnumAttribute("15.11")]
        Item1511,
        [System.Xml.Serialization.XmlEnumAttribute("15.12")]
        Item1512,
        [System.Xml.Serialization.XmlEnumAttribute("15.13")]
        Item1513,
        [System.Xml.Serialization.XmlEnumAttribute("15.14")]
        Item1514,
        [System.Xml.Serialization.XmlEnumAttribute("15.15")]
        Item1515,
        [System.Xml.Serialization.XmlEnumAttribute("15.16")]
        Item1516,
        [System.Xml.Serialization.XmlEnumAttribute("15.17")]
        Item1517,
        [System.Xml.Serialization.XmlEnumAttribute("15.18")]
        Item1518,
        [System.Xml.Serialization.XmlEnumAttribute("16.01")]
        Item1601,
        [System.Xml.Serialization.XmlEnumAttribute("17.01")]
        Item1701,
        [System.Xml.Serialization.XmlEnumAttribute("17.02")]
        Item1702,
        [System.Xml.Serialization.XmlEnumAttribute("17.03")]
        Item1703,
        [System.Xml.Serialization.XmlEnumAttribute("17.04")]
        Item1704,
        [System.Xml.Serialization.XmlEnumAttribute("17.05")]
        Item1705,
        [System.Xml.Serialization.XmlEnumAttribute("17.06")]
        Item1706,
        /// <summary>
        /// 17.06 is followed by 17.08 here, so 17.07 has no member.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("17.08")]
        Item1708,
        [System.Xml.Serialization.XmlEnumAttribute("17.09")]
        Item1709,
        [System.Xml.Serialization.XmlEnumAttribute("17.10")]
        Item1710,
        [System.Xml.Serialization.XmlEnumAttribute("17.11")]
        Item1711,
        [System.Xml.Serialization.XmlEnumAttribute("17.12")]
        Item1712,
        [System.Xml.Serialization.XmlEnumAttribute("17.13")]
        Item1713,
        [System.Xml.Serialization.XmlEnumAttribute("17.14")]
        Item1714,
        [System.Xml.Serialization.XmlEnumAttribute("17.15")]
        Item1715,
        [System.Xml.Serialization.XmlEnumAttribute("17.16")]
        Item1716,
        [System.Xml.Serialization.XmlEnumAttribute("17.17")]
        Item1717,
        [System.Xml.Serialization.XmlEnumAttribute("17.18")]
        Item1718,
        [System.Xml.Serialization.XmlEnumAttribute("17.19")]
        Item1719,
        [System.Xml.Serialization.XmlEnumAttribute("17.20")]
        Item1720,
        [System.Xml.Serialization.XmlEnumAttribute("17.21")]
        Item1721,
        [System.Xml.Serialization.XmlEnumAttribute("17.22")]
        Item1722,
        [System.Xml.Serialization.XmlEnumAttribute("17.23")]
        Item1723,
        [System.Xml.Serialization.XmlEnumAttribute("17.24")]
        Item1724,
        /// <summary>
        /// From 18.01 onward, most groups have a single code.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("18.01")]
        Item1801,
        [System.Xml.Serialization.XmlEnumAttribute("19.01")]
        Item1901,
        [System.Xml.Serialization.XmlEnumAttribute("20.01")]
        Item2001,
        [System.Xml.Serialization.XmlEnumAttribute("20.02")]
        Item2002,
        [System.Xml.Serialization.XmlEnumAttribute("20.03")]
        Item2003,
        [System.Xml.Serialization.XmlEnumAttribute("21.01")]
        Item2101,
        [System.Xml.Serialization.XmlEnumAttribute("22.01")]
        Item2201,
        [System.Xml.Serialization.XmlEnumAttribute("23.01")]
        Item2301,
        [System.Xml.Serialization.XmlEnumAttribute("24.01")]
        Item2401,
        [System.Xml.Serialization.XmlEnumAttribute("25.01")]
        Item2501,
        [System.Xml.Serialization.XmlEnumAttribute("25.02")]
        Item2502,
        [System.Xml.Serialization.XmlEnumAttribute("25.03")]
        Item2503,
        [System.Xml.Serialization.XmlEnumAttribute("25.04")]
        Item2504,
        [System.Xml.Serialization.XmlEnumAttribute("26.01")]
        Item2601,
        [System.Xml.Serialization.XmlEnumAttribute("27.01")]
        Item2701,
        [System.Xml.Serialization.XmlEnumAttribute("28.01")]
        Item2801,
        [System.Xml.Serialization.XmlEnumAttribute("29.01")]
        Item2901,
        [System.Xml.Serialization.XmlEnumAttribute("30.01")]
        Item3001,
        [System.Xml.Serialization.XmlEnumAttribute("31.01")]
        Item3101,
        [System.Xml.Serialization.XmlEnumAttribute("32.01")]
        Item3201,
        [System.Xml.Serialization.XmlEnumAttribute("33.01")]
        Item3301,
        [System.Xml.Serialization.XmlEnumAttribute("34.01")]
        Item3401,
        [System.Xml.Serialization.XmlEnumAttribute("35.01")]
        Item3501,
        [System.Xml.Serialization.XmlEnumAttribute("36.01")]
        Item3601,
        [System.Xml.Serialization.XmlEnumAttribute("37.01")]
        Item3701,
        [System.Xml.Serialization.XmlEnumAttribute("38.01")]
        Item3801,
        [System.Xml.Serialization.XmlEnumAttribute("39.01")]
        Item3901,
        /// <summary>
        /// Item4001 is the last member; codes beyond 40.01 cannot be read into this enum.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("40.01")]
        Item4001
    }

    /// <summary>
    /// tsUf has no XmlEnum attributes, so the text must match a member name exactly, including
    /// case. Anything else makes deserialization fail.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
    public enum tsUf
    {
        /// <summary>
        /// AC is the first member and numeric 0, so it is the value of an unset Uf field.
        /// </summary>
        AC,
        AL,
        AM,
        AP,
        BA,
        CE,
        DF,
        ES,
        GO,
        MA,
        MG,
        MS,
        MT,
        PA,
        PB,
        PE,
        PI,
        PR,
        RJ,
        RN,
        RO,
        RR,
        RS,
        SC,
        SE,
        SP,
        /// <summary>
        /// TO is the last of the 27 members.
        /// </summary>
        TO
    }
}
