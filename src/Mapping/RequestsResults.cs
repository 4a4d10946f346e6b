/*
 * A value recorded for one request parameter and one account.
 */
namespace SyleLix.Mapping
{
    class RequestsResults
    {
        public int IDRequestsParams { get; set; }
        public int IDAcess { get; set; }
        public string Value { get; set; }
    }
}
