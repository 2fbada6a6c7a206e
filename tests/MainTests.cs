/*
 * Checks the window's own behaviour: saving and reloading the account code, passcode and
 * auto-login choice in the program's INI file, filling the account fields after login, opening the
 * passcode page, the capped packet list, message boxes for clicked lines and what closing does to
 * polling and APRS. Open with keepSaved simulates a restart that keeps the INI file; without it
 * every test starts from no saved values. Each test ends with Shut so the next one starts after
 * the threads of this one have stopped.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static BriveTo.Tests.Harness;

namespace BriveTo.Tests
{
    /// <summary>The window's own jobs: start, login, saved values, links, lists and closing.</summary>
    public class MainTests : ProgramTest
    {
        [Fact]
        public void StartShowsTheCodeThatLoginSaved()
        {
            Main first = Open();
            // Spaces around the code test that the value reloaded on the next start is trimmed.
            Type(first, "mMD5", " unknown-code ");
            Click(first, "btnLogin");
            Shut(first);

            Main next = Open(keepSaved: true);
            Assert.Equal("unknown-code", Find<TextBox>(next, "mMD5").Text);
            // The checkbox was never ticked, so its saved state reads back unchecked.
            Assert.False(Find<CheckBox>(next, "cAutoLogin").Checked);
            Shut(next);
        }

        [Fact]
        public void LoginShowsTheAccountAndUnknownCodeChangesNothing()
        {
            Main main = Open();
            Type(main, "mMD5", "unknown-code");
            // Login is called directly, and the wait is on LoginThread because an unknown code
            // enables nothing to wait for.
            main.Login();
            Assert.True(WaitFor(() => !Config.LoginThread.IsAlive, 10));
            // With an unknown code the callsign stays empty, Start stays disabled and Login is
            // enabled again.
            Assert.Equal("", Find<TextBox>(main, "mCS").Text);
            Assert.False(Find<Button>(main, "btnStart").Enabled);
            Assert.True(Find<Button>(main, "btnLogin").Enabled);

            Type(main, "mMD5", Account);
            main.Login();
            Assert.True(WaitFor(() => Find<Button>(main, "btnStart").Enabled, 10));
            Assert.Equal("9M2TST", Config.CallSign);
            Assert.Equal("9M2TST", Find<TextBox>(main, "mCS").Text);
            // The two forms agree: 01 degrees 23.45 minutes is 1 + 23.45/60 ≈ 1.391, and 103
            // degrees 45.67 minutes is about 103.761.
            Assert.Equal("0123.45N/10345.67E", Find<TextBox>(main, "mPosition").Text);
            Assert.Equal("1.391/103.761", Config.LatLon);
            TextBox passcode = Find<TextBox>(main, "mPassCode");
            Assert.True(passcode.Enabled && !passcode.ReadOnly);
            // The account code is saved under "qecode".
            Assert.Equal(Account, main.ini.Read("qecode"));
            Shut(main);
        }

        [Fact]
        public void TypedPasscodeIsSavedAndClearingKeepsIt()
        {
            Main main = Open();
            // Setting Text fires the box's change handling, which saves the trimmed passcode at
            // once.
            Type(main, "mPassCode", " 11183 ");
            Assert.Equal("11183", main.ini.Read("passcode"));
            // Clearing the box leaves the saved passcode unchanged.
            Type(main, "mPassCode", "");
            Assert.Equal("11183", main.ini.Read("passcode"));
            Shut(main);
        }

        [Fact]
        public void AutoLoginLogsInAndStartsAprsOnTheNextStart()
        {
            Main first = Open();
            Type(first, "mMD5", Account);
            Click(first, "btnLogin");
            Type(first, "mPassCode", AccountPasscode);
            Find<CheckBox>(first, "cAutoLogin").Checked = true;
            Shut(first);

            // On the restart the window logs in to the account server and starts APRS with no
            // clicks.
            Main next = Open(keepSaved: true);
            Assert.True(Find<CheckBox>(next, "cAutoLogin").Checked);
            Assert.True(WaitFor(() => HasPacketLine(next, "SUCCESSFULLY LOGGED IN"), 15));
            Assert.Equal("9M2TST", Find<TextBox>(next, "mCS").Text);
            Assert.Equal(AccountPasscode, Find<TextBox>(next, "mPassCode").Text);
            Shut(next);
        }

        [Fact]
        public void GetOneAsksForThePasscodePage()
        {
            string bin = Path.Combine(Path.GetTempPath(), "briveto-browser");
            string opened = Path.Combine(bin, "opened");
            Directory.CreateDirectory(bin);
            File.Delete(opened);
            // A shell script named chrome.exe, found first on PATH, records the arguments it is
            // started with, so the test sees which page the program asked for.
            File.WriteAllText(Path.Combine(bin, "chrome.exe"), "#!/bin/sh\necho \"$@\" > " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "chrome.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Main main = Open();
            try
            {
                // The handler is private, so it is called by reflection with null sender and event
                // arguments.
                typeof(Main).GetMethod("btnGetPasscode_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(main, new object[] { null, null });
                Assert.True(WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Length > 0, 5));
                Assert.Equal("https://eqsl-agent.example/APRS/", File.ReadAllText(opened).Trim());
            }
            finally
            {
                // PATH is restored even when the assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Shut(main);
            }
        }

        [Fact]
        public void ClickedPacketLineIsCopiedAndShown()
        {
            Main main = Open();
            while (main.lstQSL.Items.Count < 999) main.InvokeForm(main.lstQSL, "line", true);
            main.InvokeForm(main.lstQSL, "appended line", false);
            // Appending at the bottom keeps the count at 999 and puts the new line last.
            Assert.Equal(999, main.lstQSL.Items.Count);
            Assert.Equal("appended line", main.lstQSL.Items[998]);

            main.InvokeForm(main.lstQSL, "older line", true);
            // The newest line goes to index 0, pushing the older one to index 1.
            main.InvokeForm(main.lstQSL, "newest line", true);
            string shown = MessageShownBy(() => main.lstQSL.SelectedIndex = 1);
            Assert.Equal("older line", shown);
            // Selecting a line also copies it to the clipboard.
            Assert.Equal("older line", Clipboard.GetText());
            Shut(main);
        }

        [Fact]
        public void ClickedStationIsShown()
        {
            Main main = Open();
            main.InvokeForm(main.lstUsers, "N0CALL-7", true);
            Assert.Equal("N0CALL-7", MessageShownBy(() => main.lstUsers.SelectedIndex = 0));
            Shut(main);
        }

        [Fact]
        public void ClosingStopsPollingAndClosesAprs()
        {
            Main main = LoggedIn();
            main.Close();
            Assert.False(Config.Active);
            Assert.False(Config.APRSObj.Connected);
            Assert.True(WaitFor(() => !Config.PollThread.IsAlive, 10));
            // The closed client has been disposed, so asking for its stream throws.
            Assert.Throws<ObjectDisposedException>(() => Config.APRSObj.tcpclnt.GetStream());
            // Shut is still called so the reader thread ends before the next test.
            Shut(main);
        }
    }
}
