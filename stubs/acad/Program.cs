// Stand-in for the AutoCAD program: opens a drawing, loads plug-ins (/ld) and runs one command line fed from its window, standard input and the plug-ins.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using WinApp = System.Windows.Forms.Application;

namespace Acad
{
    /// <summary>
    /// Starts the stub host: it reads the drawing and /ld arguments, opens the drawing, and loads
    /// the commands of this assembly and of each plug-in. A background thread then feeds standard
    /// input while a 50 ms WinForms timer runs the command line on the UI thread until the window
    /// closes.
    /// </summary>
    static class Program
    {
        /// <summary>acad.exe [drawing.dxf] [/ld plugin.dll]...</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            string drawing = null;
            List<string> plugins = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("/ld", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                    plugins.Add(args[++i]);
                else
                    drawing = args[i];
            }
            MainForm form = new MainForm();
            CommandLine.WaitForInput = true;
            Document doc = drawing == null ? AcApp.DocumentManager.Add("acad.dwt") : AcApp.DocumentManager.Open(Path.GetFullPath(drawing));
            form.Text = "acad - " + doc.Name;
            CommandLine.Load(typeof(Program).Assembly);
            foreach (string plugin in plugins)
            {
                try
                {
                    CommandLine.Load(Assembly.LoadFrom(Path.GetFullPath(plugin)));
                }
                catch (Exception e)
                {
                    doc.Editor.WriteMessage("\nCannot load " + plugin + ": " + e);
                }
            }
            new Thread(ReadInput) { IsBackground = true }.Start();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => CommandLine.Run();
            timer.Start();
            WinApp.Run(form);
        }

        /// <summary>Standard input goes to the command line line by line; at its end, a prompt without an answer is cancelled.</summary>
        static void ReadInput()
        {
            TextReader reader = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
            string line;
            while ((line = reader.ReadLine()) != null)
                CommandLine.Input(line + "\n");
            CommandLine.WaitForInput = false;
        }
    }

    /// <summary>The window: a blank drawing area with the plug-ins' right-click menus, the command-line history and the input box.</summary>
    class MainForm : Form
    {
        public MainForm()
        {
            Size = new Size(900, 640);
            Panel drawing = new Panel { Dock = DockStyle.Fill, BackColor = Color.FromArgb(33, 40, 48) };
            TextBox history = new TextBox { Dock = DockStyle.Bottom, Height = 180, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            TextBox input = new TextBox { Dock = DockStyle.Bottom };
            Controls.Add(drawing);
            Controls.Add(history);
            Controls.Add(input);
            CommandLine.Written += text => history.AppendText(text.Replace("\n", Environment.NewLine));
            input.KeyDown += (s, e) =>
            {
                if (e.KeyCode != Keys.Enter)
                    return;
                CommandLine.WaitForInput = true;
                CommandLine.Input(input.Text + "\n");
                input.Clear();
                e.SuppressKeyPress = true;
            };
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Opening += (s, e) =>
            {
                menu.Items.Clear();
                foreach (ContextMenuExtension extension in CommandLine.ContextMenus)
                {
                    ToolStripMenuItem title = new ToolStripMenuItem(extension.Title);
                    foreach (Autodesk.AutoCAD.Windows.MenuItem item in extension.MenuItems)
                        title.DropDownItems.Add(item.Text, null, (o, a) => item.PerformClick());
                    menu.Items.Add(title);
                }
                e.Cancel = menu.Items.Count == 0;
            };
            drawing.ContextMenuStrip = menu;
            FormClosed += (s, e) => CommandLine.WaitForInput = false;
        }
    }
}
