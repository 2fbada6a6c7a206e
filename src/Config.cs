/*
 * Holds the program's shared state as static fields: login details, the position and filter values
 * used in the APRS login line, the form used for logging, the list of seen APRS users and a single
 * APRS instance. APRS and the form read and write these fields from several threads without
 * locking.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace BriveTo
{
    public static class Config
    {
        public static bool Debug = false;

        public static Main sform = null;

        public static bool Active = true;

        public static Thread LoginThread = null;
        public static Thread PollThread = null;

        public static string MD5QSL = "";

        public static string CallSign = "";
        public static string Passcode = "";

        public static string Position = "";

        public static bool UserHasQRZ = false;

        public static string SSID = "-DX";

        public static int RandID = 0;

        public static string LatLon = "12.345/67.890";
        public static string FullLatLon = "12.34500000/67.890000000";

        /// <summary>
        /// Appended by the APRS reader thread, each call sign at most once.
        /// </summary>
        public static List<string> APRSUsers = new List<string> { };

        public static List<QSO> QSOdb = new List<QSO> { };

        public static bool APRSData = false;

        public static APRS APRSObj = new APRS();

        public static string LastMsg = "";
    }
}
