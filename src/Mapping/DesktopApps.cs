/*
 * Maps desktop application data. DesktopApps holds one app's name, path, icon, icon color, process
 * name, title and command, and DesktopAppsTitles and DesktopAppsElements each link a title or an
 * element back to an app through IDDesktopApps.
 */
using System;

namespace SyleLix.Mapping
{
    class DesktopApps
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Icon { get; set; }
        public string IconColor { get; set; }        
        public string ProcessName { get; set; }
        public string Title { get; set; }
        public string Command { get; set; }
    }

    public class DesktopAppsTitles
    {
        public int IDDesktopApps { get; set; }
        public string Title { get; set; }
    }

    public class DesktopAppsElements
    {
        public int IDDesktopApps { get; set; }
        public string Type { get; set; }
        public string Parent { get; set; }
        public string AppElement { get; set; }
    }
}
