/*
 * Holds one website entry: its name, URL, icon, icon color and browser, all as strings.
 */
namespace SyleLix.Mapping
{
    class WebSites
    {
        public string Name { get; set; }
        public string URL { get; set; }
        public string Icon { get; set; }
        public string IconColor { get; set; }
        public string Browser { get; set; }
    }
}
