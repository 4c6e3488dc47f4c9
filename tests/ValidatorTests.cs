/*
 * Checks the two custom WCF validators. The username validator must accept only the pair user and
 * pwd, throwing SecurityTokenValidationException when either part differs. The certificate
 * validator must throw the same exception for the Client1.cer certificate loaded from the test
 * output folder.
 */
using System;
using System.IdentityModel.Tokens;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using MelviRo.Learn.WCF;
using Xunit;

namespace MelviRo.Learn.Tests {
    public class ValidatorTests {
        [Fact]
        public void UserNamePasswordValidatorAcceptsOnlyUserAndPwd() {
            MyUserNamePasswordValidator validator = new MyUserNamePasswordValidator();
            // Passing means this call returns without throwing.
            validator.Validate("user", "pwd");
            Assert.Throws<SecurityTokenValidationException>(() => validator.Validate("admin", "pwd"));
            Assert.Throws<SecurityTokenValidationException>(() => validator.Validate("user", "123"));
        }

        [Fact]
        public void CertificateValidatorRefusesAnotherCertificate() {
            X509Certificate2 certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Client1.cer"));
            Assert.Throws<SecurityTokenValidationException>(() => new CustomX509CertificateValidator().Validate(certificate));
        }
    }
}
