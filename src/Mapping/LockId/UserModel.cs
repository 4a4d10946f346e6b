/*
 * Carries one user's account data for the LockId area: identity and contact fields, a password, an
 * image as raw bytes, the account secret key and barcode image string, and resetPassword and
 * logged flags.
 */
namespace SyleLix.Mapping.LockId
{
    class UserModel
    {
        public int id { get; set; }
        public string cpf { get; set; }
        public string name { get; set; }
        public string userName { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public byte[] image { get; set; }
        public string accountSecretKey { get; set; }
        public string authenticationBarCodeImage { get; set; }
        public bool resetPassword { get; set; }
        public bool logged { get; set; }
    }
}
