using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriveTo.Tests
{
    /// <summary>
    /// Opens the program's window on the test's thread against the stand-ins in stubs/, which the
    /// README's test command starts, and gives the test what it needs to watch and drive it.
    /// </summary>
    public static class Harness
    {
        public const string Account = "1f3870be274f6c49b3e31a0c6728957f";
        public const string DebugAccount = "eccbc87e4b5ce2fe28308fd809f2c7d5";
        public const string AccountPasscode = "11183";

        public static readonly string Stubs = Path.Combine(Root(), "stubs");

        static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>Starts the program as Program.Main does, with no saved values unless kept.</summary>
        public static Main Open(bool keepSaved = false)
        {
            string ini = Path.ChangeExtension(typeof(Main).Assembly.Location, ".ini");
            if (!keepSaved && File.Exists(ini)) File.Delete(ini);
            Config.Active = true;
            Config.Debug = false;
            Config.APRSData = false;
            Config.APRSObj.Login = false;
            Config.CallSign = Config.Passcode = Config.Position = Config.LastMsg = "";
            Config.APRSUsers.Clear();
            Config.QSOdb.Clear();
            Main main = new Main();
            main.Show();
            Pump(200);
            return main;
        }

        /// <summary>
        /// Closes the window and waits until the polling and APRS reader threads end, a reconnect
        /// that waits its 6 s included.
        /// </summary>
        public static void Shut(Main main)
        {
            Stopwatch watch = Stopwatch.StartNew();
            main.Close();
            Assert.True(WaitFor(() => !Config.PollThread.IsAlive, 10));
            Pump(Math.Max(0, 6500 - (int)watch.ElapsedMilliseconds));
        }

        public static T Find<T>(Main main, string name) where T : Control
        {
            return (T)main.Controls.Find(name, true).Single();
        }

        public static void Type(Main main, string box, string text)
        {
            Find<TextBox>(main, box).Text = text;
        }

        public static void Click(Main main, string button)
        {
            Find<Button>(main, button).PerformClick();
        }

        public static int PacketLines(Main main, string part)
        {
            return main.lstQSL.Items.Cast<object>().Count(i => i.ToString().Contains(part));
        }

        public static bool HasPacketLine(Main main, string part)
        {
            return PacketLines(main, part) > 0;
        }

        /// <summary>Starts the program logged in to APRS-IS with the sample account.</summary>
        public static Main LoggedIn()
        {
            Main main = Open();
            StartAprs(main, Account, AccountPasscode);
            Assert.True(WaitFor(() => Config.APRSObj.Login, 15));
            return main;
        }

        /// <summary>Logs in to the account server and then to APRS-IS, as the buttons do.</summary>
        public static void StartAprs(Main main, string account, string passcode)
        {
            Type(main, "mMD5", account);
            Click(main, "btnLogin");
            Assert.True(WaitFor(() => Find<Button>(main, "btnStart").Enabled, 10));
            Type(main, "mPassCode", passcode);
            Click(main, "btnStart");
        }

        public static void Write(TcpClient client, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            client.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>Waits, keeping the window's messages going, until what the client read holds the text.</summary>
        public static bool Heard(TcpClient client, StringBuilder heard, string part, int seconds = 10)
        {
            return WaitFor(() =>
            {
                while (client.Available > 0)
                    heard.Append((char)client.GetStream().ReadByte());
                return heard.ToString().Contains(part);
            }, seconds);
        }

        /// <summary>Keeps the window's messages going until the condition holds or time runs out.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds) return false;
                Pump(50);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>Runs an action that shows a message box, closes the box and gives its text.</summary>
        public static string MessageShownBy(Action action)
        {
            string shown = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                shown = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            timer.Start();
            action();
            timer.Stop();
            return shown;
        }
    }

    /// <summary>
    /// Points the program's settings at the stand-ins. This runs in the test class's constructor,
    /// before Mono compiles any test method that could create Config (and with it the APRS host).
    /// </summary>
    public abstract class ProgramTest
    {
        protected ProgramTest()
        {
            Properties.Settings.Default["Server"] = "http://127.0.0.1:8080/";
            Properties.Settings.Default["APRSHost"] = "127.0.0.1";
        }
    }

    /// <summary>A second APRS-IS client, logged in as another station.</summary>
    public class Station : IDisposable
    {
        public const string Call = "N0CALL-7";
        readonly TcpClient client = new TcpClient("127.0.0.1", 14580);
        readonly StringBuilder heard = new StringBuilder();

        public Station()
        {
            Send("user " + Call + " pass 13023 vers tests 1.0");
            Assert.True(Heard(" verified"));
        }

        public void Send(string line)
        {
            Harness.Write(client, line + "\r\n");
        }

        public bool Heard(string part, int seconds = 10)
        {
            return Harness.Heard(client, heard, part, seconds);
        }

        public void Dispose()
        {
            client.Close();
        }
    }
}
