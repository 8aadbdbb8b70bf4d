using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MDIEditor;
using ReportService;

namespace Tests
{
    /// <summary>
    /// Test helpers: a fresh working folder for the local database, reflection on private members,
    /// answers to the modal dialogs a job opens, and the report stand-in on a free local port.
    /// </summary>
    public static class Ui
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "zalvatra-tests-" + Guid.NewGuid().ToString("N"));

        static Ui()
        {
            // An exception in a window's message handling fails the test, where Mono would end the program.
            Application.ThreadException += (sender, e) => { throw e.Exception; };
        }

        private static ReportServer server;
        public const string ServerUrl = "http://127.0.0.1:18085";

        /// <summary>
        /// Starts each test in an empty working folder, so DataSQL builds a new database there.
        /// </summary>
        public static void Fresh()
        {
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
            foreach (string file in Directory.GetFiles(Folder))
            {
                File.Delete(file);
            }
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                form.Dispose();
            }
            Program.dataLogin = null;
        }

        public static T Get<T>(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, Any);
            return (T)(field != null ? field.GetValue(target) : target.GetType().GetProperty(name, Any).GetValue(target));
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action; each modal dialog it opens goes to the next answer in turn, and a
        /// message box is answered with its first button. Returns the message boxes' texts.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            List<string> messages = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    if (!form.Modal || !form.Visible || !seen.Add(form))
                    {
                        continue;
                    }
                    FieldInfo text = form.GetType().GetField("msgbox_text", Any);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(form));
                        form.BeginInvoke((Action)(() => form.Controls.OfType<Button>().First().PerformClick()));
                    }
                    else
                    {
                        Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : f => f.Close();
                        form.BeginInvoke((Action)(() => answer(form)));
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>
        /// A key pressed in the control, through its own key handling: the key goes down, and its
        /// character comes next from the queue, as Mono sends them.
        /// </summary>
        public static void Key(Control control, Keys key, char character)
        {
            control.BeginInvoke((Action)(() => Call(control, "WndProc", Message.Create(control.Handle, 0x102, (IntPtr)character, IntPtr.Zero))));
            Call(control, "WndProc", Message.Create(control.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero));
            Pump();
        }

        public static Control Find(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control.Text == text || control.Name == text)
                {
                    return control;
                }
                Control inner = Find(control, text);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        public static void Press(Control parent, string name)
        {
            ((Button)Find(parent, name)).PerformClick();
        }

        /// <summary>
        /// Answers a file dialog with a path.
        /// </summary>
        public static Action<Form> FileDialog(string path)
        {
            return form =>
            {
                foreach (ComboBox box in form.Controls.OfType<ComboBox>().Where(c => c.DropDownStyle != ComboBoxStyle.DropDownList))
                {
                    box.Text = path;
                }
                form.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
        }

        /// <summary>
        /// The main window as Program builds it, shown, with its first editor.
        /// </summary>
        public static FormEditor StartEditor()
        {
            Program.formMain = new FormMain();
            Program.formMain.Show();
            Pump();
            return (FormEditor)Program.formMain.MdiChildren[0];
        }

        /// <summary>
        /// The report stand-in (user demo, password demo) on the port that App.config names for the
        /// licence stand-in, and a saved connection named STUB to it.
        /// </summary>
        public static void AddStubConnection()
        {
            if (server == null)
            {
                server = new ReportServer(18085, "demo", "demo");
                server.Start();
            }
            new DataSQL().postData("STUB", "LOCAL", ServerUrl, "demo", "demo", "Y");
        }

        /// <summary>
        /// An editor connected to the report stand-in, behind a login made today.
        /// </summary>
        public static FormEditor ConnectedEditor()
        {
            Fresh();
            AddStubConnection();
            Program.dataLogin = DateTime.Now.ToString("yyyy-MM-dd");
            FormEditor editor = StartEditor();
            ComboBox combo = Get<ComboBox>(editor, "comboConnections");
            combo.SelectedIndex = combo.FindStringExact("STUB");
            return editor;
        }

        /// <summary>
        /// Play on the editor's text; returns the texts of the message boxes it showed.
        /// </summary>
        public static List<string> Run(FormEditor editor, string sql, params Action<Form>[] answers)
        {
            editor.EditorText = sql;
            return Answer(() => Get<Button>(editor, "btnPlay").PerformClick(), answers);
        }

        public static DataGridView Grid(FormEditor editor)
        {
            return Get<DataGridView>(editor, "gridResult");
        }
    }
}
