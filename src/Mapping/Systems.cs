/*
 * A system's ID and name; the IDs select request parameters.
 */
namespace SyleLix.Mapping
{
    class Systems
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
