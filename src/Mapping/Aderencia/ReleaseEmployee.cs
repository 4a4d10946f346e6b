/*
 * Describes one release for an employee, with a description, a start and end time, the responsible
 * employee and the release date, keyed by an ID.
 */
using System;

namespace SyleLix.Mapping.Aderencia
{
    class ReleaseEmployee
    {
        public int ID { get; set; }
        public string Employee { get; set; }
        public string Description { get; set; }
        public DateTime  StartHour { get; set; }
        public DateTime EndHour { get; set; }
        public string ResponsibleEmployee { get; set; }
        public DateTime DateRelease { get; set; }
    }
}
