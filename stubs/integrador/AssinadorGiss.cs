// Stand-in for the integrator's (the host's) signer AssinadorGiss: an XML-DSig signature of each
// element of a local name, by its Id, through System.Security.Cryptography.Xml.
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace AssinadorGiss
{
    public class AssinadorGiss
    {
        /// <summary>
        /// Signs every element named tag (any namespace) with an enveloped, C14N, RSA-SHA1 signature
        /// that references "#" + its atributoId attribute, and places the Signature right after it.
        /// </summary>
        public static void AssinaXMLComNamespace(X509Certificate2 certificado, string tag, string atributoId, string prefixo, ref XmlDocument doc)
        {
            List<XmlElement> elementos = new List<XmlElement>();
            foreach (XmlElement elemento in doc.GetElementsByTagName(tag, "*"))
                elementos.Add(elemento);

            foreach (XmlElement elemento in elementos)
            {
                SignedXml assinatura = new SignedXml(doc);
                assinatura.SigningKey = certificado.GetRSAPrivateKey();
                assinatura.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

                Reference referencia = new Reference("#" + elemento.GetAttribute(atributoId));
                referencia.DigestMethod = SignedXml.XmlDsigSHA1Url;
                referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                referencia.AddTransform(new XmlDsigC14NTransform());
                assinatura.AddReference(referencia);

                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));
                assinatura.KeyInfo = keyInfo;

                assinatura.ComputeSignature();
                elemento.ParentNode.InsertAfter(doc.ImportNode(assinatura.GetXml(), true), elemento);
            }
        }
    }
}
