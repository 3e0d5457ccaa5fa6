/*
 * Carries the email, reset code and new password from the reset form to ResetPasswordCommand. The
 * constructor stores the values unchanged, and all three stay settable afterwards.
 */
using strange.extensions.signal.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
    public class TTResetPasswordCodeModel
    {
        public TTResetPasswordCodeModel(string email, string resetCode, string newPassword)
        {
            this.email = email;
            this.resetCode = resetCode;
            this.newPassword = newPassword;
        }
        
        public string email {get; set; }
        public string resetCode {get; set; }
        public string newPassword {get; set; }
    }
}
