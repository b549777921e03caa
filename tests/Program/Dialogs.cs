using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Tests.Program
{
    /// <summary>
    /// For a MainForm handler that opens a window and waits on it: Start runs the handler as the menu
    /// does (it returns when its windows close), and the test works the window as a user would.
    /// </summary>
    static class Dialogs
    {
        // Mono's file dialogs open on the desktop folder and stop on a message box where it is missing.
        static Dialogs() => System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

        public static Task Start(this Gui gui, string method) => Task.Run(() => gui.Call(method, null, EventArgs.Empty));

        /// <summary>Clicks MainForm's menu item as a user does (its handler may wait on the window) and gives the window T it opens.</summary>
        public static T Menu<T>(this Gui gui, string item) where T : Form
        {
            gui.Ui(() => gui.Form.BeginInvoke((Action)(() => gui.Get<ToolStripMenuItem>(item).PerformClick())));
            return gui.Window<T>();
        }

        /// <summary>Clicks the button with nothing chosen in the combo: an Error box is answered and the window
        /// stays open; then the combo's first item is chosen.</summary>
        public static void NothingChosen(this Gui gui, Form f, string combo, string button)
        {
            gui.Ui(() => { f.Named<ComboBox>(combo).SelectedIndex = -1; f.BeginInvoke((Action)(() => f.Named<Button>(button).PerformClick())); });
            Xunit.Assert.NotEmpty(gui.Answer("Error", "OK"));
            Xunit.Assert.True(gui.Ui(() => f.Visible));
            gui.Ui(() => f.Named<ComboBox>(combo).SelectedIndex = 0);
        }

        /// <summary>The buttons lie inside the window's client area, so a user reaches them.</summary>
        public static void ButtonsInside(this Gui gui, Form f) =>
            Xunit.Assert.Empty(gui.Ui(() => f.Controls.OfType<Button>().Where(b => !f.ClientRectangle.Contains(b.Bounds)).Select(b => b.Text + " at " + b.Bounds).ToList()));

        /// <summary>The open window of type T (with the given title, if any), waited for up to 10 s.</summary>
        public static T Window<T>(this Gui gui, string title = null) where T : Form
        {
            for (var end = DateTime.Now.AddSeconds(10); DateTime.Now < end; Thread.Sleep(100))
            {
                var f = gui.Ui(() => Application.OpenForms.OfType<T>().LastOrDefault(w => title == null || w.Text == title));
                if (f != null) return f;
            }
            throw new TimeoutException("No window " + typeof(T).Name + " " + title);
        }

        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        public static T Named<T>(this Form f, string name) where T : Control => (T)All(f).First(c => c.Name == name);

        public static void Click(this Gui gui, Form f, string button) =>
            gui.Ui(() => All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());

        /// <summary>Answers the message box with that title and gives its text (Mono's box paints it).</summary>
        public static string Answer(this Gui gui, string title, string button)
        {
            Form box = gui.Window<Form>(title);
            string text = gui.Ui(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            gui.Click(box, button);
            return text;
        }

        /// <summary>Types the path into the open file dialog's file name box and presses Save or Open.</summary>
        public static void ChooseFile(this Gui gui, string title, string path, string button)
        {
            Form d = gui.Window<Form>(title);
            gui.Ui(() => All(d).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path);
            gui.Click(d, button);
        }
    }
}
