using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using Xunit;

namespace fendeVel.Tests.Vip
{
    /// <summary>
    /// Opens the 008 plug-ins as the host does (PluginManage over a folder holding bin/plugins' .plg, its dllmap
    /// config and the card reader stand-in), shows one without blocking and drives its private handlers. Message
    /// boxes are answered by a timer (button texts queued in Answers, else Yes/OK) and their texts kept in Messages;
    /// the save dialog gets SaveAs. The card is the reader stand-in's file (CARDREADER_FILE), 64 blocks of 16 bytes.
    /// </summary>
    public sealed class VipDriver : IDisposable
    {
        public readonly Form Form;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Answers = new Queue<string>();
        public string SaveAs;
        public static readonly string CardFile = Path.Combine(Path.GetTempPath(), "vip_card.bin");
        readonly Timer timer = new Timer { Interval = 50 };
        static Dictionary<string, string> plugins;

        /// <summary>Drives the plug-in named pluginName, or the given form (with the same settings in place).</summary>
        public VipDriver(string pluginName, Form form = null)
        {
            if (plugins == null)
            {
                TestConfig.UseStandIns();
                string message = "";
                Assert.True(Gfunc.InitVar(ref message), message);
                TestConfig.Set("pos_save_ictype", "M1");
                TestConfig.Set("pos_save_Read_type", "明华RF35LT");
                TestConfig.Set("pos_save_Read_s", "9600");
                TestConfig.Set("pos_save_Read_Coe", "USB");
                Environment.SetEnvironmentVariable("CARDREADER_FILE", CardFile);
                string dir = Path.Combine(Path.GetTempPath(), "vip_plugins");
                Directory.CreateDirectory(dir);
                string bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "plugins");
                foreach (string f in new[] { "fendeVel.EVipManager.plg", "fendeVel.EVipManager.plg.config", "libcardreader.so" })
                    File.Copy(Path.Combine(bin, f), Path.Combine(dir, f), true);
                plugins = PluginManage.Load(dir);
                // xunit shadow-copies tests/bin's assemblies (with their .config, which holds the dllmap) but not the
                // native library the dllmap names; Mono looks for it beside the loaded assembly.
                string loaded = Path.GetDirectoryName(typeof(fendeVel.EVipManager.FrmWrite).Assembly.Location);
                if (!File.Exists(Path.Combine(loaded, "libcardreader.so")))
                    File.Copy(Path.Combine(bin, "libcardreader.so"), Path.Combine(loaded, "libcardreader.so"));
            }
            // A new window of the plug-in's registered type each time: the container hands out its last window while that
            // is still referenced, and these drivers dispose theirs.
            Form = form ?? (Form)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(plugins[pluginName])).First(t => t != null));
            timer.Tick += delegate { Answer(); };
            timer.Start();
            Form.Show();
            Application.DoEvents();
        }

        void Answer()
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                string type = open.GetType().FullName;
                if (type.EndsWith("MessageBoxForm"))
                {
                    Messages.Add(Field<string>(open, "msgbox_text"));
                    string answer = Answers.Count > 0 ? Answers.Dequeue() : null;
                    Button[] buttons = Field<Button[]>(open, "buttons").Where(b => b != null).ToArray();
                    (buttons.FirstOrDefault(b => b.Text == answer) ?? buttons.FirstOrDefault(b => b.Text == "Yes" || b.Text == "OK") ?? buttons[0]).PerformClick();
                    return;
                }
                if (type.EndsWith("DialogForm") && open.Text == "Save As")
                {
                    open.Controls.OfType<ComboBox>().First(c => c.Text.EndsWith(".xls")).Text = SaveAs;
                    open.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    return;
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        public T Get<T>(string name) { return Field<T>(Form, name); }

        /// <summary>Calls an (object sender, EventArgs e) handler of the form.</summary>
        public void Click(string handler)
        {
            Form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Pumps messages until the condition holds (work started on the forms' own threads).</summary>
        public void Until(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done(), "timed out; messages: " + string.Join(" | ", Messages));
        }

        public void Dispose()
        {
            timer.Stop();
            Form.Close();
            Form.Dispose();
            Application.DoEvents();
        }

        /// <summary>Puts a factory-blank card on the reader, with cardId in block 8 when given.</summary>
        public static void PutCard(string cardId)
        {
            byte[] card = new byte[64 * 16];
            for (int s = 0; s < 16; s++)
            {
                int t = (s * 4 + 3) * 16;
                for (int i = 0; i < 16; i++) card[t + i] = 0xff;
                card[t + 6] = 0xff; card[t + 7] = 0x07; card[t + 8] = 0x80; card[t + 9] = 0x69;
            }
            if (cardId != null) Encoding.Default.GetBytes(cardId).CopyTo(card, 8 * 16);
            File.WriteAllBytes(CardFile, card);
        }

        /// <summary>The card id in block 8 of the card on the reader.</summary>
        public static string CardId()
        {
            return Encoding.Default.GetString(File.ReadAllBytes(CardFile), 8 * 16, 16).TrimEnd('\0');
        }

        public static object Sql(string sql, params object[] pairs)
        {
            using (var conn = new SqlConnection(TestConfig.SqlConnection))
            using (var cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i + 1 < pairs.Length; i += 2) cmd.Parameters.AddWithValue((string)pairs[i], pairs[i + 1]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
