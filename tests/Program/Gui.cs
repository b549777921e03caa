using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LorlaNo;

namespace Tests.Program
{
    /// <summary>
    /// The management program on a test database, for GUI tests:
    ///   using (var gui = new Gui(db => db.Exec(...)))   // a TestDb from schema.sql (|DataDirectory| = its
    ///       folder); setup fills it; then, as Program.Main does, DatabasePatch and a new MainForm, shown so
    ///       Form1_Load runs (tree built, refresh loop started every Gui.RefreshMs instead of 6 s).
    ///   gui.Db, gui.Form          the database and the window
    ///   gui.Ui(() => ...)         runs code on the UI thread (returns its result)
    ///   gui.Get&lt;T&gt;("name")       a private MainForm field (a designer control), read on the UI thread
    ///   gui.Call("name", args)    a private MainForm method (an event handler), run on the UI thread
    ///   gui.WaitFor(() => cond)   polls cond on the UI thread until true (10 s), returns it
    ///   Dispose                   stops the refresh loops of all open MainForms, closes them, drops the db.
    /// Every window lives on one STA thread running the message loop for the whole test run.
    /// </summary>
    class Gui : IDisposable
    {
        public const int RefreshMs = 500;
        static readonly Control ui = StartUiThread();
        public readonly TestDb Db = new TestDb();
        public readonly MainForm Form;

        public Gui(Action<TestDb> setup = null)
        {
            setup?.Invoke(Db);
            typeof(LorlaNo.Program).GetMethod("DatabasePatch", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Form = Ui(() => { var f = new MainForm { refreshRate = RefreshMs }; f.Show(); return f; });
        }

        static Control StartUiThread()
        {
            Control c = null;
            var ready = new ManualResetEvent(false);
            var t = new Thread(() => { c = new Control(); c.CreateControl(); ready.Set(); Application.Run(); }) { IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            ready.WaitOne();
            return c;
        }

        public T Ui<T>(Func<T> f) => (T)ui.Invoke(f);
        public void Ui(Action a) => ui.Invoke(a);
        public T Get<T>(string field, MainForm f = null) => Ui(() => (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f ?? Form));
        public object Call(string method, params object[] args) => Ui(() => typeof(MainForm).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args));

        public bool WaitFor(Func<bool> cond, int ms = 10000)
        {
            for (var end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(100))
                if (Ui(cond)) return true;
            return false;
        }

        public void Dispose()
        {
            // A refresh loop stopped mid-sleep refreshes once more; that must find the form and db alive.
            var forms = Ui(() => Application.OpenForms.OfType<MainForm>().ToList());
            int wait = forms.Max(f => f.refreshRate);
            forms.ForEach(f => f.refreshRate = Timeout.Infinite);
            Thread.Sleep(wait + 700);
            Ui(() => forms.ForEach(f => f.Close()));
            Db.Dispose();
        }
    }
}
