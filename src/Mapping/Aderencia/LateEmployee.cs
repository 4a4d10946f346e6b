/*
 * Pairs an employee's expected and actual login times with a responsible employee and a release
 * date, as one record with an ID.
 */
using System;

namespace SyleLix.Mapping.Aderencia
{
    class LateEmployee
    {
        public int ID { get; set; }
        public string Employee { get; set; }
        public DateTime ExpectedLoginTime { get; set; }
        public DateTime LoginTime { get; set; }
        public string ResponsibleEmployee { get; set; }
        public DateTime DateRelease { get; set; }
    }
}
