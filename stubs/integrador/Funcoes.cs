// Stand-in for the integrator's (the host's) library Funcoes: the per-provider settings of its
// configurator, read here from complementos.txt in the working directory (one CNPJ;chave;valor a
// line), and the complement fields of an RPS, read from the lot's ComplementoServicos.
using System.IO;

namespace Funcoes
{
    public class FunGenericas
    {
        public static string BuscaComplementosConfigurador(string cpfCnpj, string chave)
        {
            if (!File.Exists("complementos.txt"))
                return "";
            foreach (string linha in File.ReadAllLines("complementos.txt"))
            {
                string[] colunas = linha.Split(';');
                if (colunas.Length >= 3 && colunas[0].Trim() == cpfCnpj && colunas[1].Trim() == chave)
                    return colunas[2].Trim();
            }
            return "";
        }

        public static string BuscaCampoComplementoRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string campo, string numero, string serie, sbyte tipo)
        {
            nfsetipos.tcDeclaracaoPrestacaoServico[] listaRps = envio.EnviarLoteRpsEnvio.LoteRps.ListaRps;
            for (int i = 0; envio.ComplementoServicos != null && i < listaRps.Length && i < envio.ComplementoServicos.Length; i++)
            {
                nfsetipos.tcIdentificacaoRps rps = listaRps[i].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps;
                if (rps.Numero != numero || rps.Serie != serie || rps.Tipo != tipo || envio.ComplementoServicos[i].Campos == null)
                    continue;
                foreach (nfsetipos.CampoComplemento complemento in envio.ComplementoServicos[i].Campos)
                {
                    if (complemento.Campo == campo)
                        return complemento.Valor;
                }
            }
            return "";
        }
    }
}
