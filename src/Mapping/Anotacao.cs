/*
 * A user's note text and font size, keyed by UserId.
 */
namespace SyleLix.Mapping
{
    public class Anotacao
    {
        public int UserId { get; set; }
        public string Texto { get; set; }
        public int FonteSize { get; set; }
    }
}
