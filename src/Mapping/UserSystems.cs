/*
 * An account's username and password for one system, keyed by both.
 */
namespace SyleLix.Mapping
{
    class UserSystems
    {
        public int IDAcess { get; set; }
        public int IDSystems { get; set; }
        public string User { get; set; }
        public string Passw { get; set; }
    }
}
