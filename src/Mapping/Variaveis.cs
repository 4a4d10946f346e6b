/*
 * Holds application-wide state as static properties shared across the program. It covers cached
 * lists such as request parameters, websites, systems, materials and desktop apps, plus the main
 * window, pause and journey timing, and the logged user's details. None has an initializer, so
 * lists and strings start null, numbers start at zero and DateTime values start at
 * DateTime.MinValue until something assigns them. AcessDAO.SelectAcess clears Token before each
 * authentication.
 */
using Aderencia.Mapping;
using System;
using System.Collections.Generic;

namespace SyleLix.Mapping
{
    class Variaveis
    {
        /// <summary>
        /// These lists have the element types the DAOs return, so a DAO result can be stored here
        /// directly; that result is null on a non-OK status.
        /// </summary>
        public static List<RequestsParams> ListRequestsParams { get; set; }
        public static List<WebSites> ListWebSites { get; set; }
        public static List<Systems> ListSystems { get; set; }
        public static List<Materiais> ListMateriais { get; set; }
        public static List<DesktopApps> ListDesktopApps { get; set; }       
        public static List<DesktopAppsElements> ListDesktopAppsElements { get; set; }
        public static List<DesktopAppsTitles> ListDesktopAppsTitles { get; set; }



        public static MainWindow mw { get; set; }
        public static string Version { get; set; }
        public static string Logout { get; set; }
        public static TimeSpan LoggedTime { get; set; }
        public static bool CloseDialog { get; set; }
        public static DateTime StartHour { get; set; }
        public static DateTime NextPauseStartTime { get; set; }
        public static DateTime NextPauseEndTime { get; set; }
        public static string NextPauseName { get; set; }
        public static TimeSpan DifServerDatetime { get; set; }
        public static int EntryLoginTolerance { get; set; }
        public static List<BreaksOPE> BreaksList { get; set; }
        public static List<ToleranceTime> Tolerance { get; set; }
        public static List<Panic> JouneyPanic { get; set; }
        public static List<Scales> Jornada { get; set; }
        public static DateTime UpWorkTime { get; set; }
        public static List<LogPauses> LogCurrentBreak { get; set; }
        public static List<LogPauses> LogBreaks { get; set; }
        public static bool LogoffBurl { get; set; }
        public static bool CancelBreak { get; set; }
        public static bool Logoff { get; set; }
        public static bool LiberarSetBreaks { get; set; }        
        public static bool AtualizarProgramacao { get; set; }        
        public static string AgentState { get; set; }        
        
        public static string DN { get; set; }        
        public static string TServer { get; set; }



        /// <summary>
        /// These properties are static and unsynchronized: a value set from one thread or window is
        /// seen by all others, and concurrent writers overwrite each other.
        /// </summary>
        public static int IDUser { get; set; }
        public static string User { get; set; }
        public static Acess UserInfos { get; set; }
        public static List<Aderencia.Groups> Groups { get; set; }        
        public static string Type { get; set; }
        public static int Unity { get; set; }
        public static int TimeAtraso { get; set; }
        public static int TimeLogin { get; set; }
        public static int TimeLogout { get; set; }
        public static string PrintName { get; set; }
        public static DateTime Utilizacao { get; set; }
        public static bool LockId { get; set; }
        /// <summary>
        /// Set to null by AcessDAO.SelectAcess before every authentication request.
        /// </summary>
        public static string Token { get; set; }
    }
}
