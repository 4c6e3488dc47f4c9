/*
 * Checks client certificates for the certificate-secured TCP service set up in WCFLive, by
 * comparing each thumbprint with one fixed value.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;

namespace MelviRo.Learn.WCF {
    public class CustomX509CertificateValidator : X509CertificateValidator
    {
        //处理客户端证书(参考自定义用户隐私认证)
        public override void Validate(X509Certificate2 certificate)
        {
            // Uses exact string equality, so a thumbprint that differs in letter case or spacing
            // fails; the thrown SecurityTokenValidationException makes WCF reject the client.
            if (certificate.Thumbprint != "EB1A6C7F549818CF8BC2612FF4F0E8D83EDF3A0D")
            {
                Console.WriteLine("Certificate Validation Error!");
                throw new SecurityTokenValidationException("Certificate Validation Error!");
            }
            else
            {
                Console.WriteLine("Certificate Validation Success!");
            }
        }
    }
}
