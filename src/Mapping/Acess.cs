/*
 * Holds one account as signed in, with identity, password text, token and the LockID and
 * ResetPassw flags.
 */
namespace SyleLix.Mapping
{
    public class Acess
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string CPF { get; set; }
        public string UserName { get; set; }
        public string Passw { get; set; }
        public bool LockID { get; set; }
        public string Token { get; set; }
        public bool ResetPassw { get; set; }
    }
}
