/*
 * One login or logout event: account, type text and time.
 */
using System;

namespace SyleLix.Mapping
{
    class LoginLogout
    {
        public int IDAcess { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
    }
}
