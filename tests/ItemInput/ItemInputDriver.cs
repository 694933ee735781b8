using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.Infrastructure.Model;

namespace fendeVel.Tests.ItemInput
{
    /// <summary>
    /// Opens an item-entry plug-in as the host does (009 PluginManage over a folder holding its .plg from bin/plugins),
    /// shows it without blocking, and drives its private handlers. Message boxes the form shows are closed by a timer
    /// and their texts kept in Messages.
    /// </summary>
    public sealed class ItemInputDriver : IDisposable
    {
        public readonly Form Form;
        public readonly List<string> Messages = new List<string>();
        readonly Timer timer = new Timer { Interval = 100 };

        public ItemInputDriver(string plgName)
        {
            string dir = Path.Combine(Path.GetTempPath(), "iteminput_" + plgName);
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "plugins", plgName + ".plg"),
                Path.Combine(dir, plgName + ".plg"), true);
            Dictionary<string, string> plugins = PluginManage.Load(dir);
            Form = (Form)PluginManage.Resolve(plugins["商品录入"]);
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                        open.Close();
                        break;
                    }
                }
            };
            timer.Start();
            Form.Show();
            Application.DoEvents();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        public T Get<T>(string name) { return Field<T>(Form, name); }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>Calls an (object sender, EventArgs e) handler of the form or one of its controls.</summary>
        public void Click(object owner, string handler) { Call(owner, handler, owner, EventArgs.Empty); }

        public void Text(string name, string text) { Get<TextBox>(name).Text = text; }

        /// <summary>Types a code into a UCSearchCede's box and leaves it (the control looks the name up).</summary>
        public void Search(string control, string code)
        {
            object uc = Get<object>(control);
            Field<TextBox>(uc, "txtID").Text = code;
            Click(uc, "txtID_Leave");
        }

        /// <summary>Opens a UCSearchCede's chooser with its ".." button, chooses the row of the given code with 确定,
        /// and returns the chooser's column heads.</summary>
        public string[] Choose(string control, string code)
        {
            object uc = Get<object>(control);
            string[] heads = null;
            fendeVel.Tests.Print.MainFormPrintTests.OnForm(f => f.GetType().Name == "FrmChoose", f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvData");
                heads = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString().Trim() == code).Cells[0];
                Field<Button>(f, "btnOk").PerformClick();
            });
            Click(uc, "btnChoose_Click");
            return heads;
        }

        public string Save()
        {
            Messages.Clear();
            Click(Form, "btnSave_Click");
            Application.DoEvents();
            return Messages.Count > 0 ? Messages[Messages.Count - 1] : null;
        }

        public void Dispose()
        {
            timer.Stop();
            Form.Dispose();
            timer.Dispose();
        }

        public static object Sql(string sql, params object[] pairs)
        {
            using (var conn = new SqlConnection(TestConfig.SqlConnection))
            using (var cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i + 1 < pairs.Length; i += 2) cmd.Parameters.AddWithValue((string)pairs[i], pairs[i + 1]);
                conn.Open();
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        /// <summary>Loads what the host's Gfunc.InitVar loads for these forms: the system parameters from the web-API stand-in.</summary>
        public static void InitHost()
        {
            TestConfig.UseStandIns();
            RetailGlobal.ServerUrl = TestConfig.ServerUrl;
            RetailGlobal.ProductType = (int)EVesionType.eShop5;
            string message = "";
            if (!Gfunc.LoadSystemValues(true, ref message)) throw new Exception(message);
        }

        /// <summary>Sets a system parameter in the loaded list only (reloaded by the next InitVar).</summary>
        public static void SetSysParm(string id, string value)
        {
            SystemVarDTO v = RetailGlobal.SystemVars.Find(x => x.sys_var_id != null && x.sys_var_id.Trim() == id);
            if (v == null) RetailGlobal.SystemVars.Add(new SystemVarDTO { sys_var_id = id, sys_var_value = value });
            else v.sys_var_value = value;
        }
    }
}
