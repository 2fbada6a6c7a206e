/*
 * Holds one QSO parsed from a pipe-separated server reply with ten fields, the format the poll
 * loop downloads; ToString gives the key used to find duplicates.
 */
using System;

namespace BriveTo
{
    public class QSO
    {
        public string APRSCQCoor = "";
        public string APRSmsg = "";
        public string cmode = "";
        public string ccall = "";
        public string cfreq = "";
        public string cband = "";
        public string cqso_date = "";
        public string ctime_on = "";
        public string cqrzstate = "";
        public string cqrzcountry = "";
        public QSO(string reply)
        {
            // Fields are taken by position; fewer than ten throw IndexOutOfRangeException, and
            // extra fields are ignored.
            string[] qspl = reply.Split('|');
            APRSCQCoor = qspl[0];
            APRSmsg = qspl[1];
            cmode = qspl[2];
            ccall = qspl[3];
            cfreq = qspl[4];
            cband = qspl[5];
            cqso_date = qspl[6];
            ctime_on = qspl[7];
            cqrzstate = qspl[8];
            cqrzcountry = qspl[9];
        }

        public override string ToString()
        {
            return ccall + cband + cqso_date;
        }
    }


}
