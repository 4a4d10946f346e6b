/*
 * A URL and parameter belonging to one system through IDSystems.
 */
namespace SyleLix.Mapping
{
    class RequestsParams
    {
        public int ID { get; set; }
        public int IDSystems { get; set; }
        public string URL { get; set; }
        public string Param { get; set; }
    }
}
