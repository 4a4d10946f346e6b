/*
 * Holds one ramal record: an integer codigo and the string fields ramal, TServer, filial and
 * Utilizado.
 */
namespace SyleLix.Mapping.Aderencia
{
    class HostRamal
    {
        public int codigo { get; set; }
        public string ramal { get; set; }
        public string TServer { get; set; }
        public string filial { get; set; }
        public string Utilizado { get; set; }
    }
}
