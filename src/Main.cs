/*
 * Logs in to the server with an MD5 code, then polls the server for the latest QSO and relays it
 * as APRS position packets. Login starts inThread on a background thread, which downloads the
 * callsign and position, fills the form and, when a position is present, enables the passcode box
 * and Start. Start or auto-login calls LoginAPRS, which sets Config.APRSData and initialises
 * Config.APRSObj. The poll loop in inStart, started by the constructor, acts only once
 * APRSObj.Login and APRSData are both true. Background threads change controls only through the
 * InvokeForm overloads, and settings are kept in the IniFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace BriveTo
{
    public partial class Main : Form
    {
        /// <summary>
        /// Holds the MD5 code, the passcode and the auto-login flag under the keys qecode, passcode
        /// and autologin.
        /// </summary>
        public IniFile ini = new IniFile();

        public Main()
        {
            InitializeComponent();

            // The form is put in Config.sform before any background thread starts.
            Config.sform = this;
            // the log is checked on a background thread
            Config.PollThread = new Thread(() => inStart(false));
            // The thread is not marked as a background thread, so it keeps running until
            // Config.Active turns false, which DisposeAll does when the form is disposed.
            Config.PollThread.Start();

        }

        #region mainForm Events

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Login();
        }

        public void Login()
        {
            // Login stays disabled while the request runs; inThread turns it back on only if that
            // first request fails.
            btnLogin.Enabled = false;
            Config.MD5QSL = mMD5.Text.Trim();
            // The code is written to the INI file only when it differs from the stored value.
            if (!Config.MD5QSL.Equals(ini.Read("qecode")))
            {
                ini.Write("qecode", Config.MD5QSL);
            }
            // The HTTP call runs off the UI thread, and its results reach the form through
            // InvokeForm.
            Config.LoginThread = new Thread(() => inThread(Config.MD5QSL));
            Config.LoginThread.Start();
        }

        /// <summary>
        /// Polls every five seconds while APRS is logged in. A reply that differs from
        /// Config.LastMsg is parsed as a QSO. A QSO not seen before is added to the log list and
        /// arms one APRS send. tCounter counts changed replies, and when it reaches maxPosition
        /// (10) another send is armed.
        /// </summary>
        public void inStart(bool chk)
        {
            int tCounter = 0; //position counter
            int maxPosition = 10; //Max Position
            bool firstPingAPRS = false;
            // doOnce arms a single APRS send; the branches that build a packet from
            // Config.Position clear it once they use it.
            bool doOnce = false;
            while (Config.Active)
            {
                // The sleep comes first, so the first poll is five seconds after start and an
                // exception never causes a tight retry loop.
                Thread.Sleep(5000);
                //do positional APRS packet send out
                if (Config.APRSObj.Login)
                {
                    try
                    {
                        using (WebClient wc = new WebClient())
                        {
                            //download, parse and write whole log
                            // data format :
                            // coordinate|message|mode|callsign|freq|band|date|time_on|state|country
                            Config.APRSObj.LastQSODetails = wc.DownloadString(Properties.Settings.Default.Server + "?aprsmd5qsl=" + Config.MD5QSL);
                            // Only a reply that changed since the last processed one is handled;
                            // an unchanged reply costs one download per poll.
                            if (!Config.LastMsg.Equals(Config.APRSObj.LastQSODetails))
                            {
                                if (Config.APRSData)
                                {
                                    // Shows the count before this pass adds to it, for example
                                    // 3/10 after three changed replies.
                                    InvokeForm(mCounter, tCounter.ToString() + '/' + maxPosition.ToString());
                                    // Each changed reply repeats the account lookup with LoggedIn
                                    // true. This refreshes the callsign and position without
                                    // enabling buttons again or retrying auto-login.
                                    Config.LoginThread = new Thread(() => inThread(Config.MD5QSL, true));
                                    Config.LoginThread.Start();
                                    
                                    // QSO throws on a reply with fewer than ten fields; the catch
                                    // below writes the error to lstQSL.
                                    QSO data = new QSO(Config.APRSObj.LastQSODetails);
                                    // Duplicates are matched by QSO.ToString, so a second contact
                                    // with the same callsign, band and date is not listed and does
                                    // not reset the counter.
                                    IEnumerable<QSO> duplicates = from p in Config.QSOdb where p.ToString().Equals(data.ToString()) select p;
                                    if (duplicates.Count() == 0)
                                    {
                                        // The ID is the count before adding, plus one, so the
                                        // first QSO shows 1.
                                        ListViewItem elst = new ListViewItem((Config.QSOdb.Count() + 1).ToString()); //count ID
                                        elst.SubItems.Add(data.ccall);
                                        elst.SubItems.Add(data.cmode);
                                        elst.SubItems.Add(data.cband);
                                        elst.SubItems.Add(data.cfreq);
                                        elst.SubItems.Add(data.cqrzstate);
                                        elst.SubItems.Add(data.cqrzcountry);
                                        Config.QSOdb.Add(data);
                                        InvokeForm(lstLogs, elst); //Display packets raw data in eQSL/log list column in main-form

                                        //send if there are new log
                                        tCounter = 0;
                                        firstPingAPRS = false;
                                        doOnce = true;
                                    }
                                    bool hascq = false;
                                    // hascq is true only when the coordinate field is not NOQRZ
                                    // and has at least 10 characters; a 9-character field leaves
                                    // it false.
                                    if (!data.APRSCQCoor.Equals("NOQRZ"))
                                    {
                                        if (data.APRSCQCoor.Length >= 10) hascq = true;
                                    }

                                    tCounter++;

                                    if (!Config.Debug) firstPingAPRS = false;
                                    // The flags are turned into strings here, so moreMsg keeps the
                                    // values from before the branches below change doOnce.
                                    string[] moreMsg = new string[] { firstPingAPRS.ToString(), doOnce.ToString(), hascq.ToString(), tCounter.ToString() };
                                    Thread sendThread = null;

                                    //Start Sending APRS CB
                                    if (Config.CallSign.Equals("NOQRZ"))
                                    {
                                        doOnce = false;
                                        // continue skips saving Config.LastMsg, so while the
                                        // callsign is NOQRZ the same reply counts as changed on
                                        // every poll.
                                        continue;
                                    }
                                    // A coordinate field exactly equal to NOQRZ goes to the else
                                    // branch, which uses Config.Position. A field that only
                                    // contains NOQRZ sends nothing. Any other field can send.
                                    if (!data.APRSCQCoor.Equals("NOQRZ"))
                                    {
                                        if (!data.APRSCQCoor.Contains("NOQRZ"))
                                        {
                                            if (doOnce)
                                            {
                                                if (firstPingAPRS)
                                                {
                                                    sendThread = new Thread(() => inThreadAPRS(Config.CallSign + Config.SSID + ">APRS,WIDE1-1:=" + data.APRSCQCoor + "%/A=000157 https://eqsl-agent.example/ BrisaLio.NET integrated FT8AgentTool 1.0a - " + data.APRSmsg, moreMsg));
                                                    firstPingAPRS = !firstPingAPRS;
                                                }
                                                else
                                                {

                                                    // Uses the account position from login instead of
                                                    // the QSO coordinate.
                                                    sendThread = new Thread(() => inThreadAPRS(Config.CallSign + Config.SSID + ">APRS,WIDE1-1:=" + Config.Position + "%/A=000157 https://eqsl-agent.example/ BrisaLio.NET integrated FT8AgentTool 1.0a - " + data.APRSmsg, moreMsg));
                                                    if (doOnce)
                                                        doOnce = false;
                                                }
                                                    
                                            }
                                            
                                        }
                                    }
                                    else
                                    {
                                        if (doOnce)
                                        {
                                            sendThread = new Thread(() => inThreadAPRS(Config.CallSign + Config.SSID + ">APRS,WIDE1-1:=" + Config.Position + "%/A=000157 https://eqsl-agent.example/ BrisaLio.NET integrated FT8AgentTool 1.0a - " + data.APRSmsg, moreMsg));
                                            doOnce = false;
                                        }
                                                
                                    }

                                    //Continuous send CQ
                                    if (tCounter >= maxPosition)
                                    {
                                        // The send is armed after this pass has decided what to
                                        // send, so the repeat packet goes out on the next changed
                                        // reply.
                                        doOnce = true;
                                        tCounter = 0;
                                    }
                                    // Saved only after processing, so an exception above leaves
                                    // LastMsg unchanged and the same reply is tried again on the
                                    // next poll.
                                    Config.LastMsg = Config.APRSObj.LastQSODetails; //save server last msg
                                    
                                    //start push send APRS CB thread
                                    if (sendThread != null)
                                    {
                                        // Each send runs on its own thread so a slow APRS
                                        // connection does not hold up polling.
                                        sendThread.Start();
                                    }

                                }
                            }
                           
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors go to the packet list, which InvokeForm keeps under 1000 entries.
                        InvokeForm(lstQSL, ex.ToString(), false);
                    }
                }
            }
        }


        #endregion

        #region invokeform
        //for APRS senddata thread purpose
        public static void inThreadAPRS(string _msg, string[]_more)
        {
            // Runs on the thread created for each send and passes the packet line and the flag
            // strings to Config.APRSObj.Send.
            Config.APRSObj.Send(_msg,_more);
        }

        public void DisposeAll()
        {
            // Active is cleared first so the poll loop stops at its next check, before the
            // connection is closed.
            Config.Active = false;
            try
            {
                // Each close step has its own catch, so a failure disposing the stream still lets
                // the client close, and no error leaves Dispose.
                if (Config.APRSObj.tcpclnt != null) if (Config.APRSObj.tcpclnt.Connected)
                    {
                        Config.APRSObj.Connected = false;
                        try
                        {
                            Config.APRSObj.stm.Dispose();
                        }
                        catch { }
                        try
                        {
                            Config.APRSObj.tcpclnt.Close();
                        }
                        catch { }
                    }
            }
            catch { }
        }

        /// <summary>
        /// Each InvokeForm overload calls itself again on the UI thread through Invoke when called
        /// from another thread. Invoke blocks until the update is done.
        /// </summary>
        public void InvokeForm(TextBox obj, string value)
        {
            // Reference : "https://learn.microsoft.com/en-us/dotnet/api/system.windows.forms.control.invokerequired?view=net-7.0"
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<TextBox, string>(InvokeForm), new object[] { obj, value });
            }
            else
                obj.Text = value;
        }

        public void InvokeForm(ListView obj, ListViewItem value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<ListView, ListViewItem>(InvokeForm), new object[] { obj, value });
            }
            else
                obj.Items.Add(value);
        }

        public void InvokeForm(Button obj, bool enable)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<Button, bool>(InvokeForm), new object[] { obj, enable });
            }
            else
                obj.Enabled = enable;
        }

        public void InvokeForm(TextBox obj, bool enable, bool readOnly)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<TextBox, bool, bool>(InvokeForm), new object[] { obj, enable, readOnly });
            }
            else
            {
                obj.Enabled = enable;
                obj.ReadOnly = readOnly;
            }
        }


        public void InvokeForm(Label obj, string value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<Label, string>(InvokeForm), new object[] { obj, value });
            }
            else
                obj.Text = value;
        }

        /// <summary>
        /// Exceptions are swallowed, so a failed list update never reaches the calling thread.
        /// </summary>
        public void InvokeForm(ListBox obj, object value, bool InsertFirst = false)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<ListBox, object, bool>(InvokeForm), new object[] { obj, value, InsertFirst });
                    // Returning here keeps the item from being added a second time on this thread.
                    return;
                }
                if (InsertFirst)
                {
                    obj.Items.Insert(0, value);
                }
                else
                    obj.Items.Add(value);

                try
                {
                    // The list is kept under 1000 entries by removing the oldest one: from the end
                    // when new entries go first, else from the start.
                    while (obj.Items.Count >= 1000)
                    {
                        // With 1000 items and InsertFirst false, index 0 is removed and 999
                        // remain.
                        obj.Items.RemoveAt(InsertFirst ? obj.Items.Count - 1 : 0);
                    }
                }
                catch { }
            }
            catch { }
        }

        // for Login purpose
        public void inThread(string md5, bool LoggedIn = false)
        {
            // LoggedIn false is the first login from Login; true is a refresh from the poll loop
            // that leaves buttons and auto-login alone.
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // These process-wide settings also apply to later HTTPS requests, including
                    // the poll loop's downloads.
                    ServicePointManager.Expect100Continue = true;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // The reply is split on ':' and needs at least 4 fields. Fewer fields throw,
                    // and the outer catch shows the error and lets Login be pressed again.
                    string[] account = wc.DownloadString(Properties.Settings.Default.Server + "?md5loginaprs=" + md5).Split(':');
                    // Fields are taken by position as callsign, position, LatLon and FullLatLon;
                    // any extra fields are ignored.
                    Config.CallSign = account[0];
                    Config.Position = account[1];
                    Config.LatLon = account[2];
                    Config.FullLatLon = account[3];
                    InvokeForm(mCS, Config.CallSign);
                    InvokeForm(mPosition, Config.Position);
                    // A position shorter than 10 characters marks the user as having no QRZ
                    // account.
                    if (Config.Position.Length >= 10) // check if pos got something in it
                    {
                        Config.UserHasQRZ = true;

                        if (!LoggedIn)
                        {
                            // The passcode box becomes editable and Start is enabled only after a
                            // position has been found.
                            InvokeForm(mPassCode, true, false);
                            InvokeForm(btnStart, true);

                            //try auto-login jika passcode dan autologin ada
                            if (ini.Read("autologin").Equals("True"))
                            {
                                // Invoke blocks until the text is set. A changed text raises
                                // mPassCode_TextChanged, which fills Config.Passcode before
                                // LoginAPRS runs.
                                InvokeForm(mPassCode, ini.Read("passcode"));
                                // LoginAPRS runs here on the login thread, not the UI thread; its
                                // control change goes through InvokeForm.
                                LoginAPRS();
                            }
                        }
                        
                    }
                    else
                    {
                        Config.UserHasQRZ = false;
                        if (!LoggedIn)
                        {
                            // MessageBox.Show is called from the login thread, so no owner window
                            // is passed.
                            MessageBox.Show("You dont have QRZ.com account. Please register first before use this BrisaLio.Net FT8Agent");
                        }
                    }
                    

                }
            }
            catch (Exception ex)
            {
                // Only the first login turns the button back on; a failed refresh from the poll
                // loop only logs the error.
                if (!LoggedIn) InvokeForm(btnLogin, true);
                InvokeForm(lstQSL, ex.ToString(), false);
            }
        }
        #endregion

        #region trigger mainForm
        /// <summary>
        /// Tries the default handler for the URL first, then a fixed list of browser programs, and
        /// stops at the first that starts. If all of them fail, nothing is shown.
        /// </summary>
        private void btnGetPasscode_LinkClicked(
            object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            // Reference : https://stackoverflow.com/questions/5258290/open-default-web-browser-and-navigate-to-url-in-c-sharp
            string url = "https://eqsl-agent.example/APRS/";
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch
            {
                try
                {
                    System.Diagnostics.Process.Start("chrome.exe", url);
                }
                catch
                {
                    try
                    {
                        System.Diagnostics.Process.Start("firefox.exe", url);
                    }
                    catch
                    {
                        try
                        {
                            System.Diagnostics.Process.Start("opera.exe", url);
                        }
                        catch
                        {
                            try
                            {
                                System.Diagnostics.Process.Start("edge.exe", url);
                            }
                            catch
                            {
                                try
                                {
                                    System.Diagnostics.Process.Start("iexplorer.exe", url);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            LoginAPRS();
        }
        
        public void LoginAPRS()
        {
            // One specific callsign turns on Config.Debug, which makes lstQSL_SelectedIndexChanged
            // also show the selected packet in the chat box.
            if (Config.CallSign.Equals("ZENTEZO")) Config.Debug = true;
            // inStart handles changed replies only after APRSData is set.
            Config.APRSData = true;
            Config.APRSObj.init(this);

            // The passcode box is disabled once APRS starts, so the passcode can't be changed
            // afterwards.
            InvokeForm(mPassCode, false, false);
        }


        #endregion

        private void Main_Load(object sender, EventArgs e)
        {
            // Random.Next excludes the upper bound, so RandID is from 1 to 999.
            Config.RandID = new Random().Next(1, 1000);
            mMD5.Text = ini.Read("qecode");
            // With auto-login saved, Login runs at load, and inThread then calls LoginAPRS if a
            // position is found, so no button press is needed.
            if (ini.Read("autologin").Equals("True"))
            {
                // Setting Checked raises cAutoLogin_CheckedChanged, which writes the same value
                // back to the INI file.
                cAutoLogin.Checked = true;
                Login(); 
    
            }
            else
                cAutoLogin.Checked = false;
        }

        private void cAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            // Writes True or False, the same text that Main_Load and inThread compare against.
            ini.Write("autologin", cAutoLogin.Checked.ToString());
        }

        private void lstQSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting an entry copies its text to the clipboard and shows it in a dialog.
            string QSODetails = lstQSL.SelectedItem.ToString();
            if (Config.Debug) mChat.Text = QSODetails;

            // if want to send from list, can right click and copy then send.
            Clipboard.SetText(QSODetails);
            MessageBox.Show(QSODetails);
        }

        private void lstUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            MessageBox.Show(lstUsers.SelectedItem.ToString());
        }

        private void mCS_TextChanged(object sender, EventArgs e)
        {

        }

        private void mPassCode_TextChanged(object sender, EventArgs e)
        {
            // Empty text is ignored, so clearing the box keeps the stored passcode.
            if (mPassCode.Text.Length > 0) {
                Config.Passcode = mPassCode.Text.Trim();
                if (!Config.Passcode.Equals(ini.Read("passcode"))) {
                    ini.Write("passcode", Config.Passcode);
                }
            }
            
        }
    }
}
