/*
 * Holds one group record: its ID, name, Unity number and Type text.
 */
using System;

namespace SyleLix.Mapping.Aderencia
{
    class Groups
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int Unity { get; set; }
        public string Type { get; set; }
    }
}
