/*
 * Drives the program's main window through the Harness helpers to check the APRS-IS side: login
 * with a wrong and a right passcode, reconnection after a dropped link, the list of heard
 * stations, reporting of a new contact, cleaning of sent packets and the debug log. Each test
 * opens a fresh window, waits with WaitFor (which keeps window messages flowing while background
 * threads work) and ends with Shut, which waits for those threads. Tests that swap Config.APRSObj,
 * the host setting or the contacts file put them back in finally blocks, because the next test
 * reads the same static state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static BriveTo.Tests.Harness;

namespace BriveTo.Tests
{
    /// <summary>APRS-IS through the program's own objects, against the stand-ins in stubs/.</summary>
    public class AprsTests : ProgramTest
    {
        [Fact]
        public void WrongPasscodeFailsAndRightOneLogsIn()
        {
            Main main = Open();
            // The first attempt uses a passcode the server rejects, so the failure line appears
            // and both the connection flag and APRSData stay false.
            StartAprs(main, Account, "12345");
            Assert.True(WaitFor(() => HasPacketLine(main, "FAILED TO LOGIN"), 15));
            Assert.False(Config.APRSObj.Connected);
            Assert.False(Config.APRSData);

            // The retry reuses the same window and account login: only the passcode is retyped
            // before Start is pressed again.
            Type(main, "mPassCode", AccountPasscode);
            Click(main, "btnStart");
            Assert.True(WaitFor(() => HasPacketLine(main, "SUCCESSFULLY LOGGED IN"), 15));
            Assert.True(Config.APRSObj.Login);
            Assert.True(HasPacketLine(main, "LOGGING IN.."));
            Assert.True(HasPacketLine(main, "RCVD - "));
            Shut(main);
        }

        [Fact]
        public void DroppedConnectionReconnectsAfterSixSecondsAndLogsInAgain()
        {
            // Kept so the finally block can restore the object the other tests share.
            APRS shared = Config.APRSObj;
            Properties.Settings.Default["APRSHost"] = "no-such-host.invalid";
            // A new APRS object is made after each change of the host setting, because the test
            // expects the new object to use that host.
            Config.APRSObj = new APRS();
            // Created but not started until after the second failure, so at first nothing accepts
            // connections at this address.
            TcpListener server = new TcpListener(IPAddress.Parse("127.0.0.2"), 14580);
            Main main = Open();
            try
            {
                StartAprs(main, Account, AccountPasscode);
                // The unresolvable host gives exactly one error line.
                Assert.Equal(1, PacketLines(main, "ERROR - "));

                Properties.Settings.Default["APRSHost"] = "127.0.0.2";
                Config.APRSObj = new APRS();
                Click(main, "btnStart");
                // The second error comes from the refused connection, since the listener is still
                // stopped.
                Assert.Equal(2, PacketLines(main, "ERROR - "));
                server.Start();
                Assert.True(WaitFor(server.Pending, 10));
                // The exact login line the program is expected to send on every connection, built
                // with the per-run Config.RandID.
                string login = "user 9M2TST-DX pass 11183 vers FT8AgentTool 1.0a filter m/" + Config.RandID + " r/1.391/103.761/50\n";
                using (TcpClient first = server.AcceptTcpClient())
                {
                    Write(first, "# server 13 Dec 2026 12:00:00 GMT TEST\r\n# logresp 9M2TST-DX verified, server TEST\r\n");
                    Assert.True(WaitFor(() => Config.APRSObj.Login, 10));
                    // The client must have written a newline and then this login line twice in a
                    // row on the first connection.
                    Assert.True(Heard(first, new StringBuilder(), "\n" + login + login));
                }
                // Timing starts when the using block closes the first client, which drops the
                // program's link.
                Stopwatch dropped = Stopwatch.StartNew();
                Assert.True(WaitFor(server.Pending, 10));
                // The reconnect must arrive between 6 and 9 seconds after the drop.
                Assert.InRange(dropped.Elapsed.TotalSeconds, 6, 9);
                using (TcpClient second = server.AcceptTcpClient())
                {
                    Write(second, "# server 13 Dec 2026 12:00:10 GMT TEST\r\n");
                    // The second banner triggers a second login attempt, counted across both
                    // connections.
                    Assert.True(WaitFor(() => PacketLines(main, "ATTEMPTING TO LOG IN") == 2, 10));
                    Write(second, "# Invalid login command\r\n");
                    // By now three copies of the login line have followed one another.
                    Assert.True(Heard(second, new StringBuilder(), "\n" + login + login + login));
                }
            }
            finally
            {
                server.Stop();
                Shut(main);
                Config.APRSObj = shared;
                // Restores the host that ProgramTest sets for every test.
                Properties.Settings.Default["APRSHost"] = "127.0.0.1";
            }
        }

        [Fact]
        public void HeardStationIsListedOnceAndJunkNamesAreNot()
        {
            Main main = LoggedIn();
            using (Station station = new Station())
            {
                foreach (string text in new[] { "first", "second" })
                {
                    // Each packet is sent only after the previous one shows in the packet list, so
                    // both arrive in order.
                    station.Send(Station.Call + ">APRS,TCPIP*:>" + text);
                    Assert.True(WaitFor(() => HasPacketLine(main, ">" + text), 10));
                }
                // A source name containing a colon still reaches the packet list but must not be
                // added as a station.
                station.Send("AB:1-N>APRS,TCPIP*:>third");
                Assert.True(WaitFor(() => HasPacketLine(main, ">third"), 10));
            }
            // Two packets from the same station give one entry, and the junk name none.
            Assert.Equal(new object[] { Station.Call }, main.lstUsers.Items.Cast<object>().ToArray());
            Assert.Equal(new[] { Station.Call }, Config.APRSUsers);
            Shut(main);
        }

        [Fact]
        public void NewContactIsListedOnceAndReportedToAprs()
        {
            // The file is read by the program while the test runs, so it is saved first and
            // rewritten in finally.
            string qsos = Path.Combine(Stubs, "qsos.txt");
            string saved = File.ReadAllText(qsos);
            Main main = Open();
            try
            {
                using (Station station = new Station())
                {
                    StartAprs(main, Account, AccountPasscode);
                    // The station must hear the program's status packet naming the contact within
                    // 20 seconds.
                    Assert.True(station.Heard("9M2TST-DX>APRS,WIDE1-1:=0123.45N/10345.67E%/A=000157 https://eqsl-agent.example/ BrisaLio.NET integrated FT8AgentTool 1.0a - QSO with VK2TST 14.074 FT8", 20));
                }
                Assert.Equal(1, main.lstLogs.Items.Count);
                ListViewItem contact = main.lstLogs.Items[0];
                Assert.Equal(new[] { "1", "VK2TST", "FT8", "20m", "14.074", "New South Wales", "Australia" },
                    contact.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
                Assert.Equal("0/10", Find<TextBox>(main, "mCounter").Text);

                // Same callsign, band and date as the first contact but a different message,
                // mode-independent time and no coordinates.
                string repeat = "NOQRZ|QSO again|FT8|VK2TST|14.074|20m|20261213|0845|New South Wales|Australia";
                File.AppendAllText(qsos, Account + "|" + repeat + "\n");
                // LastMsg matching shows the appended line was read; the list still holding one
                // row shows it was treated as a repeat.
                Assert.True(WaitFor(() => Config.LastMsg == repeat, 15));
                Assert.Equal(1, main.lstLogs.Items.Count);
            }
            finally
            {
                File.WriteAllText(qsos, saved);
                Shut(main);
            }
        }

        [Fact]
        public void SendCleansThePacketBeforeOthersSeeIt()
        {
            Main main = LoggedIn();
            using (Station station = new Station())
            {
                // The markers "BANDMODE:40M - ", "ERROR: ", "ME: " and "BANDMODE:160M - " are
                // removed, so the body "BANDMODE:40M - CQ ERROR: test ME: BANDMODE:160M - done"
                // goes out as "CQ test done".
                Assert.True(Config.APRSObj.Send("9M2TST-DX>APRS:>BANDMODE:40M - CQ ERROR: test ME: BANDMODE:160M - done", null));
                Assert.True(station.Heard("9M2TST-DX>APRS:>CQ test done\r\n"));
            }
            Assert.True(HasPacketLine(main, "Packet Sent"));
            Shut(main);
        }

        [Fact]
        public void DebugCallsignLogsSentPacketsWithThePasscodeMasked()
        {
            // Deleted first so the log read below holds only this run's lines.
            File.Delete("debug.log");
            Main main = Open();
            StartAprs(main, DebugAccount, "28073");
            Assert.True(WaitFor(() => HasPacketLine(main, "SUCCESSFULLY LOGGED IN"), 15));
            Assert.True(Config.Debug);
            // The passcode shows as five asterisks in both the packet list and the debug log, and
            // its digits never reach the log.
            Assert.True(HasPacketLine(main, " - SENT - user ZENTEZO-DX pass ***** vers"));
            string log = File.ReadAllText("debug.log");
            Assert.Contains("SENT - user ZENTEZO-DX pass ***** vers", log);
            Assert.DoesNotContain("28073", log);
            Shut(main);
        }
    }
}
