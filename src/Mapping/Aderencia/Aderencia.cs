/*
 * Declares five classes with no members.
 */
namespace Aderencia.Mapping
{
    class BreaksOPE { }

    class ToleranceTime { }

    class Panic { }

    class Scales { }

    class LogPauses { }
}
