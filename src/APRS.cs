/*
 * Keeps a TCP session with an APRS-IS server. Connect resolves the configured host, opens the
 * socket, starts inThread as the reader and sends the login line with its filter. inThread logs
 * incoming text, tracks the login reply, records sender calls in Config.APRSUsers and the form's
 * user list, and on disconnect disposes and reconnects while Config.Active. Send cleans up a
 * message and writes it as one line. State is shared through public fields and the static Config,
 * so init must supply the form before anything else runs, since every path logs through it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BriveTo
{
    public class APRS
    {
        /// <summary>
        /// Read once when the object is made, so a settings change only takes effect on a new
        /// instance.
        /// </summary>
        private string host = Properties.Settings.Default.APRSHost;
        private IPAddress ipAddr = null;
        private int port = 14580;

        public System.IO.Stream stm = null;
        public TcpClient tcpclnt = null;

        /// <summary>
        /// Set from the socket after connecting and before each read; inThread loops only while it
        /// is true, and Send refuses to write when it is false.
        /// </summary>
        public bool Connected = false;
        /// <summary>
        /// Becomes true once received text contains " verified"; while it is false, text containing
        /// " GMT " makes the reader send the login again.
        /// </summary>
        public bool Login = false;

        public string LastQSODetails = "";
        public string LastQSOCoor = "";

        Main sform = null;

        /// <summary>
        /// Counts sent packets and empty reads; it is only shown in each RCVD log line.
        /// </summary>
        public int calcTrigger = 0;

        public APRS()
        {
           
        }

        /// <summary>
        /// Stores the form used for logging and connects at once; Connect and its reader thread use
        /// sform.lstQSL, so this must come before any other call.
        /// </summary>
        public void init(Main sform)
        {
            this.sform = sform;

            Connect();
        }

        public void Connect()
        {
            // A still-open old client is closed first, and errors from it are ignored so a broken
            // socket does not stop the new connection.
            if (tcpclnt != null)
            {
                try
                {
                    if (tcpclnt.Connected)
                        tcpclnt.Close();
                }
                catch { }
            }

            try
            {
                IPHostEntry IPHost = Dns.GetHostEntry(host);

                if (IPHost.AddressList.Length > 0)
                {
                    // Only the first resolved address is tried; if the list is empty, nothing is
                    // connected, Connected keeps its old value and no reader starts.
                    ipAddr = IPHost.AddressList[0];

                    IPEndPoint ipEndPoint = new IPEndPoint(ipAddr, port);

                    tcpclnt = new System.Net.Sockets.TcpClient();

                    tcpclnt.Connect(ipEndPoint);

                    stm = tcpclnt.GetStream();

                    Connected = tcpclnt.Connected;

                    // Sends a bare newline and waits one second before the reader thread starts
                    // and before the login line goes out.
                    byte[] outStream = System.Text.Encoding.ASCII.GetBytes("\n");
                    stm.Write(outStream, 0, outStream.Length);
                    Thread.Sleep(1000);

                    // The reader starts before the login is written, so inThread sees the server's
                    // reply to it.
                    Thread thread = new Thread(new ThreadStart(inThread));

                    thread.Start();

                    // The filter asks for messages to this client's id and traffic within 50 km of
                    // LatLon.
                    byte[] login = new System.Text.ASCIIEncoding().GetBytes("user " + Config.CallSign + Config.SSID + " pass " + Config.Passcode + " vers FT8AgentTool 1.0a filter m/" + Config.RandID + " r/" + Config.LatLon + "/50\n");

                    Config.sform.InvokeForm(sform.lstQSL, DateTime.Now + " - LOGGING IN..", true);
                    stm.Write(login, 0, login.Length);
                }
            }
            catch (Exception ec)
            {
                Config.sform.InvokeForm(sform.lstQSL, (DateTime.Now + " - ERROR - " + ec.ToString()), true);
                // With no connection made, a reader thread of its own waits 6 seconds and connects
                // again.
                if (!Connected)
                    new Thread(new ThreadStart(inThread)).Start();
            }
        }

        /// <summary>
        /// Each step has its own try, so a failed or null stream still lets the client close.
        /// Clearing both flags ends inThread's loop and makes Send refuse.
        /// </summary>
        public void Dispose()
        {
            try
            {
                stm.Dispose();
            }
            catch { }
            try
            {
                tcpclnt.Close();
            }
            catch { }

            Connected = false;
            Login = false;
        }

        /// <summary>
        /// Runs on its own thread for each connection. Each pass reads up to 1024 bytes and turns
        /// each byte into one char, so a long packet may arrive over two reads and several packets
        /// may arrive in one.
        /// </summary>
        public void inThread()
        {
            while (Connected)
            {
                try
                {
                    // Refreshed before the read, so a socket that has already closed ends the loop
                    // after this pass.
                    Connected = tcpclnt.Connected;

                    byte[] data = new byte[1024];
                    int recv = stm.Read(data, 0, data.Length);

                    string str = "";

                    for (int d = 0; d < recv; d++)
                        str += Convert.ToChar(data[d]).ToString();

                    if (str.Length > 0)
                    {
                        // Line breaks are removed, so several packets in one read are joined into
                        // one string.
                        str = str.Replace("\r\n", "");
                        str = str.Replace(Environment.NewLine, "");

                        // Text with " GMT " while not logged in triggers a login through Send,
                        // which only writes while Connected.
                        if (str.Contains(" GMT "))
                        {
                            if (!Login)
                            {
                                Config.sform.InvokeForm(sform.lstQSL, DateTime.Now + " - ATTEMPTING TO LOG IN..", true);

                                Send("user " + Config.CallSign + Config.SSID + " pass " + Config.Passcode + " vers FT8AgentTool 1.0a filter m/" + Config.RandID + " r/" + Config.LatLon + "/50", null);
                            }
                        }

                        // Stops APRS data for good: Dispose clears Connected, and the early return
                        // skips the reconnect at the end of this method.
                        if (str.Contains(" unverified"))
                        {
                            Config.sform.InvokeForm(sform.lstQSL, DateTime.Now + " - FAILED TO LOGIN.. CHANGE YOUR PASSCODE OR REQUEST NEW ONE, THEN TRY AGAIN..", true);

                            Config.APRSData = false;
                            Dispose();
                            return;
                        }

                        // " unverified" does not match here, because the space comes before the
                        // "u"; it was handled above anyway.
                        if (str.Contains(" verified"))
                        {
                            Config.sform.InvokeForm(sform.lstQSL, DateTime.Now + " - SUCCESSFULLY LOGGED IN..", true);

                            Login = true;
                        }

                        // The login line is written straight to the stream here, without Send, so
                        // it gets no text cleanup and no sent-packet logging.
                        if (str.Contains("Invalid login command"))
                        {
                            byte[] login = new System.Text.ASCIIEncoding().GetBytes("user " + Config.CallSign + Config.SSID + " pass " + Config.Passcode + " vers FT8AgentTool 1.0a filter m/" + Config.RandID + " r/" + Config.LatLon + "/50\n");
                            stm.Write(login, 0, login.Length);
                        }

                        Config.sform.InvokeForm(sform.lstQSL, (DateTime.Now + " - RCVD - " + calcTrigger + " - " + str), true);

                        string[] filter = new String[] { Config.SSID + ">", "-1>", "-2>", "-3>", "-4>", "-5>", "-6>", "-7>", "-8>", "-9>", "-10>", "-11>", "-12>", "-13>", "-14>", "-15>", "-16>", "-17>", "-18>", "-19>", "-N>" };
                        string[] skipChars = new String[] { ":", "#", "_" };
                        // Example: with SSID "-DX", a read "X1-DX>APRS:..." matches, the text
                        // before the first '>' gives "X1-DX", and that name is added once to
                        // APRSUsers and the users list. Because packets are joined, only the first
                        // sender in a read is taken, and a name containing ':', '#' or '_' is
                        // skipped.
                        if (filter.Any(str.Contains))
                        {
                            if (str.Contains(">"))
                            {
                                string[] parts = str.Split('>');

                                string callSign = parts[0];

                                if (!Config.APRSUsers.Contains(callSign))
                                {
                                    if (!skipChars.Any(callSign.Contains))
                                    {
                                        Config.APRSUsers.Add(callSign);
                                        Config.sform.InvokeForm(sform.lstUsers, callSign, true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty read means the server closed the connection.
                        calcTrigger += 1;
                        Connected = false;
                    }
                }
                catch (Exception ec)
                {
                    // After an error the loop waits five seconds and reads again, as long as
                    // Connected is still true.
                    Config.sform.InvokeForm(sform.lstQSL, (DateTime.Now + " - ERROR - " + ec.ToString()), true);
                    Thread.Sleep(5000);
                }
            }

            // The loop ends when the socket reports disconnected; while Config.Active it
            // reconnects after 6 seconds, which starts a new reader thread and logs in again.
            Dispose();

            if (Config.Active)
            {
                Thread.Sleep(6000);
                Connect();
            }
        }

        /// <summary>
        /// Writes the cleaned message and then a newline. Returns true only if both writes succeed,
        /// and false when disconnected or on any exception. MoreDebugMsg may be null and is only
        /// used in debug mode.
        /// </summary>
        public bool Send(string msg, string[] MoreDebugMsg)
        {
            if (Connected)
            {
                try
                {
                    System.Text.ASCIIEncoding asen = new System.Text.ASCIIEncoding();

                    // Each Replace removes every occurrence. Example: "BANDMODE:20M - CQ ME: X"
                    // becomes "BANDMODE:20M - CQ X" here and then "CQ X" after the band prefixes
                    // are stripped.
                    string str2 = msg.Replace(" ERROR:", "").Replace(" ME:", "");

                    str2 = str2.Replace(".exe", "");
                    str2 = str2.Replace(@".\ft8", "FT8");

                    str2 = str2.Replace("BANDMODE:6M - ", "");
                    str2 = str2.Replace("BANDMODE:10M - ", "");
                    str2 = str2.Replace("BANDMODE:12M - ", "");
                    str2 = str2.Replace("BANDMODE:15M - ", "");
                    str2 = str2.Replace("BANDMODE:17M - ", "");
                    str2 = str2.Replace("BANDMODE:20M - ", "");
                    str2 = str2.Replace("BANDMODE:30M - ", "");
                    str2 = str2.Replace("BANDMODE:40M - ", "");
                    str2 = str2.Replace("BANDMODE:60M - ", "");
                    str2 = str2.Replace("BANDMODE:80M - ", "");
                    str2 = str2.Replace("BANDMODE:160M - ", "");

                    // Use the GetBytes function to break the string into a byte range and pass 
                    // the byte array onto the network stream
                    byte[] stra = asen.GetBytes(str2);

                    stm.Write(stra, 0, stra.Length);

                    byte[] outStream = System.Text.Encoding.ASCII.GetBytes("\n");
                    stm.Write(outStream, 0, outStream.Length);

                    // Counted only after both writes succeed.
                    calcTrigger += 1;
                    if (!Config.Debug)
                        Config.sform.InvokeForm(sform.lstQSL, (DateTime.Now + " - Packet Sent"), true);
                    else
                    {

                        string DebugMsg = "";
                        if (MoreDebugMsg != null)
                        {
                            foreach (string strr in MoreDebugMsg)
                                DebugMsg += strr + "|";
                        }

                        // In debug mode the line goes to debug.log in the working directory and to
                        // the form, with the passcode masked. Masking is skipped when no passcode
                        // is set, because String.Replace throws on an empty search string.
                        string logged = str2;
                        if (!string.IsNullOrEmpty(Config.Passcode))
                            logged = logged.Replace(Config.Passcode, "*****");

                        System.IO.File.AppendAllText("debug.log", (DateTime.Now + " - SENT - " + DebugMsg + logged + Environment.NewLine));
                        Config.sform.InvokeForm(sform.lstQSL, (DateTime.Now + " - SENT - " + logged), true);
                    }

                    return true;
                }
                catch { return false; }
            }
            else
            {
                // Nothing is sent or queued while disconnected; the caller only gets false.
                Config.sform.InvokeForm(sform.lstQSL, (DateTime.Now + " - APRS Disconnected"), true);

                return false;
            }

        }
    }
}
