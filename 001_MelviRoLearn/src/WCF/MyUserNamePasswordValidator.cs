/*
 * Validates a user name and password against one fixed pair; any other pair throws
 * SecurityTokenValidationException, which WCF treats as failed authentication.
 */
using System;
using System.ServiceModel;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;

namespace MelviRo.Learn.WCF {
    public class MyUserNamePasswordValidator : UserNamePasswordValidator {
        //验证客户端用户名和密码
        public override void Validate(string userName, string password) {
            // Both values must match exactly and case-sensitively; one wrong value is enough to
            // fail.
            if (userName != "user" || password != "pwd") {
                Console.WriteLine("Unknown Username or Password");
                throw new SecurityTokenValidationException("Unknown Username or Password");
            }
            else {
                Console.WriteLine("known Username or Password");
            }
        }
    }
}
