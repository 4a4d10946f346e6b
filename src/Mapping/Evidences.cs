/*
 * An evidence record: account, description and image text (Base64 in tests).
 */
namespace SyleLix.Mapping
{
    class Evidences
    {
        public int IDAcess { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
    }
}
