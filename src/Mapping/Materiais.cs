/*
 * A material with ID, name and URL, listed per account.
 */
namespace SyleLix.Mapping
{
    class Materiais
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
    }
}
